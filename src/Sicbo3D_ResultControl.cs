/*
 * Drives the end-of-round presentation: a tiered win popup and the lighting of winning bet areas.
 * ShowBigWin waits 1.5 s, scales the popup in, and picks the you-win, big-win or mega-win effect
 * from Sicbo3D_GameData.m_uiTotalWin. winNumRolling starts the count-up of that same total on the
 * matching number display and on the slot bar. CloseBigWin waits 7.5 s, sets the sound manager
 * volume back to DEF_BGM_VOLUME and calls clear to reset everything. All three compare the total
 * against the same two thresholds, so a given total selects the same tier in each; ShowResult
 * separately decodes Sicbo3D_GameData.m_uiDice and marks every bet button whose bet the roll
 * satisfies.
 */
using UnityEngine;
using System.Collections;

public class Sicbo3D_ResultControl : MonoBehaviour {

    public Sicbo3D_BetBtnMgr m_betBtnMgr; //控制所有投注區塊的亮燈 獎池等等 

    /// <summary>
    /// Popup root. clear hides it and shrinks it to 0.1 scale, and m_bigWinMainRootAnim grows it
    /// back to full size.
    /// </summary>
    public GameObject m_bigWinMainRoot;
    public TweenScale m_bigWinMainRootAnim;
    public GameObject m_youWinRoot; //You Win 閃光
    public GameObject m_bigWinRoot; //Big win or Mega win閃光
    public GameObject m_megaWinRoot; //Mega Win 閃光
    /// <summary>
    /// m_youWinNum serves totals below m_iYouWinTarget, while m_bigWinNum serves both the big and
    /// mega tiers.
    /// </summary>
    public IG_NumberAnimation m_bigWinNum; //BigWin 用來滾分的
    public IG_NumberAnimation m_youWinNum; //YouWin 用來滾分的
    public GameObject _megaWinParticle;
    /// <summary>
    /// Effect objects revealed one by one by playBigWinMoney. That method indexes 0–6, so the array
    /// needs at least 7 entries; clear hides every entry.
    /// </summary>
    public GameObject[] _bigWinMoney;
    /// <summary>
    /// Seconds _waitToShowBigWin waits before the popup appears.
    /// </summary>
    private float DEF_SHOW_BIG_WIN_TIME = 1.5f;
    /// <summary>
    /// Seconds _waitToCloseBigWin waits before resetting, counted from the CloseBigWin call, not
    /// from when the popup appeared.
    /// </summary>
    private float DEF_CLOSE_BIG_WIN_TIME = 7.5f;

    /// <summary>
    /// Hold the enumerators that ShowBigWin and CloseBigWin pass to StartCoroutine.
    /// </summary>
    private IEnumerator m_delay;
    private IEnumerator m_delay1;
    /// <summary>
    /// Tier bounds on the total win: 1 to 9999 is you-win, 10000 to 49999 is big-win, and 50000 and
    /// up is mega-win; for example, 12000 is big-win.
    /// </summary>
    private readonly int m_iYouWinTarget = 10000;
    private readonly int m_iBigWinTarget = 50000; 
    private Sicbo3D_GlobalResource GlobalResource;
    private Sicbo3D_SoundMgr SndMgr;

	// Use this for initialization
	void Awake () {
        // clear runs in Awake so the popup is hidden and scaled down from the start.
        clear();
	}
    void Start()
    {
        // Cached here, so GlobalResource and SndMgr are null until Start has run. Both coroutines
        // and winNumRolling dereference them.
        GlobalResource = Sicbo3D_GlobalResource.Instance;
        SndMgr = GlobalResource._sicbo3D_SoundMgr; 
    }
	
	// Update is called once per frame
	void Update () {
    
	}

    /// <summary>
    /// Returns every popup element to its hidden starting state and zeroes both count-up displays
    /// at once. The Unity object checks let it run even when one of the checked references is
    /// unassigned.
    /// </summary>
    public void clear()
    {
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.enabled = false;
        // The tween is disabled and rewound so it neither keeps playing nor resumes from its last
        // frame. The 0.7 s duration set here is replaced with 1 s before the next Play.
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.ResetToBeginning();
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.from = new Vector3(0.1f, 0.1f, 0.1f);
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.to = new Vector3(1f, 1f, 1f);
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.duration = 0.7f;

        if (m_bigWinMainRoot) m_bigWinMainRoot.SetActive(false);
        // Scale goes back to 0.1, matching the tween's from value, so the next show starts small.
        if (m_bigWinMainRoot) m_bigWinMainRoot.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        if (m_youWinRoot) m_youWinRoot.SetActive(false);
        if (m_bigWinRoot) m_bigWinRoot.SetActive(false);
        if (m_megaWinRoot) m_megaWinRoot.SetActive(false);
        if (_megaWinParticle) _megaWinParticle.SetActive(false);
        if (m_bigWinNum)
        {
            m_bigWinNum.SetTargetNumberNow(0);
            m_bigWinNum.gameObject.SetActive(false);
        }
        if (m_youWinNum)
        {
            m_youWinNum.SetTargetNumberNow(0);
            m_youWinNum.gameObject.SetActive(false);
        }
        for (int i = 0; i < _bigWinMoney.Length; i++)
        {
            _bigWinMoney[i].SetActive(false);
        }
    }

    //檢查是否達到中大獎條件
    public void ShowBigWin()
    {
        // Only starts the delayed show and returns at once; the popup appears
        // DEF_SHOW_BIG_WIN_TIME seconds later.
        m_delay = _waitToShowBigWin();
        StartCoroutine(m_delay);
    }
    public IEnumerator _waitToShowBigWin()
    {
        yield return new WaitForSeconds(DEF_SHOW_BIG_WIN_TIME);
       
        // Scale is reset again before activation, so the popup appears at 0.1 rather than at
        // whatever size a previous show left.
        m_bigWinMainRoot.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        m_bigWinMainRoot.SetActive(true);

        // The tween is configured on every show to go from 0.1 to 1 over 1 s, so the popup reaches
        // full size one second after it appears.
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.enabled = true;
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.from = new Vector3(0.1f, 0.1f, 0.1f);
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.to = new Vector3(1f, 1f, 1f);
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.duration = 1f;
        if (m_bigWinMainRootAnim) m_bigWinMainRootAnim.Play();
        // Each tier sets the sound manager volume to 0 (restored in _waitToCloseBigWin), plays its
        // sound, and shows its flash and number display. A total of 0 or below matches no tier, so
        // only the empty popup root is shown.
        if ((int)Sicbo3D_GameData.m_uiTotalWin < m_iYouWinTarget && (int)Sicbo3D_GameData.m_uiTotalWin > 0)
        {
            SndMgr.setVolume(0, true);
            SndMgr.Play(SndMgr._youWin, false);
            m_youWinRoot.SetActive(true);
            m_youWinNum.gameObject.SetActive(true);
        }
        else if ((int)Sicbo3D_GameData.m_uiTotalWin >= m_iYouWinTarget && (int)Sicbo3D_GameData.m_uiTotalWin < m_iBigWinTarget)
        {
            // The big and mega tiers share the same sound and the m_bigWinNum display. Here they
            // differ only in which flash object is shown.
            SndMgr.setVolume(0, true);
            SndMgr.Play(SndMgr._bigAndMegaWin, false);
            m_bigWinRoot.SetActive(true);
            m_bigWinNum.gameObject.SetActive(true);
        }
        else if ((int)Sicbo3D_GameData.m_uiTotalWin >= m_iBigWinTarget)
        {
            SndMgr.setVolume(0, true);
            SndMgr.Play(SndMgr._bigAndMegaWin, false);
            m_megaWinRoot.SetActive(true);
            m_bigWinNum.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Sets the count-up for the chosen tier to run for 2 s toward the total. Only the big tier
    /// starts the money effects, and only the mega tier shows the particle effect.
    /// </summary>
    public void winNumRolling()
    {
        if ((int)Sicbo3D_GameData.m_uiTotalWin < m_iYouWinTarget && (int)Sicbo3D_GameData.m_uiTotalWin > 0)
        {
            m_youWinNum.SetRollingTime(2);
            m_youWinNum.SetTargetNumber((float)Sicbo3D_GameData.m_uiTotalWin); 
        }
        else if ((int)Sicbo3D_GameData.m_uiTotalWin >= m_iYouWinTarget && (int)Sicbo3D_GameData.m_uiTotalWin < m_iBigWinTarget)
        {
            m_bigWinNum.SetRollingTime(2);
            m_bigWinNum.SetTargetNumber((float)Sicbo3D_GameData.m_uiTotalWin);
            playBigWinMoney();
        }
        else if ((int)Sicbo3D_GameData.m_uiTotalWin >= m_iBigWinTarget)
        {
            _megaWinParticle.SetActive(true);
            m_bigWinNum.SetRollingTime(2);
            m_bigWinNum.SetTargetNumber((float)Sicbo3D_GameData.m_uiTotalWin);
            
        }       

        //SlotBar得獎分數的滾分
        GlobalResource.SlotBar.SetWinMoneyRollingTime(2);
        // The slot bar is updated for every total, including totals that match no tier.
        GlobalResource.SlotBar.SetWinMoney((int)Sicbo3D_GameData.m_uiTotalWin);
    }

    /// <summary>
    /// Starts seven independent timers, so the objects appear over 0.1–0.7 s in the order index 0,
    /// 6, 3, 4, 1, 5, then 2.
    /// </summary>
    public void playBigWinMoney()
    {
        StartCoroutine(_waitPlayBigWinMoney(0.1f, _bigWinMoney[0]));
        StartCoroutine(_waitPlayBigWinMoney(0.5f, _bigWinMoney[1]));
        StartCoroutine(_waitPlayBigWinMoney(0.7f, _bigWinMoney[2]));
        StartCoroutine(_waitPlayBigWinMoney(0.3f, _bigWinMoney[3]));
        StartCoroutine(_waitPlayBigWinMoney(0.4f, _bigWinMoney[4]));
        StartCoroutine(_waitPlayBigWinMoney(0.6f, _bigWinMoney[5]));
        StartCoroutine(_waitPlayBigWinMoney(0.2f, _bigWinMoney[6]));
    }

    /// <summary>
    /// Waits, then activates one object; nothing hides it again until clear runs.
    /// </summary>
    public IEnumerator _waitPlayBigWinMoney(float delay, GameObject moneyObj)
    {
        yield return new WaitForSeconds(delay);
        moneyObj.SetActive(true);
    }

    /// <summary>
    /// Starts the delayed reset, so the popup stays up for DEF_CLOSE_BIG_WIN_TIME seconds after
    /// this call.
    /// </summary>
    public void CloseBigWin()
    {
        m_delay1 = _waitToCloseBigWin();
        StartCoroutine(m_delay1);
    }
    public IEnumerator _waitToCloseBigWin()
    {
        yield return new WaitForSeconds(DEF_CLOSE_BIG_WIN_TIME);
        // Puts the volume back to DEF_BGM_VOLUME, undoing the 0 that was set when a tier was
        // shown.
        SndMgr.setVolume(SndMgr.DEF_BGM_VOLUME, true);
        clear();
    }
    /// <summary>
    /// Switches on every button's m_NoWinBG, then calls SetBetBtnFrameRewardMod on each button
    /// whose bet the roll satisfies. The tests are independent ifs, so one roll marks many buttons.
    /// Indices follow the table below, up to 49, so m_vecBetBtn needs at least 50 entries.
    /// </summary>
    public void ShowResult() //依照開出來的點數讓相對應的分區亮燈
    {       
        int i = 0;
        int iSize = m_betBtnMgr.m_vecBetBtn.Count;
        
        // Every button starts with its NoWinBG active before any winner is marked.
        for (i = 0; i < iSize; i++)//剛開始先全部隱藏沒亮燈遮罩
		{
			m_betBtnMgr.m_vecBetBtn[i].m_NoWinBG.gameObject.SetActive(true);
		}

        // Uses the same packing as the history rows, one die per decimal digit; 356 means dice 3,
        // 5 and 6.
        int diceNum = (int)Sicbo3D_GameData.m_uiDice;
        int HundredsDigit = diceNum / 100;            //百位數    
        int TensDigit = (diceNum - HundredsDigit * 100) / 10; //十位數
        int Digits = (diceNum - HundredsDigit * 100) % 10;    //個位數

        Debug.Log(" **************** _diceNum = " + diceNum
            + " , _HundredsDigit = " + HundredsDigit
            + " , _TensDigit = " + TensDigit
            + " , _Digits = " + Digits);

        //0 = big
        //1 = small
        //2 = single1
        //3 = single2
        //4 = single3
        //5 = single4
        //6 = single5
        //7 = single6
        //8 = double1+2
        //9 = double1+3
        //10 = double1+4
        //11 = double1+5
        //12 = double1+6
        //13 = double2+3
        //14 = double2+4
        //15 = double2+5
        //16 = double2+6
        //17 = double3+4
        //18 = double3+5
        //19 = double3+6
        //20 = double4+5
        //21 = double4+6
        //22 = double5+6
        //23 = sum4
        //24 = sum5
        //25 = sum6
        //26 = sum7
        //27 = sum8
        //28 = sum9
        //29 = sum10
        //30 = sum11
        //31 = sum12
        //32 = sum13
        //33 = sum14
        //34 = sum15
        //35 = sum16
        //36 = sum17
        //37 = double1 
        //38 = double2
        //39 = double3
        //40 = double4
        //41 = double5
        //42 = double6
        //43 = triple1
        //44 = triple2
        //45 = triple3
        //46 = triple4
        //47 = triple5
        //48 = triple6
        //49 = any triple

        if (HundredsDigit + TensDigit + Digits >= 11 && HundredsDigit + TensDigit + Digits <= 17)//大
        {
            // A triple inside the big range marks nothing here: 444 totals 12, yet button 0 stays
            // unmarked. The small test below treats triples the same way.
            if (HundredsDigit == TensDigit && TensDigit == Digits) //如果是開區間全吃大
            {
                Debug.Log("big all eat !!");
            }
            else
            {
                m_betBtnMgr.m_vecBetBtn[0].SetBetBtnFrameRewardMod();
            }
        }
        if (HundredsDigit + TensDigit + Digits >= 4 && HundredsDigit + TensDigit + Digits <= 10)//小
        {
            if (HundredsDigit == TensDigit && TensDigit == Digits) //如果是開全吃小
            {
                Debug.Log("small all eat !!");
            }
            else
            {
                m_betBtnMgr.m_vecBetBtn[1].SetBetBtnFrameRewardMod();
            }
        }
        // Each face that appears marks its single button once, however many dice show it; 335
        // marks faces 3 and 5 at indices 4 and 6.
        if(HundredsDigit == 1 || TensDigit == 1 || Digits == 1)//1番
        {
            m_betBtnMgr.m_vecBetBtn[2].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 2 || TensDigit == 2 || Digits == 2)//2番
        {
            m_betBtnMgr.m_vecBetBtn[3].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 3 || TensDigit == 3 || Digits == 3)//3番
        {
            m_betBtnMgr.m_vecBetBtn[4].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 4 || TensDigit == 4 || Digits == 4)//4番
        {
            m_betBtnMgr.m_vecBetBtn[5].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 5 || TensDigit == 5 || Digits == 5)//5番
        {
            m_betBtnMgr.m_vecBetBtn[6].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 6 || TensDigit == 6 || Digits == 6)//6番
        {
            m_betBtnMgr.m_vecBetBtn[7].SetBetBtnFrameRewardMod();
        }
        //對點 8~22
        if (HundredsDigit == 1 || TensDigit == 1 || Digits == 1)
        {
            // A two-face button is marked when both faces appear on any of the dice. The tests are
            // independent, so 356 marks 3+5, 3+6 and 5+6 at indices 18, 19 and 22.
            if (HundredsDigit == 2 || TensDigit == 2 || Digits == 2)//1 2
            {
                m_betBtnMgr.m_vecBetBtn[8].SetBetBtnFrameRewardMod();
            }            
        }
        if (HundredsDigit == 1 || TensDigit == 1 || Digits == 1)
        {
            if (HundredsDigit == 3 || TensDigit == 3 || Digits == 3)//1 3
            {
                m_betBtnMgr.m_vecBetBtn[9].SetBetBtnFrameRewardMod();
            }            
        }
        if (HundredsDigit == 1 || TensDigit == 1 || Digits == 1)
        {
            if (HundredsDigit == 4 || TensDigit == 4 || Digits == 4)//1 4
            {
                m_betBtnMgr.m_vecBetBtn[10].SetBetBtnFrameRewardMod();
            }            
        }
        if (HundredsDigit == 1 || TensDigit == 1 || Digits == 1)
        {
            if (HundredsDigit == 5 || TensDigit == 5 || Digits == 5)//1 5
            {
                m_betBtnMgr.m_vecBetBtn[11].SetBetBtnFrameRewardMod();
            }            
        }
        if (HundredsDigit == 1 || TensDigit == 1 || Digits == 1)
        {
            if (HundredsDigit == 6 || TensDigit == 6 || Digits == 6) //1 6
            {
                m_betBtnMgr.m_vecBetBtn[12].SetBetBtnFrameRewardMod();
            }            
        }
        if (HundredsDigit == 2 || TensDigit == 2 || Digits == 2)
        {
            if (HundredsDigit == 3 || TensDigit == 3 || Digits == 3)//2 3
            {
                m_betBtnMgr.m_vecBetBtn[13].SetBetBtnFrameRewardMod();                
            }            
        }
        if (HundredsDigit == 2 || TensDigit == 2 || Digits == 2)
        {
            if (HundredsDigit == 4 || TensDigit == 4 || Digits == 4) //2 4
            {
                m_betBtnMgr.m_vecBetBtn[14].SetBetBtnFrameRewardMod();  
            }            
        }
        if (HundredsDigit == 2 || TensDigit == 2 || Digits == 2)
        {
            if (HundredsDigit == 5 || TensDigit == 5 || Digits == 5) //2 5
            {
                m_betBtnMgr.m_vecBetBtn[15].SetBetBtnFrameRewardMod();                  
            }            
        }
        if (HundredsDigit == 2 || TensDigit == 2 || Digits == 2)
        {
            if (HundredsDigit == 6 || TensDigit == 6 || Digits == 6) //2 6
            {
                m_betBtnMgr.m_vecBetBtn[16].SetBetBtnFrameRewardMod();                  
            }            
        }
        if (HundredsDigit == 3 || TensDigit == 3 || Digits == 3)
        {
            if (HundredsDigit == 4 || TensDigit == 4 || Digits == 4) //3 4
            {
                m_betBtnMgr.m_vecBetBtn[17].SetBetBtnFrameRewardMod();                 
            }            
        }
        if (HundredsDigit == 3 || TensDigit == 3 || Digits == 3)
        {
            if (HundredsDigit == 5 || TensDigit == 5 || Digits == 5) //3 5
            {
                m_betBtnMgr.m_vecBetBtn[18].SetBetBtnFrameRewardMod();                 
            }            
        }
        if (HundredsDigit == 3 || TensDigit == 3 || Digits == 3)
        {
            if (HundredsDigit == 6 || TensDigit == 6 || Digits == 6) //3 6
            {
                m_betBtnMgr.m_vecBetBtn[19].SetBetBtnFrameRewardMod();                 
            }            
        }
        if (HundredsDigit == 4 || TensDigit == 4 || Digits == 4)
        {
            if (HundredsDigit == 5 || TensDigit == 5 || Digits == 5) //4 5
            {
                m_betBtnMgr.m_vecBetBtn[20].SetBetBtnFrameRewardMod();                 
            }            
        }
        if (HundredsDigit == 4 || TensDigit == 4 || Digits == 4)
        {
            if (HundredsDigit == 6 || TensDigit == 6 || Digits == 6) //4 6
            {
                m_betBtnMgr.m_vecBetBtn[21].SetBetBtnFrameRewardMod();                 
            }            
        }
        if (HundredsDigit == 5 || TensDigit == 5 || Digits == 5)
        {
            if (HundredsDigit == 6 || TensDigit == 6 || Digits == 6)//5 6
            {
                m_betBtnMgr.m_vecBetBtn[22].SetBetBtnFrameRewardMod();                 
            }            
        }
        //總和23~36
        if (HundredsDigit + TensDigit + Digits == 4)//總合數4
        {
            // Sum buttons map as index = total + 19, from total 4 at index 23 to total 17 at index
            // 36. Totals 3 and 18 (only 111 and 666 with dice 1–6) have no sum button.
            m_betBtnMgr.m_vecBetBtn[23].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 5)//總和數5
        {
            m_betBtnMgr.m_vecBetBtn[24].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 6)//總和數6
        {
            m_betBtnMgr.m_vecBetBtn[25].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 7)//總和數7
        {
            m_betBtnMgr.m_vecBetBtn[26].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 8)//總和數8
        {
            m_betBtnMgr.m_vecBetBtn[27].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 9)//總和數9
        {
            m_betBtnMgr.m_vecBetBtn[28].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 10)//總和數10
        {
            m_betBtnMgr.m_vecBetBtn[29].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 11)//總和數11
        {
            m_betBtnMgr.m_vecBetBtn[30].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 12)//總和數12
        {
            m_betBtnMgr.m_vecBetBtn[31].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 13)//總和數13
        {
            m_betBtnMgr.m_vecBetBtn[32].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 14)//總和數14
        {
            m_betBtnMgr.m_vecBetBtn[33].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 15)//總和數15
        {
            m_betBtnMgr.m_vecBetBtn[34].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 16)//總和數16
        {
            m_betBtnMgr.m_vecBetBtn[35].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit + TensDigit + Digits == 17)//總和數17
        {
            m_betBtnMgr.m_vecBetBtn[36].SetBetBtnFrameRewardMod();
        }

        // Any two equal positions mark the double button, and a triple satisfies this too; 555
        // marks index 41 along with triple 47 and any-triple 49.
        if ((HundredsDigit == 1 && TensDigit == 1) || (HundredsDigit == 1 && Digits == 1) || (TensDigit == 1 && Digits == 1))//雙1
        {
            m_betBtnMgr.m_vecBetBtn[37].SetBetBtnFrameRewardMod();
        }
        if ((HundredsDigit == 2 && TensDigit == 2) || (HundredsDigit == 2 && Digits == 2) || (TensDigit == 2 && Digits == 2))//雙2
        {
            m_betBtnMgr.m_vecBetBtn[38].SetBetBtnFrameRewardMod();
        }
        if ((HundredsDigit == 3 && TensDigit == 3) || (HundredsDigit == 3 && Digits == 3) || (TensDigit == 3 && Digits == 3))//雙3
        {
            m_betBtnMgr.m_vecBetBtn[39].SetBetBtnFrameRewardMod();
        }
        if ((HundredsDigit == 4 && TensDigit == 4) || (HundredsDigit == 4 && Digits == 4) || (TensDigit == 4 && Digits == 4))//雙4
        {
            m_betBtnMgr.m_vecBetBtn[40].SetBetBtnFrameRewardMod();
        }
        if ((HundredsDigit == 5 && TensDigit == 5) || (HundredsDigit == 5 && Digits == 5) || (TensDigit == 5 && Digits == 5))//雙5
        {
            m_betBtnMgr.m_vecBetBtn[41].SetBetBtnFrameRewardMod();
        }
        if ((HundredsDigit == 6 && TensDigit == 6) || (HundredsDigit == 6 && Digits == 6) || (TensDigit == 6 && Digits == 6))//雙6
        {
            m_betBtnMgr.m_vecBetBtn[42].SetBetBtnFrameRewardMod();
        }
        // Specific triples map as index = face + 42, so 111 marks 43 and 666 marks 48.
        if (HundredsDigit == 1 && TensDigit == 1 && Digits == 1)//三同1
        {
            m_betBtnMgr.m_vecBetBtn[43].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 2 && TensDigit == 2 && Digits == 2)//三同2
        {
            m_betBtnMgr.m_vecBetBtn[44].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 3 && TensDigit == 3 && Digits == 3)//三同3
        {
            m_betBtnMgr.m_vecBetBtn[45].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 4 && TensDigit == 4 && Digits == 4)//三同4
        {
            m_betBtnMgr.m_vecBetBtn[46].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 5 && TensDigit == 5 && Digits == 5)//三同5
        {
            m_betBtnMgr.m_vecBetBtn[47].SetBetBtnFrameRewardMod();
        }
        if (HundredsDigit == 6 && TensDigit == 6 && Digits == 6)//三同6
        {
            m_betBtnMgr.m_vecBetBtn[48].SetBetBtnFrameRewardMod();
        }
        // Any three equal digits mark index 49, in addition to the specific triple marked above.
        if (HundredsDigit == TensDigit && TensDigit == Digits)//任意三同 
        {
            m_betBtnMgr.m_vecBetBtn[49].SetBetBtnFrameRewardMod();
        }
    }
}
