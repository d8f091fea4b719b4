using UnityEngine;

/// <summary>
/// A bottom panel of the BTP reel (bank, tie or player): its background, chosen when the player
/// bet on it, and the win glow.
/// </summary>
public class FunkyMonkey_BotPanelCtrl : MonoBehaviour
{
	public UITweener m_twaWinEffect;
	public GameObject m_goWinBGEffect;
	public UISprite m_uisBG;
	public string m_sBG_NameChose;
	public string m_sBG_NameNor;
}
