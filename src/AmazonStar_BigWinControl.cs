using System.Collections;
using UnityEngine;

/// <summary>
/// The big win show: its group with the win shows for m_fShowTime seconds.
/// </summary>
public class AmazonStar_BigWinControl : MonoBehaviour
{
    public GameObject m_goBigWin;
    public UILabel m_lbWin;
    public float m_fShowTime = 3f;
    public bool m_isBigWinShowing = false;

    public IEnumerator ShowBigWin(int win)
    {
        m_isBigWinShowing = true;
        m_lbWin.text = win.ToString();
        m_goBigWin.SetActive(true);
        yield return new WaitForSeconds(m_fShowTime);
        m_goBigWin.SetActive(false);
        m_isBigWinShowing = false;
    }
}
