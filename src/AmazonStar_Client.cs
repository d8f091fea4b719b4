using Gt2.Common;

/// <summary>
/// AmazonStar's client on the platform: the server's game commands go to AmazonStar_Join_Recv.
/// </summary>
public class AmazonStar_Client : GameClient
{
    static AmazonStar_Client m_Instance = new AmazonStar_Client();
    public static AmazonStar_Client Instance
    {
        get { return m_Instance; }
    }

    public override void OnCommand(Command cmd)
    {
        AmazonStar_Join_Recv.Instance.OnCommand(cmd);
    }
}
