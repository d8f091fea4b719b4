using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The table's bet areas (index = area ID) with their values, the values of the last confirmed
/// round (rebet) and the undo history; and the track, where pressing a number bets it with its two
/// neighbours on each side of the wheel.
/// </summary>
public class RLSP_BetBtnMgr : MonoBehaviour
{
    public delegate void cbFunc(int[] betBtnIndex);
    public delegate void cbUnFunc();

    // The numbers in their order on the wheel.
    private static readonly int[] DEF_WHEEL = { 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35, 3, 26 };

    public RLSP_BetBtnHnd[] m_aryBetBtn;
    public RLSP_BetBtnHnd[] m_aryTrackBtn;
    public GameObject m_goTrack;

    [HideInInspector] public int[] m_aryBetValue;
    [HideInInspector] public int[] m_aryReBetValue;

    public cbFunc m_cbTrack;
    public cbUnFunc m_cbUnPressed;

    // Each entry holds the areas one action changed, with their values before it.
    private List<KeyValuePair<int, int>[]> m_vecUnDo = new List<KeyValuePair<int, int>[]>();

    void Awake()
    {
        m_aryBetValue = new int[m_aryBetBtn.Length];
        m_aryReBetValue = new int[m_aryBetBtn.Length];
        foreach (RLSP_BetBtnHnd btn in m_aryTrackBtn)
        {
            btn.m_cbBetButton += onTrackNumberPressed;
            btn.m_cbUnPressed += onTrackNumberUnPressed;
        }
    }

    private void onTrackNumberPressed(int number)
    {
        int at = Array.IndexOf(DEF_WHEEL, number);
        int[] betBtnIndex = new int[5];
        for (int i = 0; i < 5; i++)
            betBtnIndex[i] = DEF_WHEEL[(at + i - 2 + DEF_WHEEL.Length) % DEF_WHEEL.Length];
        if (m_cbTrack != null)
            m_cbTrack(betBtnIndex);
    }

    private void onTrackNumberUnPressed()
    {
        if (m_cbUnPressed != null)
            m_cbUnPressed();
    }

    /// <summary>Empties every area and the undo history; the rebet values stay.</summary>
    public void clear()
    {
        for (int i = 0; i < m_aryBetBtn.Length; i++)
            callBetBtnShowChip(i, 0);
        clearUnDoHistory();
    }

    public void setAllBtnEnable(bool bEnable)
    {
        foreach (RLSP_BetBtnHnd btn in m_aryBetBtn)
            btn.m_btn.isEnabled = bEnable;
        foreach (RLSP_BetBtnHnd btn in m_aryTrackBtn)
            btn.m_btn.isEnabled = bEnable;
    }

    public void showTrack()
    {
        m_goTrack.SetActive(true);
        RLSP_UIMgr.Instance.BetBarBtnMgr.m_btnTrack.normalSprite = "topBar_track_yes";
    }

    public void hideTrack()
    {
        m_goTrack.SetActive(false);
        RLSP_UIMgr.Instance.BetBarBtnMgr.m_btnTrack.normalSprite = "topBar_track_no";
    }

    public void callBetBtnShowChip(int btnID, int value)
    {
        m_aryBetValue[btnID] = value;
        m_aryBetBtn[btnID].showChip(value);
    }

    public void clearUnDoHistory()
    {
        m_vecUnDo.Clear();
    }

    public int getUnDoHistoryLengh()
    {
        return m_vecUnDo.Count;
    }

    /// <summary>Keeps the values of these areas before an action changes them.</summary>
    public void setUnDoHistory(int[] betBtnIndex)
    {
        KeyValuePair<int, int>[] entry = new KeyValuePair<int, int>[betBtnIndex.Length];
        for (int i = 0; i < betBtnIndex.Length; i++)
            entry[i] = new KeyValuePair<int, int>(betBtnIndex[i], m_aryBetValue[betBtnIndex[i]]);
        m_vecUnDo.Add(entry);
    }

    /// <summary>Keeps the whole table before an action changes it.</summary>
    public void setUnDoHistoryNow()
    {
        int[] all = new int[m_aryBetValue.Length];
        for (int i = 0; i < all.Length; i++)
            all[i] = i;
        setUnDoHistory(all);
    }

    /// <summary>Takes back the last action; returns the number of areas restored (0: nothing to undo).</summary>
    public int callUnDoHistory()
    {
        if (m_vecUnDo.Count == 0)
            return 0;
        KeyValuePair<int, int>[] entry = m_vecUnDo[m_vecUnDo.Count - 1];
        m_vecUnDo.RemoveAt(m_vecUnDo.Count - 1);
        // Backwards, so an area named twice gets the value it had before the first.
        for (int i = entry.Length - 1; i >= 0; i--)
            callBetBtnShowChip(entry[i].Key, entry[i].Value);
        return entry.Length;
    }
}
