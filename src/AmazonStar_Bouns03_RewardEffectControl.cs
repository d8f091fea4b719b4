/*
 * Plays the reward sequence for the last bonus state and then reports its end. StartEffect stores
 * the win and runs StartRun, which fades in the big sun, plays its animation, fades in the small
 * suns and starts the gold flow animation. That animation's end calls AfterGoldFlow, which moves
 * the gold mountain and runs AfterGoldMountain to show and move the win label and update the
 * total. The sequence finishes by calling boGame_Lv3_EffectEndCB, and ResetAllEffect puts every
 * piece back for the next run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmazonStar_Bouns03_RewardEffectControl : MonoBehaviour 
{
    public AmazonStar_Bouns03_GameControl m_bouns03_GameControl;
    public GameObject m_bigSun;
    public GameObject[] m_smallSun;
    public GameObject m_goldFlow;
    public GameObject m_goldMountain;

    /// <summary>
    /// Set by StartEffect and read only at the end of the sequence, when the label text is written.
    /// </summary>
    public int m_totalWinThisTime;

    public delegate void boGame3CB();
    /// <summary>
    /// Assigned by the stage-3 game control in its Awake, pointing at its EndStage.
    /// </summary>
    public boGame3CB boGame_Lv3_EffectEndCB;
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    public void StartEffect(int winThisTime)
    {
        m_totalWinThisTime = winThisTime;
        StartCoroutine(StartRun());
    }

    IEnumerator StartRun()
    {
        TweenAlpha ta_bigSun = m_bigSun.GetComponent<TweenAlpha>();
        ta_bigSun.from = 0f;
        ta_bigSun.to = 1f;
        ta_bigSun.ResetToBeginning();
        ta_bigSun.enabled = true;
        AudioClip sound = m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns03BigSun;
        m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(sound, false, -1f);
        yield return new WaitForSeconds(ta_bigSun.duration);
        AmazonStar_UISpriteAnimation animeTool_bigSun = m_bigSun.GetComponent<AmazonStar_UISpriteAnimation>();
        animeTool_bigSun.JustPlay();
        // Waits twice the big sun's fade duration while its sprite animation runs; the wait is not
        // tied to the animation's length.
        yield return new WaitForSeconds(ta_bigSun.duration * 2);
        // Indexing [0] needs at least one small sun. All of them fade in together, and the wait
        // afterwards uses the last sun's duration.
        TweenAlpha ta_smallSun = m_smallSun[0].GetComponent<TweenAlpha>();
        for(int i = 0; i < m_smallSun.Length; i++)
        {
            ta_smallSun = m_smallSun[i].GetComponent<TweenAlpha>();
            ta_smallSun.from = 0f;
            ta_smallSun.to = 1f;
            ta_smallSun.ResetToBeginning();
            ta_smallSun.enabled = true;
        }
        yield return new WaitForSeconds(ta_smallSun.duration);
        AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.BounsGame_SymbolAnime[(int)AmazonStar_Define.BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_DIAMOND];
        AmazonStar_UISpriteAnimation animeTool_goldFlow = m_goldFlow.GetComponent<AmazonStar_UISpriteAnimation>();
        // The end callback AfterGoldFlow carries the sequence on outside this coroutine, so
        // StartRun ends here.
        animeTool_goldFlow.ChangePlayInfo(false, 0, null, animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, -1, -1, 0, null, AfterGoldFlow);
        animeTool_goldFlow.JustPlay();
        animeTool_goldFlow.enabled = true;
    }

    void AfterGoldFlow()
    {
        TweenPosition tp = m_goldMountain.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.enabled = true;
        StartCoroutine(AfterGoldMountain(tp.duration));
        AudioClip sound = m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsShowGoldMontain;
        m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(sound, false, -1f);
    }

    IEnumerator AfterGoldMountain(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The label is recentred at (0, 0) and shows the total passed to StartEffect, not a
        // per-pick win.
        m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition = new Vector2(0f, 0f);
        m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = m_totalWinThisTime.ToString();
        TweenAlpha ta_label = m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
        ta_label.from = 0f;
        ta_label.to = 1f;
        ta_label.ResetToBeginning();
        ta_label.enabled = true;
        yield return new WaitForSeconds(ta_label.duration);
        TweenPosition tp_label = m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenPosition>();
        // Moves from the centre to the TweenPosition's own target.
        tp_label.from = m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition;
        tp_label.ResetToBeginning();
        tp_label.enabled = true;
        AudioClip sound = m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberMove;
        m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(sound, false, -1f);
        yield return new WaitForSeconds(tp_label.duration);
        m_bouns03_GameControl.m_bounsManager.ShowTotalWin();
        AudioClip ss = m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberAdd;
        m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(ss, false, -1f);
        // Gives the add sound half a second before the end callback runs.
        yield return new WaitForSeconds(0.5f);
        if (boGame_Lv3_EffectEndCB != null)
        {
            boGame_Lv3_EffectEndCB();
        }
    }

    public void ResetAllEffect()
    {
        // Pauses the animations and rewinds the tweens; the gold flow is rebuilt and set back to
        // sprite 0, so the next run starts from its first frame.
        m_bigSun.GetComponent<AmazonStar_UISpriteAnimation>().Pause();
        m_bigSun.GetComponent<TweenAlpha>().ResetToBeginning();
        for (int i = 0; i < m_smallSun.Length; i++)
        {
            m_smallSun[i].GetComponent<TweenAlpha>().ResetToBeginning();
        }
        m_goldFlow.GetComponent<AmazonStar_UISpriteAnimation>().RebuildSpriteList();
        m_goldFlow.GetComponent<AmazonStar_UISpriteAnimation>().ChangeSprite(0);
        m_goldFlow.GetComponent<AmazonStar_UISpriteAnimation>().Pause();
        m_goldMountain.GetComponent<TweenPosition>().ResetToBeginning();
    }

    void OnDestroy()
    {
        m_bouns03_GameControl = null;
        m_bigSun = null;
        m_smallSun = null;
        m_goldFlow = null;
        m_goldMountain = null;
        boGame_Lv3_EffectEndCB = null;
    }
}
