/// <summary>
/// The lobby's table of games: where a game scene's files are kept.
/// </summary>
public class LobbyGameDef
{
    static LobbyGameDef m_Instance = null;
    public static LobbyGameDef Instance {
        get {
            if (m_Instance == null)
                m_Instance = new LobbyGameDef();
            return m_Instance;
        }
    }

    /// <summary>The folder of a scene's files: the game's prefix of the scene name (FaFaFa_Main: FaFaFa).</summary>
    public string GetFileSceneNamesBySceneName(string sSceneName) {
        int iIndex = sSceneName.IndexOf('_');
        return iIndex > 0 ? sSceneName.Substring(0, iIndex) : sSceneName;
    }
}
