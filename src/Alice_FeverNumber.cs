/*
 * Animates the fever multiplier numbers: a number flies to the rabbit, turns into a wild that is
 * later hidden, and leaves a second number sprite behind. PlayNumberMove starts the chain, tween
 * finish callbacks carry it through MoveFinish and ShowNumber2, and WildNumberHide, called from
 * the fever state machine, ends it in HideWild, which sets m_bFinish for that machine to poll.
 * m_iRound and m_iNumber keep the current slot between these calls.
 */
using UnityEngine;

public class Alice_FeverNumber : MonoBehaviour
{
    private Alice_GlobalResource GlobalResource = null;
    /// <summary>
    /// Fifteen flying numbers, three per round, indexed round * 3 + number; the per-round arrays
    /// below have five entries indexed by round.
    /// </summary>
    public TweenPosition[] m_TwNumber = null;      //來的地方

    public GameObject m_Rabbit = null;


    public TweenPosition[] m_TwPosNumber = null;
    public TweenScale[] m_TwScaleNumber = null;
    public TweenScale[] m_TwScaleNumber2 = null;
    public TweenAlpha[] m_Wild = null; //變成數字 動畫
    private int m_iNumber = 0;
    private int m_iRound = 0;
    private TweenPosition m_TwPosWild;

    public bool m_bFinish = false;
	// Use this for initialization
	void Start () {
        GlobalResource = Alice_GlobalResource.Instance;
	}

    void Update()
    {

    }

    public void init()
    {
        for (int i = 0; i < 15; i++)
        {
            m_TwNumber[i].ResetToBeginning();
        }

        TweenPosition tmp = new TweenPosition();
        for (int i = 0; i < 5; i++)
        {
            m_TwPosNumber[i].ResetToBeginning();
            m_TwPosNumber[i].enabled = true;
            
            m_TwScaleNumber[i].ResetToBeginning();
            m_TwScaleNumber[i].enabled = true;
            
            m_TwScaleNumber2[i].gameObject.SetActive(false);
            m_TwScaleNumber2[i].ResetToBeginning();

           
            
           
            
            m_Wild[i].ResetToBeginning();
            m_Wild[i].enabled = true;
            tmp = m_Wild[i].GetComponent<TweenPosition>();
            tmp.ResetToBeginning();
            tmp.enabled = false;
        }
    }
    public void PlayNumberMove(int iRound,int iNumber)
    {
        SetRabbitPosition();
        m_bFinish = false;
        m_iNumber = iNumber;
        // m_iRound holds the round times 3, and later code divides by 3 to get the round back;
        // e.g. round 2, number 1 uses flying tween 7 and per-round entry 2.
        m_iRound = iRound * 3;
        m_TwNumber[m_iRound + iNumber].from.y = m_TwNumber[m_iRound + iNumber].gameObject.transform.localPosition.y;
        // The flight ends 40 units below the rabbit, which SetRabbitPosition has just placed.
        m_TwNumber[m_iRound + iNumber].to.y = m_Rabbit.transform.localPosition.y - 40;
        m_TwNumber[m_iRound + iNumber].enabled = true;
        // Clearing first keeps a reused tween from firing MoveFinish more than once.
        m_TwNumber[m_iRound + iNumber].onFinished.Clear();
        m_TwNumber[m_iRound + iNumber].onFinished.Add(new EventDelegate(MoveFinish));

    }
    public void WildNumberHide()
    {
        m_TwPosWild = m_Wild[m_iRound / 3].GetComponent<TweenPosition>();
        m_TwPosWild.enabled = true;
        m_TwScaleNumber2[m_iRound / 3].enabled = true;
    }
    private void MoveFinish()
    {
        m_TwNumber[m_iRound + m_iNumber].gameObject.SetActive(false);
        UISprite sprite = m_TwPosNumber[m_iRound / 3].GetComponent<UISprite>();
        // The sprite shows the rabbit's odds from the watch button manager; ShowNumber2 reads the
        // odds again for the second sprite.
        sprite.spriteName = GetNumberSpriteName(GlobalResource.WatchButtonMgr.GetRabbitOdds());
        m_TwPosNumber[m_iRound / 3].gameObject.SetActive(true);
        m_Wild[m_iRound / 3].gameObject.SetActive(true);
        m_TwPosWild = m_Wild[m_iRound / 3].GetComponent<TweenPosition>();
        m_TwPosWild.onFinished.Clear();
        m_TwPosWild.onFinished.Add(new EventDelegate(HideWild));
        m_TwPosNumber[m_iRound / 3].onFinished.Clear();
        m_TwPosNumber[m_iRound / 3].onFinished.Add(new EventDelegate(ShowNumber2));

    }
    private void ShowNumber2()
    {
        UISprite sprite = m_TwScaleNumber2[m_iRound / 3].GetComponent<UISprite>();
        sprite.spriteName = GetNumberSpriteName(GlobalResource.WatchButtonMgr.GetRabbitOdds());
        m_TwPosNumber[m_iRound / 3].gameObject.SetActive(false);
        m_TwScaleNumber2[m_iRound / 3].gameObject.SetActive(true);
    }
    private void HideWild()
    {
        
        m_Wild[m_iRound / 3].gameObject.SetActive(false);
        m_bFinish = true;
    }
    //--
    public void SetRabbitPosition()
    {
        // Indexes 0, 1 and 2 place the rabbit 150 units apart vertically; any other index leaves
        // it where it is.
        switch (Alice_GameData.FeverRabbitIndex)
        {
            case 0:
                m_Rabbit.transform.localPosition = new Vector3(73, -85, 0);
                break;
            case 1:
                m_Rabbit.transform.localPosition = new Vector3(73, 65, 0);
                break;
            case 2:
                m_Rabbit.transform.localPosition = new Vector3(73, 215, 0);
                break;
            default:
                break;
        }
    }
    public void SetWildActive(bool flags)
    {
        m_Wild[0].gameObject.SetActive(flags);
    }
    private string GetNumberSpriteName(int iOdd)
    {
        // Odds 1 to 3 map to a sprite name; any other value returns an empty string.
        switch(iOdd)
        {
            case 1:
                return "G10_FG_x1_014";
            case 2:
                return "G10_FG_x2_014";
            case 3:
                return "G10_FG_x3_014";
        }
        return string.Empty;
    }
}
