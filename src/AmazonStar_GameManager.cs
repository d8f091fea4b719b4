using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AmazonStar's start and game state. It joins through AmazonStar_Client, spins the wheels for the
/// slot bar's bet, shows the win (the symbols' win animations, the wizard's effect, a big win), and
/// when the server sends the game into the bonus plays the sun's effect and the transition into the
/// Sun Temple; the bonus's end fades back to the main game.
/// </summary>
public class AmazonStar_GameManager : MonoBehaviour
{
    public const int GAME_ID = 3715;

    public AmazonStar_GlobalResource GlobalResource;
    public AmazonStar_WheelsControl m_WheelsControl;
    public AmazonStar_SunSymbolAnimeControl m_SunSymbolAnimeControl;
    public AmazonStar_TransformEffectControl m_TransformEffectControl;
    public AmazonStar_BounsManager m_BounsManager;
    public AmazonStar_BigWinControl m_BigWinControl;
    public AmazonStar_ScatterWheelsControl scatterWheelsControl;
    public GameObject m_goMainGame;
    //Bouns的畫面 (TweenAlpha 1 -> 0 淡出)
    public GameObject m_goBounsGame;
    public float m_fSunEffectTime = 3f;
    public float m_fRoundEndTime = 1.5f;
    //贏分達總押注的倍數時播放BigWin
    public float m_fBigWinRate = 10f;

    private AmazonStar_Define.AS_GameState mGameStateNow = AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN;
    private int mTotalBetThisTime = 0;
    private int mWinThisTime = 0;

    public AmazonStar_Define.AS_GameState GetGameStateNow { get { return mGameStateNow; } }
    public int GetTotalBetThisTime { get { return mTotalBetThisTime; } }
    /// <summary>
    /// The symbols' sounds play in the main game only, not once the bonus is on its way.
    /// </summary>
    public bool IsCanPlaySymbolSound { get { return mGameStateNow != AmazonStar_Define.AS_GameState.AS_GAME_STATE_BOUNS; } }

    void Start()
    {
        AmazonStar_Join_Send.Instance.init();
        AmazonStar_Join_Recv.Instance.dgJoin = AfterJoin;
        AmazonStar_Join_Recv.Instance.dgSpin = AfterSpin;
        AmazonStar_Join_Recv.Instance.dgSunTemple = m_BounsManager.After_Recv_SunTemple;
        AmazonStar_Join_Recv.Instance.dgSunTempleSettle = m_BounsManager.After_Recv_SunTempleSettle;
        m_WheelsControl.dg_WhenAllWheelsStop = AfterWheelsStop;
        GlobalResource.SlotBar.SetSpinBtnClickedCB(OnSpin);
        GlobalResource.TopBar.SetHomeBtnClickedCB(AmazonStar_Client.Instance.Leave);
        GlobalResource.SlotBar.SetSpinBtnDisable(true);
        m_BounsManager.ResetBouns();
        m_goBounsGame.SetActive(false);
        ClientNetwork.Instance.RegistGameClient(AmazonStar_Client.Instance, GAME_ID, "IG_AmazonStar");
    }

    void AfterJoin()
    {
        GlobalResource.SlotBar.SetBetLevel(AmazonStar_GameData.m_vecBetLevel.ToArray());
        UpdateReghtNow();
        GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_MAIN, 0);
        GlobalResource.SlotBar.SetSpinBtnDisable(false);
    }

    void OnSpin(int totalBet)
    {
        mTotalBetThisTime = totalBet;
        GlobalResource.SlotBar.SetSpinBtnDisable(true);
        GlobalResource.SlotBar.SetWinMoneyNow(0);
        GlobalResource.TopBar.AddMoneyNow(-totalBet);
        m_SunSymbolAnimeControl.StopEffect();
        m_WheelsControl.StartSpin();
        AmazonStar_Join_Send.Instance.Send_Spin(totalBet);
    }

    void AfterSpin()
    {
        SetGameState(AmazonStar_GameData.m_Spin.m_iNextGameState);
        m_WheelsControl.SetResult(AmazonStar_GameData.m_Spin.m_vecWheels);
    }

    /// <summary>
    /// The line pays the first symbol that is not the wizard (wild); the wizards of a win animate
    /// too and bring the wizard's effect.
    /// </summary>
    void AfterWheelsStop()
    {
        List<int> wheels = AmazonStar_GameData.m_Spin.m_vecWheels;
        mWinThisTime = AmazonStar_GameData.m_Spin.m_iWin;
        if (mWinThisTime > 0)
        {
            int index = wheels.FindIndex(id => id != AmazonStar_Define.SYMBOL_WIZARD);
            if (index >= 0)
            {
                m_WheelsControl.ShowSymbolEffect(wheels[index]);
            }
            if (wheels.Contains(AmazonStar_Define.SYMBOL_WIZARD))
            {
                m_WheelsControl.ShowSymbolEffect(AmazonStar_Define.SYMBOL_WIZARD);
                m_SunSymbolAnimeControl.StartEffect(false);
            }
            GlobalResource.SlotBar.SetWinMoney(mWinThisTime);
        }

        if (mGameStateNow == AmazonStar_Define.AS_GameState.AS_GAME_STATE_BOUNS)
        {
            StartCoroutine(GoToBouns());
        }
        else
        {
            StartCoroutine(DelayAndEnd(mWinThisTime > 0 && mWinThisTime >= m_fBigWinRate * mTotalBetThisTime));
        }
    }

    IEnumerator GoToBouns()
    {
        m_SunSymbolAnimeControl.StartEffect(true);
        scatterWheelsControl.ShowScatterWheels(AmazonStar_GameData.m_Spin.m_vecWheels);
        yield return new WaitForSeconds(m_fSunEffectTime);
        m_TransformEffectControl.transformEndCB = AfterTransformToBouns;
        StartCoroutine(m_TransformEffectControl.ShowEffect(AmazonStar_TransformEffectControl.TransformTo.TRANSFORM_TO_BOUNS));
    }

    /// <summary>
    /// The first stage loads while the halves cover the screen; its sounds and music start now.
    /// </summary>
    void AfterTransformToBouns()
    {
        m_SunSymbolAnimeControl.StopEffect();
        m_goMainGame.SetActive(false);
        m_goBounsGame.SetActive(true);
        m_goBounsGame.GetComponent<TweenAlpha>().ResetToBeginning();
        m_BounsManager.LoadBounsLevel(0, true);
        m_BounsManager.CanPlaySound();
        m_BounsManager.PlayBGM();
    }

    /// <summary>
    /// Ends the round: a big win shows first, then the balance is brought up to date and the slot
    /// bar may spin again.
    /// </summary>
    public IEnumerator DelayAndEnd(bool isBigWin)
    {
        if (isBigWin)
        {
            yield return m_BigWinControl.ShowBigWin(mWinThisTime);
        }
        yield return new WaitForSeconds(m_fRoundEndTime);
        UpdateReghtNow();
        GlobalResource.SlotBar.SetSpinBtnDisable(false);
        GlobalResource.SlotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
    }

    /// <summary>
    /// The bonus fades out, is reset for the next one, and the main game and its music come back
    /// with the bonus's total as the round's win.
    /// </summary>
    public IEnumerator DelayAndFadeOutToMainGame(float delay, float winRate)
    {
        yield return new WaitForSeconds(delay);
        TweenAlpha ta = m_goBounsGame.GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        ta.enabled = true;
        yield return new WaitForSeconds(ta.duration);
        m_BounsManager.ResetBouns();
        m_goBounsGame.SetActive(false);
        m_goMainGame.SetActive(true);
        GlobalResource.SoundManager.PlayBGM(AmazonStar_SoundMgr.GameType.GAME_TYPE_MAIN, 0);
        mWinThisTime = AmazonStar_GameData.m_SunTemple.m_iTotalWin;
        yield return DelayAndEnd(winRate >= m_fBigWinRate);
    }

    public void SetGameState(int state)
    {
        mGameStateNow = (AmazonStar_Define.AS_GameState)state;
    }

    /// <summary>
    /// Shows the balance the server last sent.
    /// </summary>
    public void UpdateReghtNow()
    {
        int money = AmazonStar_Client.Instance.m_userClient.money;
        bool canSpinNext;
        GlobalResource.TopBar.SetMoneyNow(money);
        GlobalResource.SlotBar.SetMoney(money, out canSpinNext, false);
    }
}
