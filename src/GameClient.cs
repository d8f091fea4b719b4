using Gt2.Common;
using UnityEngine;

/// <summary>
/// What every game's client shares: its session on ClientNetwork, the join, money, reconnect and
/// exit events, and the way back to the game selection. Each game's client (FaFaFa.FaFaFaClient,
/// Shark.SharkClient, ...) adds its Instance and hands the commands of its game on (OnCommand).
/// </summary>
public abstract class GameClient
{
    public delegate void delegateDef();
    public delegate void dgExitThemeCB();
    public delegate void dgMoneyChange(int money);
    public delegate void dgMoneyAdd(int money, int addMoney);
    public delegate void dgCommand(Command command);

    /// <summary>The lobby accepted the join (the game's own join answer follows).</summary>
    public delegateDef delegateJoinOK;
    public dgMoneyChange dgOnMoneyChange;
    public dgMoneyAdd dgOnMoneyAdded;
    public dgMoneyAdd dgOnLiveMoneyAdded;
    public delegateDef dgOnReconnectNotify;
    public dgExitThemeCB m_dgExitThemeCB;
    /// <summary>Receives the game's commands, where the game's main script takes them itself.</summary>
    public dgCommand dgOnCommand;

    public ClientNetwork.UserClient m_userClient {
        get { return ClientNetwork.Instance.m_userClient; }
    }

    public void SendCommand(Command cmd) {
        ClientNetwork.Instance.SendGameCommand(this, cmd);
    }

    /// <summary>Hands a command of this game on.</summary>
    public virtual void OnCommand(Command cmd) {
        if (dgOnCommand != null)
            dgOnCommand(cmd);
    }

    /// <summary>The scene is loaded: the lobby's loading bar may close.</summary>
    public void SetLoadingBarReady() {
        DebugConsole.Log(GetType().Name + ": loading bar ready");
    }

    /// <summary>Leaves the game: the game resets through its exit-theme callback, and the player goes
    /// back to the game selection.</summary>
    public void Leave() {
        ClientNetwork.Instance.LeaveGame(this);
        if (m_dgExitThemeCB != null)
            m_dgExitThemeCB();
        OnReturnSelectGame();
    }

    /// <summary>Back to the lobby's game selection: the game's scene is unloaded.</summary>
    public void OnReturnSelectGame() {
        DebugConsole.Log(GetType().Name + ": return to the game selection");
        Application.LoadLevel("Lobby");
    }
}
