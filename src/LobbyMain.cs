using UnityEngine;

/// <summary>
/// The lobby's start, as far as its downloader goes: it logs in, starts the download of the picked
/// game scene's bundle (its resources zip first, where that downloader is set so), or the APK update
/// on its button, and shows the download's progress until it has finished.
/// </summary>
public class LobbyMain : MonoBehaviour
{
    public LobbyDownloader m_sceneDownloader;
    public LobbyDownloader m_apkDownloader;
    public UILabel m_lbProgress;
    /// <summary>The picked game scene; empty: nothing is downloaded until the update.</summary>
    public string m_sSceneName = string.Empty;
    public string m_sApkFile;
    public string m_sApkVersion;
    public string m_sProductName;

    LobbyDownloader m_downloader = null;
    string m_sDownloadName;
    bool m_bFinished = false;

    void Start() {
        ClientNetwork.Instance.Login();
        if (m_sSceneName != string.Empty) {
            Follow(m_sceneDownloader, m_sSceneName);
            m_sceneDownloader.StartAssetbundleDownload(m_sSceneName);
        }
    }

    public void onBtnUpdateClick() {
        Follow(m_apkDownloader, m_sApkFile);
        m_apkDownloader.StartAPKDownload(m_sApkFile, m_sApkVersion, m_sProductName);
    }

    void Follow(LobbyDownloader downloader, string sName) {
        m_downloader = downloader;
        m_sDownloadName = sName;
        m_bFinished = false;
    }

    void Update() {
        if (m_downloader == null)
            return;
        bool bFinished = m_downloader.IsDownloadFinished();
        m_lbProgress.text = m_sDownloadName + " " + Mathf.FloorToInt(m_downloader.GetProcess() * 100f) + "%" + (bFinished ? " finished" : "");
        if (bFinished && !m_bFinished)
            DebugConsole.Log("Download finished: " + m_lbProgress.text);
        m_bFinished = bFinished;
    }
}
