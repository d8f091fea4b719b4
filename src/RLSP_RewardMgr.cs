/*
 * Puts "WIN n" on one label and shows it only for a positive win; clear() hides the label but
 * keeps its text.
 */
using UnityEngine;

/// <summary>The round's win on the table.</summary>
public class RLSP_RewardMgr : MonoBehaviour
{
    public UILabel m_txtReward;

    public void show(int win)
    {
        m_txtReward.text = "WIN " + win;
        m_txtReward.gameObject.SetActive(win > 0);
    }

    public void clear()
    {
        m_txtReward.gameObject.SetActive(false);
    }
}
