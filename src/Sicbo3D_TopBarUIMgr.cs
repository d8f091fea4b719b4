using UnityEngine;

/// <summary>
/// The table's part of the top bar: the last roll, shown as a history row (dice, total, big, small
/// or triple mark).
/// </summary>
public class Sicbo3D_TopBarUIMgr : MonoBehaviour
{
    public Sicbo3D_HistoryInfo m_lastDice;

    public void init()
    {
        m_lastDice.gameObject.SetActive(false);
    }

    public void _setDiceResult(int lastDice)
    {
        m_lastDice.gameObject.SetActive(true);
        m_lastDice.ChangeInfo(lastDice);
    }
}
