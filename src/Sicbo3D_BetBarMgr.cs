using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The bet bar: the chip one press places, the round's total bet, and the table's limits, which
/// show while nothing is bet.
/// </summary>
public class Sicbo3D_BetBarMgr : MonoBehaviour
{
    public UILabel m_txtTotalBet;
    public GameObject BetLimitRoot;
    public UILabel m_txtMinBet;
    public UILabel m_txtMaxBet;
    public UILabel m_txtCoinUnit;
    /// <summary>
    /// The chip values in cents, from big to small: 10000, 5000, 1000, 500, 100, 50. The spots'
    /// chip sprites are chosen by index in this list.
    /// </summary>
    public List<int> m_vecBetCentUnitBigToSmall;

    private float m_fBetUnit = 1f;
    private int m_iCoinUnit = 0;

    /// <summary>The chip unit in credits (0.5, 1 or 5).</summary>
    public float BetUnit { get { return m_fBetUnit; } set { m_fBetUnit = value; } }

    /// <summary>The cents one press places; set by setCoinUnitSent.</summary>
    public int CoinUnit { get { return m_iCoinUnit; } }

    public float totalBet
    {
        set
        {
            m_txtTotalBet.text = value.ToString();
            m_txtTotalBet.gameObject.SetActive(value > 0);
            BetLimitRoot.SetActive(value <= 0);
        }
    }

    /// <summary>Sets the chip a press places to the chip unit, in cents at the theme's ratio.</summary>
    public void setCoinUnitSent()
    {
        m_iCoinUnit = iG_RatioCtrl.Instance.CreditToCent(m_fBetUnit);
        m_txtCoinUnit.text = m_iCoinUnit.ToString();
    }
}
