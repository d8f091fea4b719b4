using UnityEngine;

public delegate void FinishRollingCB();

/// <summary>
/// A number label that rolls: SetTargetNumber moves the shown number from where it is to the target
/// over the rolling time, then calls FinishRollingCB (also when the target is the number shown).
/// </summary>
[RequireComponent(typeof(UILabel))]
public class IG_NumberAnimation : MonoBehaviour
{
    public double m_dRollingTime = 1.0;

    UILabel m_label;
    double m_dFrom, m_dTarget, m_dNow;
    float m_fElapsed;
    bool m_bRolling;
    FinishRollingCB m_cbFinish;

    public double Number { get { return m_dNow; } }

    UILabel label {
        get {
            if (m_label == null)
                m_label = GetComponent<UILabel>();
            return m_label;
        }
    }

    public void SetRollingTime(double seconds) { m_dRollingTime = seconds; }
    public void SetFinishRollingCB(FinishRollingCB cb) { m_cbFinish = cb; }

    public void SetTargetNumberNow(double number) {
        m_bRolling = false;
        m_dFrom = m_dTarget = number;
        Show(number);
    }

    public void SetTargetNumber(double number) {
        m_dFrom = m_dNow;
        m_dTarget = number;
        m_fElapsed = 0f;
        m_bRolling = true;
    }

    void Update() {
        if (!m_bRolling)
            return;
        m_fElapsed += Time.deltaTime;
        if (m_dRollingTime <= 0 || m_fElapsed >= m_dRollingTime) {
            m_bRolling = false;
            Show(m_dTarget);
            if (m_cbFinish != null)
                m_cbFinish();
            return;
        }
        Show(m_dFrom + (m_dTarget - m_dFrom) * (m_fElapsed / m_dRollingTime));
    }

    void Show(double number) {
        m_dNow = number;
        label.text = ((long)System.Math.Floor(number + 1e-9)).ToString();
    }
}
