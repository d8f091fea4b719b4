using Gt2.Common;

namespace RouletteSP
{
    /// <summary>
    /// The roulette table's client on the platform: every command of the game goes to iG29_Join_Recv.
    /// </summary>
    public class RouletteSP_Client : GameClient
    {
        private static RouletteSP_Client m_Instance = new RouletteSP_Client();
        public static RouletteSP_Client Instance
        {
            get { return m_Instance; }
        }

        public override void OnCommand(Command cmd)
        {
            iG29_Join_Recv.Instance.OnCommand(cmd);
        }
    }
}
