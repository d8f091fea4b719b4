/*
 * Opens and closes a history panel showing past dice results, hot and cold numbers, and
 * small/triple/big percentages, all read from static lists on Sicbo3D_GameData. Start hides the
 * panel and then fetches the Sicbo3D_GlobalResource singleton. HistoryBtnPress toggles the panel.
 * On opening, it refills every widget from the current game data before showing the panel, so the
 * contents reflect the data at the moment of opening and do not update while it stays open. Each
 * Sicbo3D_HistoryInfo row decodes and colors its own result.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sicbo3D_HistoryControl : MonoBehaviour {

        
    /// <summary>
    /// Panel root; its active state is the open/closed flag that HistoryBtnPress reads and flips.
    /// </summary>
    public GameObject _historyRoot;
    /// <summary>
    /// Row widgets are filled front to back from m_vecDiceHistory, so the number of rows caps how
    /// many results can be shown.
    /// </summary>
    public List<Sicbo3D_HistoryInfo> m_vecHistoryInfo;
    /// <summary>
    /// Label k of this list shows entry 2k of Sicbo3D_GameData.m_vecHotNumber, and label k of the
    /// AppearTime list shows entry 2k+1. The cold lists pair up the same way.
    /// </summary>
    public List<UILabel> m_vecHotNumber;
    public List<UILabel> m_vecHotNumberAppearTime;
    public List<UILabel> m_vecColdNumber;
    public List<UILabel> m_vecColdNumberAppearTime;
    public UILabel m_SmallRateNum; 
    public UILabel m_BigRateNum; 
    public UILabel m_ThreeOfKindRateNum; 
    public UISprite m_BigRate;
    public UISprite m_ThreeOfKindRate; 

    /// <summary>
    /// Assigned in Start, after init runs. HistoryBtnPress dereferences it, so the button must not
    /// be handled before Start has run.
    /// </summary>
    private Sicbo3D_GlobalResource GlobalResource;

	// Use this for initialization
	void Start () {        
        init();               
        GlobalResource = Sicbo3D_GlobalResource.Instance;
	}
	
	// Update is called once per frame
	void Update () {
    
	}

    public void init()
    {              
        _historyRoot.SetActive(false);
    }      
    /// <summary>
    /// Closing only hides the panel and plays the close sound. Opening rebuilds all contents, plays
    /// the open sound, shows the panel and hides the bet-odds and info panels, so only this one of
    /// the three is left showing.
    /// </summary>
    public void HistoryBtnPress()
    {
	
        if (_historyRoot.activeSelf == true)
        {

            _historyRoot.SetActive(false);
            GlobalResource._sicbo3D_SoundMgr.Play(GlobalResource._sicbo3D_SoundMgr._TopBarClickClose, false);
        }
        else
        {
            // All rows are hidden first so rows past the end of the history stay hidden; with 10
            // rows and 4 results, rows 0–3 are filled and rows 4–9 stay off.
            for(int i = 0; i < m_vecHistoryInfo.Count; i++)
                m_vecHistoryInfo[i].gameObject.SetActive(false);
            for (int i = 0; i < m_vecHistoryInfo.Count; i++)
            {
                if (i < Sicbo3D_GameData.m_vecDiceHistory.Count)
                {
                    m_vecHistoryInfo[i].gameObject.SetActive(true);
                    m_vecHistoryInfo[i].ChangeInfo(Sicbo3D_GameData.m_vecDiceHistory[i]);
                }
                else break;
            }
            // Updated only when the list holds exactly 8 entries, read as four pairs at indices
            // (0,1), (2,3), (4,5) and (6,7). Any other length leaves the labels showing their
            // previous text.
            if (Sicbo3D_GameData.m_vecHotNumber.Count == 8)
            {
                m_vecHotNumber[0].text = Sicbo3D_GameData.m_vecHotNumber[0].ToString();
                m_vecHotNumberAppearTime[0].text = Sicbo3D_GameData.m_vecHotNumber[1].ToString();
                m_vecHotNumber[1].text = Sicbo3D_GameData.m_vecHotNumber[2].ToString();
                m_vecHotNumberAppearTime[1].text = Sicbo3D_GameData.m_vecHotNumber[3].ToString();
                m_vecHotNumber[2].text = Sicbo3D_GameData.m_vecHotNumber[4].ToString();
                m_vecHotNumberAppearTime[2].text = Sicbo3D_GameData.m_vecHotNumber[5].ToString();
                m_vecHotNumber[3].text = Sicbo3D_GameData.m_vecHotNumber[6].ToString();
                m_vecHotNumberAppearTime[3].text = Sicbo3D_GameData.m_vecHotNumber[7].ToString();                

            }
            if (Sicbo3D_GameData.m_vecColdNumber.Count == 8)
            {
                m_vecColdNumber[0].text = Sicbo3D_GameData.m_vecColdNumber[0].ToString();
                m_vecColdNumberAppearTime[0].text = Sicbo3D_GameData.m_vecColdNumber[1].ToString();                
                m_vecColdNumber[1].text = Sicbo3D_GameData.m_vecColdNumber[2].ToString();
                m_vecColdNumberAppearTime[1].text = Sicbo3D_GameData.m_vecColdNumber[3].ToString();
                m_vecColdNumber[2].text = Sicbo3D_GameData.m_vecColdNumber[4].ToString();
                m_vecColdNumberAppearTime[2].text = Sicbo3D_GameData.m_vecColdNumber[5].ToString();
                m_vecColdNumber[3].text = Sicbo3D_GameData.m_vecColdNumber[6].ToString();
                m_vecColdNumberAppearTime[3].text = Sicbo3D_GameData.m_vecColdNumber[7].ToString();
            }
            // The three entries are percentages in the order small, triple, big. This differs from
            // the field order small, big, triple.
            if (Sicbo3D_GameData.m_vecRollCount.Count == 3)
            {

                Debug.Log("m_vecRollCount[0] = " + Sicbo3D_GameData.m_vecRollCount[0]
                    + " , m_vecRollCount[1] = " + Sicbo3D_GameData.m_vecRollCount[1]
                    + " , m_vecRollCount[2] = " + Sicbo3D_GameData.m_vecRollCount[2]
                    );
                m_SmallRateNum.text = Sicbo3D_GameData.m_vecRollCount[0].ToString() + "%";
                m_ThreeOfKindRateNum.text = Sicbo3D_GameData.m_vecRollCount[1].ToString() + "%";
                m_BigRateNum.text = Sicbo3D_GameData.m_vecRollCount[2].ToString() + "%";    
                
                // The bar widths are set under the same count check; without three entries the bars
                // keep their previous state. A full bar is 480 px, so 25% gives 480 * 0.25 = 120 px.
                m_BigRate.width = (int)(480.0f * (Sicbo3D_GameData.m_vecRollCount[2] / 100.0f));
                m_ThreeOfKindRate.width = (int)(480.0f * (Sicbo3D_GameData.m_vecRollCount[1] / 100.0f));
                // The triple bar's x is set to the big bar's x minus the big bar's width, which
                // places it beside the big bar; a big bar at x = 200 with width 120 puts the
                // triple bar at x = 80.
                m_ThreeOfKindRate.gameObject.transform.localPosition = new Vector3(m_BigRate.gameObject.transform.localPosition.x - m_BigRate.width,m_ThreeOfKindRate.gameObject.transform.localPosition.y,m_ThreeOfKindRate.gameObject.transform.localPosition.z);
            
                // A 0% triple bar is hidden rather than left on screen at zero width.
                if (Sicbo3D_GameData.m_vecRollCount[1] == 0)
                {
                    m_ThreeOfKindRate.gameObject.SetActive(false);
                }
                else
                {               
                    m_ThreeOfKindRate.gameObject.SetActive(true);
                }       
            }

            GlobalResource._sicbo3D_SoundMgr.Play(GlobalResource._sicbo3D_SoundMgr._TopBarClickOpen, false);
            _historyRoot.SetActive(true);
            GlobalResource.m_BetOddsRoot.SetActive(false);
            GlobalResource.InfoPagePanelRoot.SetActive(false);
        }
    }
}
