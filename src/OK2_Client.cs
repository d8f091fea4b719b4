using Gt2.Common;

namespace OK2
{
    /// <summary>
    /// The fish game's client on the platform: every command of the game goes to OK2_Join_Recv.
    /// </summary>
    public class OK2_Client : GameClient
    {
        private static OK2_Client m_Instance = new OK2_Client();
        public static OK2_Client Instance {
            get { return m_Instance; }
        }

        public override void OnCommand( Command cmd )
        {
            OK2_Join_Recv.Instance.OnCommand( cmd );
        }
    }
}
