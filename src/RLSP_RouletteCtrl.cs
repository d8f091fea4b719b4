using UnityEngine;

/// <summary>The wheel: brought in with the number drawn, taken away for the next round.</summary>
public class RLSP_RouletteCtrl : MonoBehaviour
{
    public GameObject m_goWheel;
    public UILabel m_txtNumber;

    public void showIn()
    {
        m_txtNumber.text = RLSP_GameData.Instance.m_iDrawNumber.ToString();
        m_goWheel.SetActive(true);
    }

    public void hide()
    {
        m_goWheel.SetActive(false);
    }
}
