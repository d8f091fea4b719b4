using Gt2.Common;

/// <summary>
/// Routes the games' outgoing commands: to the game server through the game's client, or, in local
/// mode (no server), to the game's local server.
/// </summary>
public class iG_cmdSender
{
    public delegate void cbCommand(Command cmd);

    static iG_cmdSender m_Instance = new iG_cmdSender();
    public static iG_cmdSender Instance {
        get { return m_Instance; }
    }

    /// <summary>Local mode runs a game without its server (a developer setting).</summary>
    public bool isLocalMode = false;

    cbCommand m_sendFunc = null;
    cbCommand m_localServerFunc = null;
    cbCommand m_recvFunc = null;

    /// <summary>sendFunc sends to the server; localServerFunc is the local server's receiver.</summary>
    public void setSendFunc(cbCommand sendFunc, cbCommand localServerFunc) {
        m_sendFunc = sendFunc;
        m_localServerFunc = localServerFunc;
    }

    /// <summary>Where the game takes the commands of the local server.</summary>
    public void setRecvFunc(cbCommand recvFunc) {
        m_recvFunc = recvFunc;
    }

    public void SendToServerCommand(Command cmd) {
        cbCommand target = isLocalMode ? m_localServerFunc : m_sendFunc;
        if (target == null) {
            DebugConsole.LogWarning("iG_cmdSender: no " + (isLocalMode ? "local server" : "send function") + " for command " + cmd.type);
            return;
        }
        target(cmd);
    }
}
