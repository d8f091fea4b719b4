using Gt2.Common;

/// <summary>
/// The offline server of local mode (iG_cmdSender.isLocalMode); it answers nothing.
/// </summary>
public class OK2_LocalSever
{
    private static OK2_LocalSever m_Instance = new OK2_LocalSever();
    public static OK2_LocalSever Instance {
        get { return m_Instance; }
    }

    public void OnRecvClientCommand( Command cmd )
    {
    }
}
