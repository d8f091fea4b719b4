using UnityEngine;

/// <summary>The table's tip: while an area is pressed it names the area.</summary>
public class RLSP_ResultMgr : MonoBehaviour
{
    public UILabel m_txtTips;

    public void onPressedBetBtnShowTipsBg(int btnID)
    {
        m_txtTips.text = "Area " + btnID;
        m_txtTips.gameObject.SetActive(true);
    }

    public void onUnPressedBetBtn()
    {
        m_txtTips.gameObject.SetActive(false);
    }

    public void clear()
    {
        onUnPressedBetBtn();
    }
}
