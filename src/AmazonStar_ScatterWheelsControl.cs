using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The suns that brought the bonus, drawn over their wheels above the transition, so they stay in
/// sight while its halves close and then fade out.
/// </summary>
public class AmazonStar_ScatterWheelsControl : MonoBehaviour
{
    //每個轉輪一個太陽 (TweenAlpha 1 -> 0)
    public TweenAlpha[] m_ScatterWheels;

    public void ShowScatterWheels(List<int> wheels)
    {
        for (int i = 0; i < m_ScatterWheels.Length; i++)
        {
            m_ScatterWheels[i].gameObject.SetActive(wheels[i] == AmazonStar_Define.SYMBOL_SUN);
            m_ScatterWheels[i].ResetToBeginning();
        }
    }

    public IEnumerator ScatterWheelsOutASAP(float time)
    {
        for (int i = 0; i < m_ScatterWheels.Length; i++)
        {
            m_ScatterWheels[i].duration = time;
            m_ScatterWheels[i].ResetToBeginning();
            m_ScatterWheels[i].enabled = true;
        }
        yield return new WaitForSeconds(time);
        for (int i = 0; i < m_ScatterWheels.Length; i++)
        {
            m_ScatterWheels[i].gameObject.SetActive(false);
        }
    }
}
