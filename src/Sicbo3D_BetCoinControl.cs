using UnityEngine;

/// <summary>One chip of a spot's stack (the chip template's script).</summary>
public class Sicbo3D_BetCoinControl : MonoBehaviour
{
    public UISprite m_sprBetCoin;
    public UILabel m_txtBetCoin;
}
