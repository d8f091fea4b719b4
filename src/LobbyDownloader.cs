/*
 * Fetches split files from an HTTP server, checks each piece's CRC, caches the pieces on disk and
 * joins them into a scene asset bundle, an update APK or a resources zip. Update runs small
 * per-frame state machines. The asset-bundle and APK paths share m_DownloadState, while the zip
 * path uses m_DownloadZIpState and, when it finishes, switches on the asset-bundle path.
 * Coroutines started from Update fetch an LZF-compressed version list, try each piece from the
 * local download folder before the web, and write the next state when they finish. FixedUpdate
 * moves the retry states that the asset-bundle and APK coroutines leave in m_fixedDownloadState
 * back into the live state. Callers begin with StartAssetbundleDownload or StartAPKDownload and
 * then poll GetProcess and IsDownloadFinished.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Collections;
using UnityEngine;
using igamingslib;
using Version = igamingslib.Version;

/// <summary>
/// Update, FixedUpdate and StartCoroutine only run on an active GameObject. One instance handles
/// one download at a time, because every path shares m_downloader, m_iCurrentIndex, m_iFileNumber
/// and the split-file arrays.
/// </summary>
public class LobbyDownloader : MonoBehaviour
{
    /// <summary>
    /// Steps of the asset-bundle and APK pipelines. A "DOWNLOAD_X" value asks Update to start a
    /// step. Update then sets the matching "DOWNLOADING_X" value so the step starts only once, and
    /// the coroutine it launched writes the following state. The APK path never enters the
    /// INIT_LOAD values.
    /// </summary>
    private enum DOWNLOAD_STATE
    {
	    STATE_NONE = 0,
        STATE_DOWNLOAD_XML,
        STATE_DOWNLOADING_XML,

        /// <summary>
        /// Entered after the version list is parsed. Update then decides whether a cached combined
        /// bundle can be loaded instead of fetching the pieces.
        /// </summary>
        STATE_INIT_LOAD_ASSETBUNDLE,
        STATE_INIT_LOADING_ASSETBUNDLE,

        STATE_DOWNLOAD_FROM_LOCAL,
        STATE_DOWNLOADING_FROM_LOCAL,
        STATE_DOWNLOAD_FROM_WEB,
        STATE_DOWNLOADING_FROM_WEB,
        /// <summary>
        /// One piece has passed its CRC check. Update advances m_iCurrentIndex and either fetches
        /// the next piece or combines.
        /// </summary>
        STATE_DOWNLOADED,

        STATE_COMBINE,
        STATE_COMBINING,
        /// <summary>
        /// The only value IsDownloadFinished reports as done.
        /// </summary>
        STATE_COMBINED,
    }


    /// <summary>
    /// Same steps for the zip pipeline, kept in a separate field so the zip phase can finish and
    /// hand over to the asset-bundle phase, whose own state is still STATE_NONE.
    /// </summary>
    private enum DOWNLOAD_ZIP_STATE
    {
        STATE_NONE = 0,
        STATE_DOWNLOAD_XML,
        STATE_DOWNLOADING_XML,

        STATE_INIT_LOAD_ASSETBUNDLE,
        STATE_INIT_LOADING_ASSETBUNDLE,

        STATE_DOWNLOAD_FROM_LOCAL,
        STATE_DOWNLOADING_FROM_LOCAL,
        STATE_DOWNLOAD_FROM_WEB,
        STATE_DOWNLOADING_FROM_WEB,
        STATE_DOWNLOADED,

        STATE_COMBINE,
        STATE_COMBINING,
        STATE_COMBINED,
    }

    /// <summary>
    /// The single in-flight WWW request. Every coroutine overwrites it, and Update reads its
    /// progress, so only one request may run at a time.
    /// </summary>
    private WWW     m_downloader;
    /// <summary>
    /// Fixed name of the APK version list. The asset-bundle list name is built from the scene name
    /// in StartAssetbundleDownload.
    /// </summary>
    private string  m_sAPKVersionXml = "apk_version.bin";
    private string  m_sAssetbundleVersionXml = string.Empty;
    /// <summary>
    /// Parallel to m_iSplitFileCrcs: index i of both belongs to the same piece. Both are rebuilt
    /// with m_iFileNumber entries each time a version list is parsed.
    /// </summary>
    private string[] m_sSplitFileNames;
    private uint[] m_iSplitFileCrcs;
    private string m_sAPKName;
    /// <summary>
    /// Used as a folder segment in the APK URLs, where the other paths use Version.MB_VERSION.
    /// </summary>
    private string m_sTargetAPKVersion;
    private string m_sProductName;
    private string m_sSceneName;
    /// <summary>
    /// Expected CRC of the whole combined file, bundle or zip, taken from the root node's crc
    /// attribute. It is also stored in and compared against the _info.bin record. The APK path does
    /// not set it.
    /// </summary>
    private uint    m_iAssetbundleCrc;
    /// <summary>
    /// Number of SplitFile entries. All progress fractions divide by it.
    /// </summary>
    private int     m_iFileNumber;
    /// <summary>
    /// Lives under persistentDataPath on Android and iOS and under dataPath elsewhere. Each
    /// download gets a subfolder named after the scene, the APK or m_Zipfile.
    /// </summary>
    private string  m_sDownloadFolder = "Downloads";
    /// <summary>
    /// Stays -1 until a pipeline starts. It is reset to 0 in STATE_NONE and whenever the pieces
    /// have to be fetched again.
    /// </summary>
    private int     m_iCurrentIndex = -1;
    /// <summary>
    /// These select which pipeline Update runs, and the asset-bundle branch is checked first. This
    /// class never clears either flag, so later start calls on the same instance are ignored.
    /// </summary>
    private bool    m_bInitAssetbundle;
    private bool    m_bInitApk;
    /// <summary>
    /// Progress from 0 to 1. In resource mode the zip phase fills 0 to 0.5 and the asset-bundle
    /// phase fills 0.5 to 1.
    /// </summary>
    private float   m_fProcess;
    private bool    m_bAllDownloadSplitFilesFinished;
    private int     m_iRetryCount;
    /// <summary>
    /// Set by FixedUpdate when the network client is missing or disconnected. Nothing in this class
    /// clears it, so from then on pending asset-bundle retries are not applied.
    /// </summary>
    private bool    m_bDownloadFailed;
    /// <summary>
    /// True when the cached combined file passed the record check. Update then shows a fixed
    /// progress value while that file is loaded.
    /// </summary>
    private bool    m_bLaunchAssetbundleFromLocal;


    private bool m_bInitZip = false;
    /// <summary>
    /// Scene name plus "_Resources". It serves as the download subfolder, the archive name and the
    /// version-list node name.
    /// </summary>
    private string m_Zipfile = string.Empty;
    private string m_ZipXml = string.Empty;
    /// <summary>
    /// Public switch the caller sets before StartAssetbundleDownload. When true, a resources zip is
    /// fetched and unpacked first, and the progress bar is split into two halves.
    /// </summary>
    public bool m_isDownloadResource = false;
    /// <summary>
    /// Obtained from LobbyGameDef for the scene. It is the desktop unzip target and is passed to
    /// iG_ResABLoad.Init.
    /// </summary>
    private string m_Respath = string.Empty;

    private DOWNLOAD_ZIP_STATE m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_NONE;
    private DOWNLOAD_STATE m_DownloadState = DOWNLOAD_STATE.STATE_NONE;
    /// <summary>
    /// Retry request written by the asset-bundle and APK coroutines after a failed or corrupt
    /// fetch. FixedUpdate copies it into m_DownloadState, so the step restarts on a later frame,
    /// and only while connected for the asset-bundle path.
    /// </summary>
    private DOWNLOAD_STATE m_fixedDownloadState = DOWNLOAD_STATE.STATE_NONE;
    /// <summary>
    /// Shared across instances. Any previous bundle is unloaded with Unload(true) before it is
    /// replaced.
    /// </summary>
    public static AssetBundle m_bundle = null;

    void Start()
    {	
	}
	
    /// <summary>
    /// The else-if chains start at most one step per pipeline per frame. The progress and COMBINE
    /// checks are separate ifs, though, so a COMBINE state set in the same frame is acted on
    /// immediately.
    /// </summary>
    void Update()
    {
        if (m_bInitAssetbundle)
        {
            if (m_DownloadState == DOWNLOAD_STATE.STATE_NONE)
            {
                m_iCurrentIndex = 0;
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_XML;

                // In resource mode the zip phase already filled the first half of the bar, so this
                // phase starts at 0.5.
                if(m_isDownloadResource)
                {
                    m_fProcess = 0.5f;
                }    
            }
            else if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOAD_XML)
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADING_XML;
                StartCoroutine(DownloadAssetbundleXml());

                if (m_isDownloadResource)
                {
                    m_fProcess = 0.5f;
                }    
            }
            else if (m_DownloadState == DOWNLOAD_STATE.STATE_INIT_LOAD_ASSETBUNDLE)
            {
                if (m_isDownloadResource)
                {
                    m_fProcess = 0.5f;
                }

                m_DownloadState = DOWNLOAD_STATE.STATE_INIT_LOADING_ASSETBUNDLE;
                // When the cached bundle passes the record check, it is loaded and CRC-checked,
                // and the state stays INIT_LOADING until that coroutine finishes. Otherwise the
                // pieces are fetched, starting with the local copies.
                m_bLaunchAssetbundleFromLocal = IsLoaclAssetbundleOK();
                if (false == m_bLaunchAssetbundleFromLocal)
                {
                    m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_LOCAL;
                }
                else
                {
                    StartCoroutine(LoadAssetbundleFromLocal());
                }
            }
            else if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_LOCAL)
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADING_FROM_LOCAL;
                StartCoroutine(DownloadFileFromLocal());
            }
            else if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB)
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADING_FROM_WEB;
                StartCoroutine(DownloadFileFromWeb());
            }
            else if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOADED)
            {
                ++m_iCurrentIndex;

                if (m_isDownloadResource) { 
					// Example with 4 pieces after the second one: m_iCurrentIndex becomes 2,
					// giving 0.5 + 2/4/2 = 0.75 in resource mode and 2/4 = 0.5 otherwise.
					m_fProcess = 0.5f + (float) m_iCurrentIndex / (float) m_iFileNumber / 2.0f;
				}
				else{
					m_fProcess = (float) m_iCurrentIndex / (float) m_iFileNumber;
				}
                // Once every piece is verified, the pieces are combined. Otherwise the next piece
                // is tried locally first again.
                if (m_iCurrentIndex == m_iFileNumber)
                {
                    m_DownloadState = DOWNLOAD_STATE.STATE_COMBINE;
                }
                else
                {
                    m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_LOCAL;
                }
            }

            if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOADING_FROM_WEB)
            {
                float fTempProgress = 0.0f;
                if (m_isDownloadResource)
                {
                    // Adds the running request's share of the current piece. Example with 4
                    // pieces, index 1 and request progress 0.5: 0.5 + 0.125 + 0.0625 = 0.6875 in
                    // resource mode and 0.25 + 0.125 = 0.375 otherwise.
                    fTempProgress = 0.5f + (float)m_iCurrentIndex / (float)m_iFileNumber / 2.0f + m_downloader.progress / m_iFileNumber / 2.0f;
                }
                else
                {
                    fTempProgress = (float)m_iCurrentIndex / (float)m_iFileNumber + m_downloader.progress / m_iFileNumber;
                }

                // The bar only ever rises, so it does not jump back when a new request starts
                // again at 0 progress.
                if (fTempProgress > m_fProcess)
                {
                    m_fProcess = fTempProgress;
                }
            }
            else if(m_bLaunchAssetbundleFromLocal && m_DownloadState == DOWNLOAD_STATE.STATE_INIT_LOADING_ASSETBUNDLE)
            {
                if (m_isDownloadResource)
                {
                    m_fProcess = 0.95f;
                }
                else
                {
                    m_fProcess = 0.95f;
                }
            }

            if (m_DownloadState == DOWNLOAD_STATE.STATE_COMBINE)
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_COMBINING;
                // Combining runs synchronously on the main thread in this frame. The following
                // load then CRC-checks the joined file, and either sets STATE_COMBINED or restarts
                // the pieces from index 0.
                _CombineAssetbundle();
                StartCoroutine(LoadAssetbundleFromLocal());
            }
        }
        else if (m_bInitApk)
        {
            if (m_DownloadState == DOWNLOAD_STATE.STATE_NONE)
            {
                m_iCurrentIndex = 0;
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_XML;
            }
            else if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOAD_XML)
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADING_XML;
                StartCoroutine(DownloadAPKXml());
            }
            else if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_LOCAL)
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADING_FROM_LOCAL;
                StartCoroutine(DownloadAPKFileFromLocal());
            }
            else if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB)
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADING_FROM_WEB;
                StartCoroutine(DownloadAPKFileFromWeb());
            }
            else if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOADED)
            {
                ++m_iCurrentIndex;
                // Whole range 0 to 1. Example with 5 pieces after the third: 3/5 = 0.6.
                m_fProcess = (float) m_iCurrentIndex / (float) m_iFileNumber;

                if (m_iCurrentIndex == m_iFileNumber)
                {
                    m_DownloadState = DOWNLOAD_STATE.STATE_COMBINE;
                }
                else
                {
                    m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_LOCAL;
                }
            }

            if (m_DownloadState == DOWNLOAD_STATE.STATE_DOWNLOADING_FROM_WEB)
            {
                float fTempProgress = (float)m_iCurrentIndex / (float)m_iFileNumber + m_downloader.progress / m_iFileNumber;
                if (fTempProgress > m_fProcess)
                {
                    m_fProcess = fTempProgress;
                }
            }

            if (m_DownloadState == DOWNLOAD_STATE.STATE_COMBINE)
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_COMBINING;
                _CombineAPK();
                m_DownloadState = DOWNLOAD_STATE.STATE_COMBINED;
            }
        }

		// This is a separate if, not part of the chain above. StartAssetbundleDownload sets either
		// m_bInitZip or m_bInitAssetbundle, and this branch swaps them when the zip is ready.
		if (m_bInitZip) {
			if (m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_NONE) {
				m_iCurrentIndex = 0;
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_XML;
			}else if (m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_XML) {
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOADING_XML;
				StartCoroutine(DownloadZipXml());
			}else if (m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_INIT_LOAD_ASSETBUNDLE) {
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_INIT_LOADING_ASSETBUNDLE;
				// When the cached zip fails the record check, this path goes straight to the web
				// step; the local pieces are only tried after a later restart.
				m_bLaunchAssetbundleFromLocal = IsLoaclZipOK();
                if (!m_bLaunchAssetbundleFromLocal)
                {
                    m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_WEB;
                }
                else
                {
                    StartCoroutine(LoadZipFromLocal());
                }
			}else if (m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_LOCAL) {
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOADING_FROM_LOCAL;
				StartCoroutine(DownloadZipFileFromLocal());
                
			}else if (m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_WEB) {
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOADING_FROM_WEB;
				StartCoroutine(DownloadZipFileFromWeb());
			}else if (m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_DOWNLOADED) {
				++m_iCurrentIndex;
				// The zip phase fills only the first half. Example with 4 pieces after the second:
				// 2/4/2 = 0.25.
				m_fProcess = (float) m_iCurrentIndex / (float) m_iFileNumber / 2;
				if (m_iCurrentIndex == m_iFileNumber)
				{
					m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_COMBINE;
				}
				else
				{
					m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_LOCAL;
				}
			}

			if (m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_DOWNLOADING_FROM_WEB) {
				// Example with 4 pieces, index 1 and request progress 0.4: 0.125 + 0.05 = 0.175.
				float fTempProgress = (float)m_iCurrentIndex / (float)m_iFileNumber / 2 + m_downloader.progress / m_iFileNumber / 2;
				if (fTempProgress > m_fProcess){
					m_fProcess = fTempProgress;
				}
			}
            else if (m_bLaunchAssetbundleFromLocal)
            {
				// In every other zip state, once a valid cache was found, the bar is held at 0.45,
				// or half of the current request's progress if that is higher.
				m_fProcess = 0.45f;
				float tempp = m_downloader.progress / 2;
				if (tempp > m_fProcess){
					m_fProcess = tempp;
				}
            }

			if (m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_COMBINE) {
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_COMBINING;
				_CombineZip();
				// IsLoaclZipOK only passes if _CombineZip wrote a fresh record, which happens only
				// when the joined file's CRC matched. The pieces were deleted while combining, so
				// a restart from index 0 fetches them from the web.
				if (!IsLoaclZipOK()) {
					m_iCurrentIndex = 0;
					m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_LOCAL;
					return;
				}
				_UnZip();
				Debug.LogError ("<color=red>UnZip Done!!!!!!!!!!!!!!!</color>");
				// Hands over to the asset-bundle pipeline, whose state is still STATE_NONE, so it
				// begins with its own version list on the next frame.
				m_bInitZip = false;
				m_bInitAssetbundle = true;
				iG_ResABLoad.Instance.Init (m_Respath, m_Zipfile);
			}
            // Reached when LoadZipFromLocal unpacked a valid cached zip. It hands over the same
            // way as after a fresh combine.
            if(m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_COMBINED){
				m_bInitZip = false;
				m_bInitAssetbundle = true;
				iG_ResABLoad.Instance.Init (m_Respath, m_Zipfile);
			}
		}
    }

    void FixedUpdate()
    {
        // Only acts on a pending retry. For the asset-bundle path the retry is applied only while
        // ClientNetwork has a connected user client; otherwise downloading is marked failed and
        // further retries are dropped. APK retries are applied unconditionally.
        if (m_fixedDownloadState != DOWNLOAD_STATE.STATE_NONE && m_bDownloadFailed == false)
        {
            if (m_bInitAssetbundle == true)
            {
                bool bConnected = false;
                if (ClientNetwork.Instance.m_userClient != null)
                {
                    bConnected = !ClientNetwork.Instance.m_userClient.IsDisconnected();                    
                }
                if (bConnected == false)
                {
                    m_bDownloadFailed = true;
                }
                else
                {
                    m_DownloadState = m_fixedDownloadState;
                    // Cleared so the same retry is applied only once.
                    m_fixedDownloadState = DOWNLOAD_STATE.STATE_NONE;
                }
            }
            else if (m_bInitApk == true)
            {
                m_DownloadState = m_fixedDownloadState;
                m_fixedDownloadState = DOWNLOAD_STATE.STATE_NONE;
            }
        }
    }

    /// <summary>
    /// Ignored once the asset-bundle pipeline has started. Example for scene "Lobby": the bundle
    /// list is "Lobby_version.bin", the zip is "Lobby_Resources" and the zip list is
    /// "Lobby_Resources_version.bin". In resource mode the asset-bundle pipeline starts only after
    /// the zip branch sets its flag.
    /// </summary>
    public void StartAssetbundleDownload(string sSceneName)
    {
        if (false == m_bInitAssetbundle)
        {	
			if (m_isDownloadResource)
            {
				m_sSceneName = sSceneName;
				m_sAssetbundleVersionXml = m_sSceneName + "_version.bin";
				
				m_Zipfile = sSceneName + "_Resources";
				m_Respath = LobbyGameDef.Instance.GetFileSceneNamesBySceneName(sSceneName);
				m_ZipXml = sSceneName + "_Resources_version.bin";
				Debug.LogError ("<color=red>m_Zipfile : </color>" + m_Zipfile);
				m_bInitZip = true;
			}
			else{
                m_bInitAssetbundle = true;
                m_sSceneName = sSceneName;
                m_sAssetbundleVersionXml = m_sSceneName + "_version.bin";
            }
        }
    }

    /// <summary>
    /// Only the first call takes effect. Everything from the first ".apk" onward is cut off, so
    /// "Game.apk" becomes "Game", which names both the server folder and the local piece folder.
    /// </summary>
    public void StartAPKDownload(string sFileName, string sTargetVersion, string sProductName)
    {
        if (false == m_bInitApk)
        {
            m_bInitApk = true;

            int iIndex = sFileName.IndexOf(".apk");
            if (iIndex >= 0)
            {
                sFileName = sFileName.Substring(0, iIndex);
            }
            m_sAPKName = sFileName;
            m_sTargetAPKVersion = sTargetVersion;
            m_sProductName = sProductName;
        }
    }

    /// <summary>
    /// A value from 0 to 1, suitable for a progress bar; see Update for how each phase fills it.
    /// </summary>
    public float GetProcess()
    {
        return m_fProcess;
    }

    public bool IsDownloadFinished()
    {
        // Reads only m_DownloadState, so in resource mode it turns true only after the
        // asset-bundle phase, not when the zip phase reaches its own COMBINED.
        return m_DownloadState == DOWNLOAD_STATE.STATE_COMBINED ? true : false;
    }

    private IEnumerator DownloadAssetbundleXml()
    {
        // The random number is sent as a query string, so each request uses a new URL and a cached
        // copy of the list is not reused.
        int iRandNum = UnityEngine.Random.Range(100000, 999999);
        string sAssetbundleIP_Port = GameConfig_IG.instance.GetAssetbundleIP() + ":" + GameConfig_IG.instance.GetAssetbundlePort();
        string sAssetbundleFolder = GameConfig_IG.instance.GetAssetbundleFolder();

        m_downloader = new WWW("http://" + sAssetbundleIP_Port + "/" + sAssetbundleFolder +
                                "/" + Version.MB_VERSION + "/" + m_sAssetbundleVersionXml + "?" + iRandNum.ToString());
        yield return m_downloader;
        if (m_downloader.error != null)
        {
            DebugConsole.LogError(m_downloader.error);
            // FixedUpdate later moves this back to DOWNLOAD_XML, so the list is requested again
            // while connected.
            m_fixedDownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_XML;
        }
        else
        {
            // 解壓縮
            byte[] decompressText = CLZF2.Decompress(m_downloader.bytes);
            // Any bytes before the root tag are dropped so XmlDocument can parse the text. The
            // expected shape is IGGameConfig, then a node named after the scene with a crc
            // attribute, containing SplitFile nodes with file and crc attributes.
            string xmlString = IG_StringConvert.GetString(decompressText);
            xmlString = xmlString.Substring(xmlString.IndexOf("<IGGameConfig>"));
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlString);

            XmlNode myNode = xmlDoc.SelectSingleNode("/IGGameConfig/" + m_sSceneName);
            // Decimal unsigned CRC of the whole joined bundle, compared later in
            // LoadAssetbundleFromLocal and IsLoaclAssetbundleOK.
            m_iAssetbundleCrc = UInt32.Parse(myNode.Attributes["crc"].Value);
            XmlNodeList nodeList = myNode.SelectNodes("SplitFile");

            m_iFileNumber = nodeList.Count;
            m_sSplitFileNames = new string[m_iFileNumber];
            m_iSplitFileCrcs = new uint[m_iFileNumber];

            int iCounter = 0;
            foreach (XmlNode xmlNode in nodeList)
            {
                m_sSplitFileNames[iCounter] = xmlNode.Attributes["file"].Value;
                // Pieces keep document order, which is the order _CombineAssetbundle joins them
                // in.
                m_iSplitFileCrcs[iCounter] = UInt32.Parse(xmlNode.Attributes["crc"].Value);
                ++iCounter;
            }

            m_DownloadState = DOWNLOAD_STATE.STATE_INIT_LOAD_ASSETBUNDLE;
        }
    }

    private IEnumerator DownloadFileFromLocal()
    {
        string sAssetbundleIP_Port = GameConfig_IG.instance.GetAssetbundleIP() + ":" + GameConfig_IG.instance.GetAssetbundlePort();
        string sPath = string.Empty;
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
        }
        else
        {
            sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
        }
        m_downloader = new WWW("file://" + sPath + "/" + m_sSplitFileNames[m_iCurrentIndex]);
        yield return m_downloader;

        if (m_downloader.error != null)
        {
            m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB;
        }
        else
        {
            uint iCrc = Crc32.CountCrc(m_downloader.bytes);
            if (iCrc == m_iSplitFileCrcs[m_iCurrentIndex])
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADED;
            }
            else
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB;
            }
        }
    }

    private IEnumerator DownloadFileFromWeb()
    {
        string sAssetbundleIP_Port = GameConfig_IG.instance.GetAssetbundleIP() + ":" + GameConfig_IG.instance.GetAssetbundlePort();
        string sAssetbundleFolder = GameConfig_IG.instance.GetAssetbundleFolder();

        int iRnd = UnityEngine.Random.Range(0, 1000000);

        m_downloader = new WWW("http://" + sAssetbundleIP_Port + "/" + sAssetbundleFolder +
                                "/" + Version.MB_VERSION + "/" + m_sSceneName + "/" + m_sSplitFileNames[m_iCurrentIndex] +
                                "?" + iRnd.ToString());
        yield return m_downloader;
        if (m_downloader.error != null)
        {
            DebugConsole.LogError(m_downloader.error);
            m_fixedDownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB;
        }
        else
        {
            uint iCrc = Crc32.CountCrc(m_downloader.bytes);
            if (iCrc == m_iSplitFileCrcs[m_iCurrentIndex])
            {
                string sPath = string.Empty;
                if (Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
                }
                else
                {
                    sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
                }
                // Creates the scene folder if it is missing; an existing folder is left as is.
                Directory.CreateDirectory(sPath);
                using (Stream output = File.Create(sPath + "/" + m_sSplitFileNames[m_iCurrentIndex]))
                {
                    // Writes exactly bytesDownloaded bytes, the size of the verified response.
                    output.Write(m_downloader.bytes, 0, m_downloader.bytesDownloaded);
                }
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADED;
            }
            else
            {
                m_fixedDownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB;
            }
        }
    }

    /// <summary>
    /// Joins the pieces in list order into &lt;scene&gt;.unity3d and deletes each piece after
    /// reading it. It then CRCs the joined file, and only on a match writes the _info.bin record
    /// that IsLoaclAssetbundleOK needs. On a mismatch no new record is written.
    /// </summary>
    private void _CombineAssetbundle()
    {
        string sPath = string.Empty;
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
        }
        else
        {
            sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
        }
        string sAssetbundleFilePath = sPath + "/" + m_sSceneName + ".unity3d";

        // iRemainder starts at this size, so at most 512000 bytes are taken from each piece.
        // Example: a 300000-byte piece is read in one call, the next Read returns 0, and the loop
        // ends.
        int iByteLength = 512000;
        byte[] vecBuffer;
        int iTotalLength = 0;
        using (Stream output = File.Create(sAssetbundleFilePath))
        {
            for (int i = 0; i < m_iFileNumber; ++i)
            {
                string sFilePath = string.Empty;

                vecBuffer = new byte[iByteLength];
                using (Stream input = File.OpenRead(sPath + "/" + m_sSplitFileNames[i]))
                {
                    int iRemainder = iByteLength;
                    int iBytesRead;
                    while (iRemainder > 0 && (iBytesRead = input.Read(vecBuffer, 0, Math.Min(iRemainder, iByteLength))) > 0)
                    {
                        byte[] tempBytes = new byte[iByteLength];
                        for (int j = 0; j < iBytesRead; ++j)
			            {
                            // Each chunk read is written in reverse byte order: bytes A B C become
                            // C B A.
                            tempBytes[j] = vecBuffer[iBytesRead - j - 1];
			            }
                        output.Write(tempBytes, 0, iBytesRead);
                        iRemainder -= iBytesRead;
                        iTotalLength += iBytesRead;
                    }
                    // Closing the input first releases the handle so the piece can be deleted.
                    // Delete failures are caught and the piece is left behind.
                    input.Close();
                    FileInfo fileInfo = new FileInfo(sPath + "/" + m_sSplitFileNames[i]);
                    if (fileInfo.Exists)
                    {
                        try
                        {
                            fileInfo.Delete();
                        }
                        catch (IOException e)
                        {
                            sFilePath = e.Message;
                            int iA=0; 
                        }
                    }
                }
            }
        }

        // When nothing was written, there is no CRC check and no record.
        if (iTotalLength != 0)
        {
            bool bCrcOk = false;
            using (Stream testInput = File.OpenRead(sAssetbundleFilePath))
            {
                // The whole joined file is read into memory, sized by the byte count written
                // above.
                byte[] testByte = new byte[iTotalLength];
                testInput.Read(testByte, 0, iTotalLength);
                UInt32 iCrc = Crc32.CountCrc(testByte);
                if (iCrc == m_iAssetbundleCrc)
                {
                    bCrcOk = true;
                }
            }

            if (bCrcOk)
            {
                string sTempTime = string.Empty;
                string sTempSize = string.Empty;
                FileInfo tempFileInfo = new FileInfo(sAssetbundleFilePath);
                if (tempFileInfo.Exists)
                {
                    sTempTime = tempFileInfo.LastWriteTime.ToString();
                    sTempSize = tempFileInfo.Length.ToString();
                }
                string sTempInfoFilePath = sPath + "/" + m_sSceneName + "_info.bin";
                FileInfo tempInfoFileInfo = new FileInfo(sTempInfoFilePath);
                if (tempInfoFileInfo.Exists)
                {
                    try
                    {
                        tempInfoFileInfo.Delete();
                    }
                    catch (IOException e)
                    {
                        string sTemp = e.Message;
                        int iA = 0;
                    }
                }
                string sText = string.Empty;
                // The record is three newline-terminated lines (write time, size in bytes and
                // expected CRC) stored LZF-compressed. IsLoaclAssetbundleOK compares them as
                // strings.
                sText = sText + sTempTime + "\n";
                sText = sText + sTempSize + "\n";
                sText = sText + m_iAssetbundleCrc.ToString() + "\n";
                byte[] sourceText = IG_StringConvert.GetBytes(sText);
                byte[] crypText = CLZF2.Compress(sourceText);
                File.WriteAllBytes(sTempInfoFilePath, crypText);             
            }
        }
        
    }

    /// <summary>
    /// Returns true only if the .unity3d file and its _info.bin exist, the record splits into at
    /// least 4 parts, and the stored write time and size match the file while the stored CRC
    /// matches the one from the current version list. Example: "t\ns\nc\n" splits into "t", "s",
    /// "c" and "", which is length 4. The file bytes are not hashed here; LoadAssetbundleFromLocal
    /// does that.
    /// </summary>
    bool IsLoaclAssetbundleOK()
    {
        bool bResult = false;
        string sPath = string.Empty;
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
        }
        else
        {
            sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
        }
        string sAssetbundleFilePath = sPath + "/" + m_sSceneName + ".unity3d";
        int iFileTempLength = 0;
        string sTempString = string.Empty;
        string sInfoFilePath = sPath + "/" + m_sSceneName + "_info.bin";
        FileInfo infoFileInfo = new FileInfo(sInfoFilePath);
        string sUnity3dPath = sPath + "/" + m_sSceneName + ".unity3d";
        FileInfo sUnity3dFileInfo = new FileInfo(sUnity3dPath);
        if (sUnity3dFileInfo.Exists && infoFileInfo.Exists)
	    {
            iFileTempLength = (int)infoFileInfo.Length;
            using (Stream input = File.OpenRead(sInfoFilePath))
            {
                byte[] readByte = new byte[iFileTempLength];
                input.Read(readByte, 0, iFileTempLength);
                byte[] decrypText = CLZF2.Decompress(readByte);
                sTempString = IG_StringConvert.GetString(decrypText);
            }
            char[] charSeparators = new char[] { '\n' };

            string[] sValues = sTempString.Split(charSeparators, 4);
            if (sValues.Length > 3)
            {
                string sFileTime = sValues[0];
                string sFileSize = sValues[1];
                string sFileCrc = sValues[2];

                FileInfo fileInfo = new FileInfo(sAssetbundleFilePath);
                if (fileInfo.Exists)
                {
                    if (fileInfo.LastWriteTime.ToString() == sFileTime)
                    {
                        if (fileInfo.Length.ToString() == sFileSize)
                        {
                            if (m_iAssetbundleCrc.ToString() == sFileCrc)
                            {
                                bResult = true;
                            }
                        }
                    }
                }
            }
	    }
        return bResult;
    }

    private IEnumerator LoadAssetbundleFromLocal()
    {
        string sPath = string.Empty;
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
        }
        else
        {
            sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_sSceneName;
        }
        string sAssetbundleFilePath = sPath + "/" + m_sSceneName + ".unity3d";
        m_downloader = new WWW("file://" + sAssetbundleFilePath);
        yield return m_downloader;
        if (m_downloader.error != null)
        {
            // The error is logged only when this load follows a combine; a failed load of the
            // cached bundle during the first check is expected.
            if (m_DownloadState != DOWNLOAD_STATE.STATE_INIT_LOADING_ASSETBUNDLE)
            {
                DebugConsole.LogError(m_downloader.error);
            }
            m_iCurrentIndex = 0;
            m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_LOCAL;
        }
        else
        {
            uint iCrc = Crc32.CountCrc(m_downloader.bytes);
            if(iCrc == m_iAssetbundleCrc)
            {
                if(m_bundle != null){
                    m_bundle.Unload(true);
                    m_bundle = null;
                }
                m_bundle = m_downloader.assetBundle;
                m_DownloadState = DOWNLOAD_STATE.STATE_COMBINED;
                m_fProcess = 1.0f;
            }
            else
            {
                m_iCurrentIndex = 0;
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_LOCAL;
            }
        }
    }

    /// <summary>
    /// Same parsing as the asset-bundle list, but the URL uses the target version and APK name, the
    /// root child is named after the APK, no whole-file CRC is read, and the next step is the local
    /// piece check.
    /// </summary>
    private IEnumerator DownloadAPKXml()
    {
        int iRandNum = UnityEngine.Random.Range(100000, 999999);
        string sAssetbundleIP_Port = GameConfig_IG.instance.GetAssetbundleIP() + ":" + GameConfig_IG.instance.GetAssetbundlePort();
        string sAssetbundleFolder = GameConfig_IG.instance.GetAssetbundleFolder();

        m_downloader = new WWW("http://" + sAssetbundleIP_Port + "/" + sAssetbundleFolder +
                                "/" + m_sTargetAPKVersion + "/" + m_sAPKName + "/" + m_sAPKVersionXml + "?" + iRandNum.ToString());
        yield return m_downloader;
        if (m_downloader.error != null)
        {
            Debug.LogError(m_downloader.error);
            m_fixedDownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_XML;
        }
        else
        {
            // 解壓縮
            byte[] decompressText = CLZF2.Decompress(m_downloader.bytes);
            string xmlString = IG_StringConvert.GetString(decompressText);
            xmlString = xmlString.Substring(xmlString.IndexOf("<IGGameConfig>"));
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlString);

            XmlNode myNode = xmlDoc.SelectSingleNode("/IGGameConfig/" + m_sAPKName);
            XmlNodeList nodeList = myNode.SelectNodes("SplitFile");

            m_iFileNumber = nodeList.Count;
            m_sSplitFileNames = new string[m_iFileNumber];
            m_iSplitFileCrcs = new uint[m_iFileNumber];

            int iCounter = 0;
            foreach (XmlNode xmlNode in nodeList)
            {
                m_sSplitFileNames[iCounter] = xmlNode.Attributes["file"].Value;
                m_iSplitFileCrcs[iCounter] = UInt32.Parse(xmlNode.Attributes["crc"].Value);
                ++iCounter;
            }
            
            m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_LOCAL;
        }
    }

    /// <summary>
    /// Same as DownloadFileFromLocal, but reads from the Downloads/&lt;APK name&gt; folder and
    /// drives m_DownloadState for the APK path.
    /// </summary>
    private IEnumerator DownloadAPKFileFromLocal()
    {
        string sAssetbundleIP_Port = GameConfig_IG.instance.GetAssetbundleIP() + ":" + GameConfig_IG.instance.GetAssetbundlePort();
        string sPath = string.Empty;
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_sAPKName;
        }
        else
        {
            sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_sAPKName;
        }
        m_downloader = new WWW("file://" + sPath + "/" + m_sSplitFileNames[m_iCurrentIndex]);
        yield return m_downloader;

        if (m_downloader.error != null)
        {
            m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB;
        }
        else
        {
            uint iCrc = Crc32.CountCrc(m_downloader.bytes);
            if (iCrc == m_iSplitFileCrcs[m_iCurrentIndex])
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADED;
            }
            else
            {
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB;
            }
        }
    }

    private IEnumerator DownloadAPKFileFromWeb()
    {
        string sAssetbundleIP_Port = GameConfig_IG.instance.GetAssetbundleIP() + ":" + GameConfig_IG.instance.GetAssetbundlePort();
        string sAssetbundleFolder = GameConfig_IG.instance.GetAssetbundleFolder();

        m_downloader = new WWW("http://" + sAssetbundleIP_Port + "/" + sAssetbundleFolder +
                                "/" + m_sTargetAPKVersion + "/" + m_sAPKName + "/" + m_sSplitFileNames[m_iCurrentIndex]);
        yield return m_downloader;
        if (m_downloader.error != null)
        {
            Debug.LogError(m_downloader.error);
            m_fixedDownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB;
        }
        else
        {
            uint iCrc = Crc32.CountCrc(m_downloader.bytes);
            if (iCrc == m_iSplitFileCrcs[m_iCurrentIndex])
            {
                string sPath = string.Empty;
                if (Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_sAPKName;
                }
                else
                {
                    sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_sAPKName;
                }
                Directory.CreateDirectory(sPath);
                using (Stream output = File.Create(sPath + "/" + m_sSplitFileNames[m_iCurrentIndex]))
                {
                    output.Write(m_downloader.bytes, 0, m_downloader.bytesDownloaded);
                }
                m_DownloadState = DOWNLOAD_STATE.STATE_DOWNLOADED;
            }
            else
            {
                m_fixedDownloadState = DOWNLOAD_STATE.STATE_DOWNLOAD_FROM_WEB;
            }
        }
    }

    /// <summary>
    /// Joins the pieces into &lt;product&gt;_Update.apk under persistentDataPath, with the same
    /// 512000-byte limit, per-chunk reversal and piece deletion as _CombineAssetbundle. It does no
    /// CRC check and writes no record.
    /// </summary>
    private void _CombineAPK()
    {
        string sPath = string.Empty;
        // Only Android uses persistentDataPath here, although the APK download coroutines also use
        // it on iOS.
        if (Application.platform == RuntimePlatform.Android)
        {
            sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_sAPKName;
        }
        else
        {
            sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_sAPKName;
        }
        string sApkFilePath = Application.persistentDataPath + "/" + m_sProductName + "_Update.apk";

        int iByteLength = 512000;
        byte[] vecBuffer;
        int iTotalLength = 0;
        using (Stream output = File.Create(sApkFilePath))
        {
            for (int i = 0; i < m_iFileNumber; ++i)
            {
                vecBuffer = new byte[iByteLength];
                using (Stream input = File.OpenRead(sPath + "/" + m_sSplitFileNames[i]))
                {
                    int iRemainder = iByteLength;
                    int iBytesRead;
                    while (iRemainder > 0 && (iBytesRead = input.Read(vecBuffer, 0, Math.Min(iRemainder, iByteLength))) > 0)
                    {
                        byte[] tempBytes = new byte[iByteLength];
                        for (int j = 0; j < iBytesRead; ++j)
                        {
                            tempBytes[j] = vecBuffer[iBytesRead - j - 1];
                        }
                        output.Write(tempBytes, 0, iBytesRead);
                        iRemainder -= iBytesRead;
                        iTotalLength += iBytesRead;
                    }
                    input.Close();
                    FileInfo fileInfo = new FileInfo(sPath + "/" + m_sSplitFileNames[i]);
                    if (fileInfo.Exists)
                    {
                        try
                        {
                            fileInfo.Delete();
                        }
                        catch (IOException e)
                        {
                            string sTemp = e.Message;
                        }
                    }
                }
            }
        }

    }

	////Zip

	private IEnumerator DownloadZipXml()
	{
		// Fetches <scene>_Resources_version.bin and parses it like the asset-bundle list, but with
		// the node named by m_Zipfile. On error it sets m_DownloadZIpState straight back, so
		// Update retries on the next frame with no FixedUpdate step and no connection check.
		int iRandNum = UnityEngine.Random.Range(100000, 999999);
		string sZipIP_Port = GameConfig_IG.instance.GetAssetbundleIP() + ":" + GameConfig_IG.instance.GetAssetbundlePort();
		string sZipFolder = GameConfig_IG.instance.GetAssetbundleFolder();
		
		m_downloader = new WWW("http://" + sZipIP_Port + "/" + sZipFolder +
                               "/" + Version.MB_VERSION + "/" + m_ZipXml + "?" + iRandNum.ToString());
		yield return m_downloader;
        if (m_downloader.error != null)
		{
			Debug.LogError("SS : " + m_downloader.error);
			DebugConsole.LogError("SS : " + m_downloader.error);
			m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_XML;
		}
        else
		{
			// 解壓縮
			byte[] decompressText = CLZF2.Decompress(m_downloader.bytes);
			string xmlString = IG_StringConvert.GetString(decompressText);
			xmlString = xmlString.Substring(xmlString.IndexOf("<IGGameConfig>"));
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xmlString);
			
			XmlNode myNode = xmlDoc.SelectSingleNode("/IGGameConfig/" + m_Zipfile);
			m_iAssetbundleCrc = UInt32.Parse(myNode.Attributes["crc"].Value);
			XmlNodeList nodeList = myNode.SelectNodes("SplitFile");
			
			m_iFileNumber = nodeList.Count;
			m_sSplitFileNames = new string[m_iFileNumber];
			m_iSplitFileCrcs = new uint[m_iFileNumber];
			
			int iCounter = 0;
			foreach (XmlNode xmlNode in nodeList)
			{
				m_sSplitFileNames[iCounter] = xmlNode.Attributes["file"].Value;
				m_iSplitFileCrcs[iCounter] = UInt32.Parse(xmlNode.Attributes["crc"].Value);
				++iCounter;
			}
			
			// Next, Update checks whether a cached zip is still valid.
			m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_INIT_LOAD_ASSETBUNDLE;
		}
	}
	
	/// <summary>
	/// Same as DownloadFileFromLocal, but reads from the Downloads/&lt;m_Zipfile&gt; folder and
	/// drives m_DownloadZIpState.
	/// </summary>
	private IEnumerator DownloadZipFileFromLocal()
	{
		string sAssetbundleIP_Port = GameConfig_IG.instance.GetAssetbundleIP() + ":" + GameConfig_IG.instance.GetAssetbundlePort();
		string sPath = string.Empty;
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer)
		{
			sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
		}
		else
		{
			sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
		}
		m_downloader = new WWW("file://" + sPath + "/" + m_sSplitFileNames[m_iCurrentIndex]);
		yield return m_downloader;
		
		if (m_downloader.error != null)
		{
			m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_WEB;
		}
		else
		{
			uint iCrc = Crc32.CountCrc(m_downloader.bytes);
			if (iCrc == m_iSplitFileCrcs[m_iCurrentIndex])
			{
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOADED;
			}
			else
			{
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_WEB;
			}
		}
	}
	
	private IEnumerator DownloadZipFileFromWeb()
	{
		string sAssetbundleIP_Port = GameConfig_IG.instance.GetAssetbundleIP() + ":" + GameConfig_IG.instance.GetAssetbundlePort();
		string sAssetbundleFolder = GameConfig_IG.instance.GetAssetbundleFolder();
		int iRnd = UnityEngine.Random.Range(0, 1000000);
		m_downloader = new WWW("http://" + sAssetbundleIP_Port + "/" + sAssetbundleFolder +
                               "/" + Version.MB_VERSION + "/" + m_Zipfile + "/" + m_sSplitFileNames[m_iCurrentIndex] + "?" + iRnd.ToString());
		yield return m_downloader;
		if (m_downloader.error != null)
		{
            DebugConsole.LogError("WW : " + m_downloader.error);
			m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_WEB;
		}
        else
		{
			uint iCrc = Crc32.CountCrc(m_downloader.bytes);
			if (iCrc == m_iSplitFileCrcs[m_iCurrentIndex])
			{
				string sPath = string.Empty;
				if (Application.platform == RuntimePlatform.Android ||
					Application.platform == RuntimePlatform.IPhonePlayer)
				{
					sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
				}
				else
				{
					sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
				}
                
				Directory.CreateDirectory(sPath);
				using (Stream output = File.Create(sPath + "/" + m_sSplitFileNames[m_iCurrentIndex]))
				{
					output.Write(m_downloader.bytes, 0, m_downloader.bytesDownloaded);
				}
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOADED;
			}
			else
			{
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_WEB;
			}
		}
	}
	
	/// <summary>
	/// Same join, 512000-byte limit, per-chunk reversal, piece deletion, CRC check and record as
	/// _CombineAssetbundle, but the output is &lt;m_Zipfile&gt;.zip and the record is
	/// &lt;m_Zipfile&gt;_info.bin. Update relies on IsLoaclZipOK afterwards to tell whether the
	/// record was written.
	/// </summary>
	private void _CombineZip()
	{	
		DebugConsole.LogWarning ("Combine!!!!!!!!!!!!!!!");
		string sPath = string.Empty;
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer)
		{
			sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
		}
		else
		{
			sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
		}
		string sAssetbundleFilePath = sPath + "/" + m_Zipfile + ".zip";
		
		int iByteLength = 512000;
		byte[] vecBuffer;
		int iTotalLength = 0;
		using (Stream output = File.Create(sAssetbundleFilePath))
		{
			for (int i = 0; i < m_iFileNumber; ++i)
			{
				string sFilePath = string.Empty;
				
				vecBuffer = new byte[iByteLength];
				using (Stream input = File.OpenRead(sPath + "/" + m_sSplitFileNames[i]))
				{
					int iRemainder = iByteLength;
					int iBytesRead;
					while (iRemainder > 0 && (iBytesRead = input.Read(vecBuffer, 0, Math.Min(iRemainder, iByteLength))) > 0)
					{
						byte[] tempBytes = new byte[iByteLength];
						for (int j = 0; j < iBytesRead; ++j)
						{
							tempBytes[j] = vecBuffer[iBytesRead - j - 1];
						}
						output.Write(tempBytes, 0, iBytesRead);
						iRemainder -= iBytesRead;
						iTotalLength += iBytesRead;
					}
					input.Close();
					FileInfo fileInfo = new FileInfo(sPath + "/" + m_sSplitFileNames[i]);
					if (fileInfo.Exists)
					{
						try
						{
							fileInfo.Delete();
						}
						catch (IOException e)
						{
							sFilePath = e.Message;
							int iA=0; 
						}
					}
				}
			}
		}
		
		if (iTotalLength != 0)
		{
			bool bCrcOk = false;
			using (Stream testInput = File.OpenRead(sAssetbundleFilePath))
			{
				byte[] testByte = new byte[iTotalLength];
				testInput.Read(testByte, 0, iTotalLength);
				UInt32 iCrc = Crc32.CountCrc(testByte);
				if (iCrc == m_iAssetbundleCrc)
				{
					bCrcOk = true;
				}
			}
			
			if (bCrcOk)
			{
				string sTempTime = string.Empty;
				string sTempSize = string.Empty;
				FileInfo tempFileInfo = new FileInfo(sAssetbundleFilePath);
				if (tempFileInfo.Exists)
				{
					sTempTime = tempFileInfo.LastWriteTime.ToString();
					sTempSize = tempFileInfo.Length.ToString();
				}
				string sTempInfoFilePath = sPath + "/" + m_Zipfile + "_info.bin";
				FileInfo tempInfoFileInfo = new FileInfo(sTempInfoFilePath);
				if (tempInfoFileInfo.Exists)
				{
					try
					{
						tempInfoFileInfo.Delete();
					}
					catch (IOException e)
					{
						string sTemp = e.Message;
						int iA = 0;
					}
				}
				string sText = string.Empty;
				sText = sText + sTempTime + "\n";
				sText = sText + sTempSize + "\n";
				sText = sText + m_iAssetbundleCrc.ToString() + "\n";
				byte[] sourceText = IG_StringConvert.GetBytes(sText);
				byte[] crypText = CLZF2.Compress(sourceText);
				File.WriteAllBytes(sTempInfoFilePath, crypText);
			}
		}
	}
	
	/// <summary>
	/// Same rules as IsLoaclAssetbundleOK, applied to &lt;m_Zipfile&gt;.zip and
	/// &lt;m_Zipfile&gt;_info.bin. It is called both before downloading and right after
	/// _CombineZip.
	/// </summary>
	bool IsLoaclZipOK()
	{
		bool bResult = false;
		string sPath = string.Empty;
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer)
		{
			sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
		}
		else
		{
			sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
		}
		string sAssetbundleFilePath = sPath + "/" + m_Zipfile + ".zip";
		int iFileTempLength = 0;
		string sTempString = string.Empty;
		string sInfoFilePath = sPath + "/" + m_Zipfile + "_info.bin";
		FileInfo infoFileInfo = new FileInfo(sInfoFilePath);
		string sZipPath = sPath + "/" + m_Zipfile + ".zip";
		FileInfo sZipFileInfo = new FileInfo(sZipPath);
		if (sZipFileInfo.Exists && infoFileInfo.Exists)
		{
			iFileTempLength = (int)infoFileInfo.Length;
			using (Stream input = File.OpenRead(sInfoFilePath))
			{
				byte[] readByte = new byte[iFileTempLength];
				input.Read(readByte, 0, iFileTempLength);
				byte[] decrypText = CLZF2.Decompress(readByte);
				sTempString = IG_StringConvert.GetString(decrypText);
			}
			char[] charSeparators = new char[] { '\n' };
			
			string[] sValues = sTempString.Split(charSeparators, 4);
			if (sValues.Length > 3)
			{
				string sFileTime = sValues[0];
				string sFileSize = sValues[1];
				string sFileCrc = sValues[2];
				
				FileInfo fileInfo = new FileInfo(sAssetbundleFilePath);
				if (fileInfo.Exists)
				{
					if (fileInfo.LastWriteTime.ToString() == sFileTime)
					{
						if (fileInfo.Length.ToString() == sFileSize)
						{
							if (m_iAssetbundleCrc.ToString() == sFileCrc)
							{
								bResult = true;
							}
						}
					}
				}
			}
		}
		return bResult;
	}
	
	/// <summary>
	/// Loads the cached zip and CRCs it against the version list. On a match it unpacks the zip,
	/// sets COMBINED and sets progress to 0.5, so Update hands over to the asset-bundle phase. On
	/// an error or a mismatch during the first check, it falls back to fetching pieces;
	/// m_iCurrentIndex is still 0 from STATE_NONE.
	/// </summary>
	private IEnumerator LoadZipFromLocal()
	{
		string sPath = string.Empty;
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer)
		{
			sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
		}
		else
		{
			sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
		}
		string sAssetbundleFilePath = sPath + "/" + m_Zipfile + ".zip";
		m_downloader = new WWW("file://" + sAssetbundleFilePath);
		yield return m_downloader;
		if (m_downloader.error != null)
		{
			if (m_DownloadZIpState != DOWNLOAD_ZIP_STATE.STATE_INIT_LOADING_ASSETBUNDLE)
			{
				Debug.LogError(m_downloader.error);
			}
			m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_LOCAL;
		}
		else
		{
			uint iCrc = Crc32.CountCrc(m_downloader.bytes);
			if (iCrc == m_iAssetbundleCrc)
			{
				_UnZip();
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_COMBINED;
				m_fProcess = 0.5f;
                
			}
			else if (m_DownloadZIpState == DOWNLOAD_ZIP_STATE.STATE_INIT_LOADING_ASSETBUNDLE)
			{
				m_DownloadZIpState = DOWNLOAD_ZIP_STATE.STATE_DOWNLOAD_FROM_LOCAL;
			}
		}
    }

	/// <summary>
	/// Extracts &lt;m_Zipfile&gt;.zip into persistentDataPath/&lt;m_Zipfile&gt;/Resources on
	/// Android and iOS, or dataPath/&lt;m_Respath&gt;/AssetBundle elsewhere, creating the target
	/// folder first. ZipUtil.Unzip does the extraction.
	/// </summary>
	private void _UnZip()
	{
		DebugConsole.LogWarning ("UNZip!!!!!!!!!!!!!!!");
		string sPath = string.Empty;
		string OutPath = string.Empty;
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer)
		{
			sPath = Application.persistentDataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
			OutPath = Application.persistentDataPath + "/" + m_Zipfile + "/Resources";
		}
		else
		{
			sPath = Application.dataPath + "/" + m_sDownloadFolder + "/" + m_Zipfile;
			OutPath = Application.dataPath + "/" + m_Respath + "/AssetBundle";
		}
		string sAssetbundleFilePath = sPath + "/" + m_Zipfile + ".zip";
		if (!Directory.Exists(OutPath))
		{
			Directory.CreateDirectory(OutPath);
		}
		
		ZipUtil.Unzip(sAssetbundleFilePath, OutPath);
	}
}
