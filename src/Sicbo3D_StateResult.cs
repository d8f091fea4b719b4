using UnityEngine;
using System.Collections;

/// <summary>
/// The result stage, once GAME_RESULTING has come: the winning spots light, the losing stacks slide
/// to the dealer, a win shows its banner and rolls, then the winning stacks slide to the player and
/// the balance rolls to the server's. It hands on to betting if the next round has opened, else to
/// waiting.
/// </summary>
public class Sicbo3D_StateResult : MonoBehaviour
{
    public enum State
    {
        NONE,
        WAIT_RESULT,
        SHOW_RESULT,
        NEXT_STATE_WAIT,
        NEXT_STATE_BETTING,
    }

    [HideInInspector]
    public State m_sStu;
    public Sicbo3D_ResultControl m_resultControl;

    /// <summary>The banner shows this long after ShowBigWin; its number rolls from then.</summary>
    private float DEF_WIN_ROLL_TIME = 1.5f;
    private float DEF_COIN_WIN_MOVE_TIME = 1.0f;
    private float DEF_RESULT_END_TIME = 1.5f;

    void OnEnable()
    {
        m_sStu = State.WAIT_RESULT;
    }

    void OnDisable()
    {
        StopAllCoroutines();
        m_sStu = State.NONE;
    }

    void Update()
    {
        if (m_sStu == State.WAIT_RESULT && Sicbo3D_GameData.m_bRecvResulting)
        {
            m_sStu = State.SHOW_RESULT;
            StartCoroutine(_showResult());
        }
    }

    private IEnumerator _showResult()
    {
        Sicbo3D_GlobalResource GlobalResource = Sicbo3D_GlobalResource.Instance;
        Sicbo3D_SoundMgr SndMgr = GlobalResource._sicbo3D_SoundMgr;
        Sicbo3D_BetBtnMgr BetBtnMgr = GlobalResource.BetPanelMgr.m_betBtnMgr;
        bool bWin = Sicbo3D_GameData.m_uiTotalWin > 0;

        m_resultControl.ShowResult();
        for (int i = 0; i < BetBtnMgr.m_vecBetBtn.Count; i++)
        {
            if (BetBtnMgr.m_vecBetBtn[i].Bet > 0)
                BetBtnMgr.m_vecBetBtn[i].coinLoseMove();
        }
        SndMgr.Play(SndMgr._chipMove);
        if (bWin)
        {
            m_resultControl.ShowBigWin();
            m_resultControl.CloseBigWin();
        }

        yield return new WaitForSeconds(DEF_WIN_ROLL_TIME);
        if (bWin)
            m_resultControl.winNumRolling();

        yield return new WaitForSeconds(DEF_COIN_WIN_MOVE_TIME);
        for (int i = 0; i < BetBtnMgr.m_vecBetBtn.Count; i++)
        {
            if (BetBtnMgr.m_vecBetBtn[i].Bet > 0 && BetBtnMgr.m_vecBetBtn[i].bWin)
                BetBtnMgr.m_vecBetBtn[i].moveWinBetCoinOut();
        }
        if (bWin)
            SndMgr.Play(SndMgr._coinCollect);
        GlobalResource.TopBar.SetMoney(Sicbo3D.Sicbo3DClient.Instance.m_userClient.money);

        yield return new WaitForSeconds(DEF_RESULT_END_TIME);
        m_sStu = Sicbo3D_GameData.m_bRecvBetting ? State.NEXT_STATE_BETTING : State.NEXT_STATE_WAIT;
    }
}
