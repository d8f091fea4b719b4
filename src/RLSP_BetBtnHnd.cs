using UnityEngine;

/// <summary>
/// One bet area's button (or a number of the track): reports a press with its ID and a release,
/// while its button is enabled, and shows the chips on the area.
/// </summary>
public class RLSP_BetBtnHnd : MonoBehaviour
{
    public delegate void cbFunc(int btnID);
    public delegate void cbUnFunc();

    public int m_iBtnID;            // the area ID (on the track: the number)
    public UIButton m_btn;
    public UILabel m_txtChip;       // the value bet on the area; none on the track

    public cbFunc m_cbBetButton;
    public cbUnFunc m_cbUnPressed;

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (m_btn.isEnabled && m_cbBetButton != null)
                m_cbBetButton(m_iBtnID);
        }
        else if (m_cbUnPressed != null)
        {
            m_cbUnPressed();
        }
    }

    public void showChip(int value)
    {
        m_txtChip.text = value.ToString();
        m_txtChip.gameObject.SetActive(value > 0);
    }

    public void clear()
    {
        showChip(0);
    }
}
