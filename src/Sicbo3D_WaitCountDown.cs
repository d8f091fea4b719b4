using UnityEngine;

/// <summary>
/// Counts the betting seconds down on its label, in whole seconds rounded up; the label is hidden
/// when no count runs.
/// </summary>
public class Sicbo3D_WaitCountDown : MonoBehaviour
{
    public UILabel m_txtCountDown;

    private float m_fTime = 0f;

    public void init()
    {
        m_fTime = 0f;
        m_txtCountDown.gameObject.SetActive(false);
    }

    public void StartCountDown(float seconds)
    {
        m_fTime = seconds;
        m_txtCountDown.gameObject.SetActive(true);
        m_txtCountDown.text = Mathf.CeilToInt(m_fTime).ToString();
    }

    void Update()
    {
        if (!m_txtCountDown.gameObject.activeSelf)
            return;
        m_fTime -= Time.deltaTime;
        if (m_fTime <= 0f)
            init();
        else
            m_txtCountDown.text = Mathf.CeilToInt(m_fTime).ToString();
    }
}
