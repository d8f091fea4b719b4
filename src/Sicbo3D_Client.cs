namespace Sicbo3D
{
    /// <summary>
    /// The three-dice table's client on the platform: the game's commands go to
    /// Sicbo3D_MainGame.OnCommand through dgOnCommand.
    /// </summary>
    public class Sicbo3DClient : GameClient
    {
        private static Sicbo3DClient m_Instance = new Sicbo3DClient();
        public static Sicbo3DClient Instance {
            get { return m_Instance; }
        }
    }
}
