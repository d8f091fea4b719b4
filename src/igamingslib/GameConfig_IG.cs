namespace igamingslib
{
    /// <summary>
    /// The client's download settings: the file server of the lobby downloader (host, port and folder)
    /// and whether game resources load from the downloaded bundle. Read from Resources/ClientSettings;
    /// this machine by default.
    /// </summary>
    public class GameConfig_IG
    {
        static GameConfig_IG m_instance = null;
        public static GameConfig_IG instance {
            get {
                if (m_instance == null)
                    m_instance = new GameConfig_IG();
                return m_instance;
            }
        }

        public string m_sAssetbundleIP = ClientNetwork.GetSetting("AssetbundleIP", "127.0.0.1");
        public int m_iAssetbundlePort = int.Parse(ClientNetwork.GetSetting("AssetbundlePort", "8000"));
        public string m_sAssetbundleFolder = ClientNetwork.GetSetting("AssetbundleFolder", "assetbundle");
        public bool m_bUseAssetbundle = ClientNetwork.GetSetting("UseAssetbundle", "true") == "true";

        public string GetAssetbundleIP() { return m_sAssetbundleIP; }
        public int GetAssetbundlePort() { return m_iAssetbundlePort; }
        public string GetAssetbundleFolder() { return m_sAssetbundleFolder; }
        public bool IsUseAssetbundle() { return m_bUseAssetbundle; }
    }
}
