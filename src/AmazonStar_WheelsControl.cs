using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wheels: each is one AmazonStar_SymbolControl cell. A spin runs every cell through the blurred
/// strip until the server's result is handed over; the cells then stop in turn, and once all have
/// stopped dg_WhenAllWheelsStop runs.
/// </summary>
public class AmazonStar_WheelsControl : MonoBehaviour
{
    public AmazonStar_GameManager m_GameManager;
    public AmazonStar_SymbolControl[] m_SymbolControls;
    //轉動時的符號順序
    public List<int> m_listOfFakeWheel;
    //預先得獎時最後一輪多轉的次數
    public int m_RunTimeInPreWin = 8;
    //符號音效的頻道
    public int m_indexOfSymbolSoundShouldPlay = 0;
    [HideInInspector]
    public bool m_bIsGetResult = false;
    [HideInInspector]
    public bool m_bIsPreWin = false;

    public delegate void wcCallback();
    public wcCallback dg_WhenAllWheelsStop;

    private int mCountOfStopWheels = 0;

    void Awake()
    {
        for (int i = 0; i < m_SymbolControls.Length; i++)
        {
            m_SymbolControls[i].dg_WhenWheelStop = AfterWheelStop;
        }
    }

    public void StartSpin()
    {
        m_bIsGetResult = false;
        m_bIsPreWin = false;
        mCountOfStopWheels = 0;
        for (int i = 0; i < m_SymbolControls.Length; i++)
        {
            m_SymbolControls[i].SetFakeWheel(m_listOfFakeWheel);
            m_SymbolControls[i].PlayWithNostop();
        }
    }

    /// <summary>
    /// Suns on every wheel but the last make a pre-win: the last wheel spins on fast before it stops.
    /// </summary>
    public void SetResult(List<int> wheels)
    {
        m_bIsPreWin = true;
        for (int i = 0; i < m_SymbolControls.Length; i++)
        {
            m_SymbolControls[i].m_iIndexOfResultSymbol = wheels[i];
            if (i < m_SymbolControls.Length - 1 && wheels[i] != AmazonStar_Define.SYMBOL_SUN)
            {
                m_bIsPreWin = false;
            }
        }
        m_bIsGetResult = true;
    }

    private void AfterWheelStop()
    {
        ++mCountOfStopWheels;
        if (mCountOfStopWheels == m_SymbolControls.Length && dg_WhenAllWheelsStop != null)
        {
            dg_WhenAllWheelsStop();
        }
    }

    /// <summary>
    /// The cells showing this symbol play its win animation over its circle.
    /// </summary>
    public void ShowSymbolEffect(int symbolID)
    {
        for (int i = 0; i < m_SymbolControls.Length; i++)
        {
            AmazonStar_SymbolInfo si = m_SymbolControls[i].m_symbolOfNow;
            if (si.m_SymbolID == symbolID)
            {
                m_SymbolControls[i].PlaySymbolAnime(true, si.m_AnimeNormal, false, 0, 0, 15, true);
            }
        }
    }

    public void HideCircleEffect(int symbolID)
    {
        for (int i = 0; i < m_SymbolControls.Length; i++)
        {
            if (m_SymbolControls[i].m_symbolOfNow.m_SymbolID == symbolID)
            {
                m_SymbolControls[i].Pause();
                m_SymbolControls[i].m_spriteOfBG.gameObject.SetActive(false);
            }
        }
    }
}
