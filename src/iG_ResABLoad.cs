/*
 * Opens one AssetBundle at a platform-dependent path and serves assets either from it or from
 * Resources, depending on the game configuration.
 */
using UnityEngine;

public class iG_ResABLoad : MonoBehaviour {

    public static AssetBundle Assetbundles;

    #region mySingleton
    static iG_ResABLoad m_Instance = null;
    public static iG_ResABLoad Instance {
        get {
            return m_Instance;
        }
    }
    void Awake() {
        m_Instance = this;
    }
    #endregion

    //只要一開始讀取AB後就不會再改變
    public void Init(string GameName_editor, string GameName_Android) {
        // Android and iOS read from persistentDataPath; other platforms read from dataPath under
        // the editor game folder, while the file name always uses the second argument.
        if ((Application.platform == RuntimePlatform.Android)
            || (Application.platform == RuntimePlatform.IPhonePlayer))
            Assetbundles = AssetBundle.CreateFromFile(Application.persistentDataPath + "/" + GameName_Android + "/Resources/" + GameName_Android + ".unity3d");
        else
            Assetbundles = AssetBundle.CreateFromFile(Application.dataPath + "/" + GameName_editor + "/AssetBundle/" + GameName_Android + ".unity3d");
    }

    //使用要有gname和path，切割path的 '/'符號可以取出檔名
    public T ResourcesLoad<T>(string gamename, string path) where T : class {
        // The bundle is searched by the last path segment, so "ui/panel/Main" looks up "Main";
        // Resources uses the full path.
        string[] pathsL = path.Split('/');
        T temp = null;

        // Bundle assets are returned as instantiated copies, while Resources returns the loaded
        // asset itself.
        if (igamingslib.GameConfig_IG.instance.IsUseAssetbundle()) {
            if (pathsL[pathsL.Length - 1] != null)
                temp = Instantiate(Assetbundles.Load(pathsL[pathsL.Length - 1], typeof(T))) as T;
            else
            {
                Debug.LogError(pathsL[pathsL.Length - 1]);
            }

        } else
            temp = Resources.Load(path) as T;
        return temp;
    }
}
