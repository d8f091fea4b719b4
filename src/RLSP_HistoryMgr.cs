using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The history panel: the hot and cold numbers and the last numbers drawn. When shown, its list
/// scrolls through once and bounces (RLSP_StateBetting's Update drives the scroll with the fields
/// below).
/// </summary>
public class RLSP_HistoryMgr : MonoBehaviour
{
    public GameObject m_goHistory;
    public UIScrollView m_scrollView;
    public UIScrollBar m_scrollBar;
    public UILabel[] m_txtHotBall;
    public UILabel[] m_txtColdBall;
    public UILabel[] m_txtHistory;
    public float m_fHistoryScrollTime = 2f;     // seconds of the scroll through the list

    [HideInInspector] public bool m_bShowHistory;       // the scroll runs
    [HideInInspector] public bool m_bHisRollShake;      // the bounce at its end runs
    [HideInInspector] public int m_iShakeStep;
    [HideInInspector] public float m_fHisScrolTimeN;
    [HideInInspector] public Vector3 m_v3scrollView;    // the scroll view's place at rest
    [HideInInspector] public List<int> m_listHistory = new List<int>();

    void Awake()
    {
        m_v3scrollView = m_scrollView.transform.localPosition;
    }

    public void updateData_Hot_Ball(List<int> vecBall)
    {
        _setBall(m_txtHotBall, vecBall);
    }

    public void updateData_Cold_Ball(List<int> vecBall)
    {
        _setBall(m_txtColdBall, vecBall);
    }

    public void updateHistory()
    {
        m_listHistory = new List<int>(RLSP_GameData.Instance.m_RecordInfo.m_vecGameHistory);
        _setBall(m_txtHistory, m_listHistory);
    }

    public void show()
    {
        m_goHistory.SetActive(true);
        m_fHisScrolTimeN = 0f;
        m_iShakeStep = 0;
        m_bHisRollShake = false;
        m_bShowHistory = true;
        RLSP_UIMgr.Instance.BetBarBtnMgr.m_btnHistory.normalSprite = "topBar_history_yes";
    }

    public void hide()
    {
        m_goHistory.SetActive(false);
        m_bShowHistory = false;
        m_scrollView.transform.localPosition = m_v3scrollView;
        RLSP_UIMgr.Instance.BetBarBtnMgr.m_btnHistory.normalSprite = "topBar_history_no";
    }

    private void _setBall(UILabel[] aryLabel, List<int> vecBall)
    {
        for (int i = 0; i < aryLabel.Length; i++)
            aryLabel[i].text = i < vecBall.Count ? vecBall[i].ToString() : string.Empty;
    }
}
