using UnityEngine;

/// <summary>
/// Shows the round hints and raises m_bCanCloudIn once the "No More Bet" tween has finished.
/// </summary>
public class FunkyMonkey_HintCtrl : MonoBehaviour {
    public GameObject m_goHintPanel;              //Bet板上的所有提示的Panel	

    public GameObject m_goHintBG;                 //Prompt Message BackGround

    public UILabel m_lWaitNextNum;                //"Wait for next gmae 15" Character object 

    public TweenScale m_tsWaitNext;               //"Wait for next gmae 15" Character "Wait for next gmae " effect 

    public TweenAlpha m_taPressBet;               //"Please place your bet." Character toggle effect when the game start.
    public TweenScale m_tsPressBet;               //"Please place your bet." Character effect when the game start.

    public TweenScale m_tsNoBet;                  //"No More Bet" Character effect.

    public float m_fLocalWaitNum = 2f;            //"Wait for next game 15" standrad waiting time.
    public float m_fWaitNowNum;                   //"Wait for next game" current waiting time.

    public bool m_bWaitNext = false;              //"Wait for next gmae" displayed is ture, else is false.
    public bool m_bWaitTimeOver = false;		  //Wiatting time is complete as true, else is false.
    public bool m_bCanCloudIn = false;            //Scrolls through the first cloud during play sing ture.

    void Start () {
        m_bWaitTimeOver = false;
        m_fWaitNowNum = 0f;
        m_bWaitNext = false;
        m_bCanCloudIn = false;
        m_goHintBG.SetActive (false);
        m_tsWaitNext.gameObject.SetActive (false);
        m_tsNoBet.gameObject.SetActive (false);
        m_tsPressBet.gameObject.SetActive (false);
        m_goHintPanel.SetActive (true);
    }

    void OnDestroy () {
        m_goHintPanel = null;              
        m_goHintBG = null;
        m_lWaitNextNum = null;           
        m_tsWaitNext = null;             
        m_taPressBet = null;             
        m_tsPressBet = null;
        m_tsNoBet = null;
    }

    void Update () {
        if (m_bWaitNext) {
            _waitNextCountDown ();
        }
    }

    /// <summary>
    /// "Wait for next game||" countdown time.
    /// </summary>
    private void _waitNextCountDown () {
        // Counts down in real seconds; the label shows the truncated whole number, so 2.7 displays
        // as 2.
        m_fWaitNowNum -= Time.deltaTime;
        // The hint ends only once the value drops below zero, so "0" stays visible for about a
        // second before the countdown stops.
        if (m_fWaitNowNum < 0f) {
            m_bWaitTimeOver = true;
            m_bWaitNext = false;
        }
        // Runs after the stop check, so the final frame writes the truncated negative value, e.g.
        // -0.3 becomes 0.
        m_lWaitNextNum.text = string.Empty + (int)m_fWaitNowNum;
    }

    /// <summary>
    /// Close the "Wait for next game||" effect when the game starts early.
    /// </summary>
    public void CloseWaitHint () {
        // Marks the wait as over exactly as a natural timeout would, so callers polling
        // m_bWaitTimeOver see the same result either way.
        m_bWaitTimeOver = true;
        m_bWaitNext = false;
        m_tsWaitNext.gameObject.SetActive (false);
        m_goHintBG.SetActive (false);
        m_fWaitNowNum = 0f;
    }

    /// <summary>
    /// Start the "Wait for next game||" effect.
    /// </summary>
    public void StartWaitForNext (bool isLocal) {
        m_bWaitTimeOver = false;
        if (isLocal) {
            m_fWaitNowNum = m_fLocalWaitNum;
        } else {
            // A server wait time of zero or less is replaced below, so the countdown never starts
            // at or under zero.
            m_fWaitNowNum = FunkyMonkeyGameData.Instance.m_iWaitTime;
            if (FunkyMonkey_BetMainGameCtrl.Instance.m_bWaitNext) {
                if (m_fWaitNowNum <= 0) {
                    // Example: with m_iBettingTime 20 this gives 60 + 20 = 80 seconds; the flag is
                    // then cleared so this applies once.
                    m_fWaitNowNum = 1 * 60 + FunkyMonkeyGameData.Instance.m_iBettingTime; //減去結算時間60秒加在等待時間上
                }
                FunkyMonkey_BetMainGameCtrl.Instance.m_bWaitNext = false;
            } else {
                if (m_fWaitNowNum <= 0) {
                    m_fWaitNowNum = 60f;
                }			 
            }    
            Debug.Log("m_fWaitNowNum = "+m_fWaitNowNum);
        }
        m_bWaitNext = true;
        m_tsWaitNext.gameObject.SetActive (true);
        Debug.Log ("StartWaitForNext");
        m_goHintBG.SetActive (true);

    }

    /// <summary>
    /// Start the "Please place your bet." effects to control the Character.
    /// </summary>
    public void StartPressBet () {
        // From and to are both 1, so this pass only holds the text at normal size for one second
        // before DisappearPressBet runs.
        m_tsPressBet.from = new Vector3 (1f, 1f, 1f);
        m_tsPressBet.to = new Vector3 (1f, 1f, 1f);
        m_tsPressBet.duration = 1f;
        m_tsPressBet.ResetToBeginning ();
        m_tsPressBet.enabled = true;
        m_taPressBet.enabled = false;
        // Each pass re-registers its finish callback, chaining hold, then grow and fade, then
        // close.
        m_tsPressBet.SetOnFinished (DisappearPressBet);
        m_tsPressBet.gameObject.SetActive (true);
        DebugConsole.Log ("StartPressBet");
    }

    /// <summary>
    /// Disappear the "Please place your bet." effects to control the Character.
    /// </summary>
    public void DisappearPressBet () {
        m_tsPressBet.from = new Vector3 (1f, 1f, 1f);
        m_tsPressBet.to = new Vector3 (1.5f, 1.5f, 1f);
        m_tsPressBet.duration = 1f;
        m_taPressBet.duration = 1f;
        m_tsPressBet.ResetToBeginning ();
        m_taPressBet.ResetToBeginning ();
        m_taPressBet.enabled = true;
        m_tsPressBet.enabled = true;
        m_tsPressBet.SetOnFinished (ClosePressBet);
        DebugConsole.Log ("DisappearPressBet");
    }

    /// <summary>
    /// Close the "Please place your bet." effect.
    /// </summary>
    public void ClosePressBet () {
        m_tsPressBet.gameObject.SetActive (false);
    }

	/// <summary>
	/// Start the "No More Bet" effects to control the Character.
	/// </summary>
    public void StartNoMoreBet () {
        m_tsNoBet.ResetToBeginning ();
        // Setting the callback here means m_bCanCloudIn is raised only after the 2.5 second tween
        // ends, not when it starts.
        m_tsNoBet.SetOnFinished (CanCloudIn);
        m_tsNoBet.duration = 2.5f;
        m_tsNoBet.enabled = true;
        m_tsNoBet.gameObject.SetActive (true);
    }

    /// <summary>
    /// Scrolls through the first cloud during play sing ture.
    /// </summary>
    public void CanCloudIn () {
        // Nothing in this class clears the flag again after Start.
        m_bCanCloudIn = true;
    }

	/// <summary>
	/// Close the "No More Bet" effect to control the Character.
	/// </summary>
    public void CloseNoBet () {
        m_tsNoBet.gameObject.SetActive (false);
    }
}
