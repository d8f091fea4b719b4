using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An odds cell of the board: the pair of monkeys m_iLightLeft-m_iLightTop paying x m_iOdds, the
/// player's stake on it, its look, and the coin stack of the other players' stakes. After a round
/// m_iPanelState is 1 won and bet, 2 won not bet, 3 bet and lost, 4 lost.
/// </summary>
public class FunkyMonkey_BetPanelShow : MonoBehaviour
{
	public int m_iOdds;
	public int m_iLightLeft;
	public int m_iLightTop;
	public int m_iUserBet;
	public int m_iPanelState;
	public int m_iMultiBet;

	public UILabel m_lUserBet;
	public UILabel m_lOdds;
	public UIButton m_uibBetBG;
	public UISprite m_uisBetBG;
	public GameObject m_goOutFrame;
	public TweenScale m_twsWinScale;

	public string m_sBG_Nor = "Bet_Nor";
	public string m_sBG_Chose = "Bet_Chose";
	public string m_sBG_Win = "Bet_Win";
	public string m_sBG_Dis = "Bet_Dis";

	/// <summary>The coin stack, bottom first: one coin per m_iCoinValue of the other players' stakes.</summary>
	public List<GameObject> m_vecCoin;
	public int m_iCoinValue = 100;
	public Animation m_aniCoinDrop;

	public void BetBtnPress( GameObject go, bool bPressed )
	{
		if( bPressed )
		{
			FunkyMonkey_BetMainGameCtrl.Instance.PlaceBet( this );
		}
	}

	public void SetUserBet( int iUserBet )
	{
		m_iUserBet = iUserBet;
		m_lUserBet.text = m_iUserBet.ToString();
		chkBetShow();
	}

	/// <summary>
	/// The state after the round's result.
	/// </summary>
	public void SetPanelState( bool bWin )
	{
		if( bWin )
			m_iPanelState = ( m_iUserBet > 0 ) ? 1 : 2;
		else
			m_iPanelState = ( m_iUserBet > 0 ) ? 3 : 4;
	}

	public void chkBetShow()
	{
		m_uisBetBG.spriteName = ( m_iUserBet > 0 ) ? m_sBG_Chose : m_sBG_Nor;
	}

	public void BetPanelEnable()
	{
		m_uibBetBG.isEnabled = true;
		chkBetShow();
	}

	public void BetPanelDisable()
	{
		m_uibBetBG.isEnabled = false;
		m_uisBetBG.spriteName = m_sBG_Dis;
	}

	public void BetBtnSpriteInit()
	{
		m_twsWinScale.enabled = false;
		m_goOutFrame.SetActive( false );
		chkBetShow();
	}

	public void BetPanelWinShow()
	{
		m_uisBetBG.spriteName = m_sBG_Win;
	}

	public void BetPanelWinNoChoseShow()
	{
		m_uisBetBG.spriteName = m_sBG_Nor;
	}

	public void BetPanelChoseDisable()
	{
		m_uibBetBG.isEnabled = false;
		m_uisBetBG.spriteName = m_sBG_Chose;
	}

	public void PlayCoinDrop()
	{
		m_aniCoinDrop.Rewind();
		m_aniCoinDrop.Play();
	}

	public void ChkMultiCoin( int iMultiBet )
	{
		int iCoin = ( iMultiBet + m_iCoinValue - 1 ) / m_iCoinValue;
		for( int i = 0; i < m_vecCoin.Count; i++ )
		{
			m_vecCoin[i].SetActive( i < iCoin );
		}
	}

	public void InitMultiCoin()
	{
		m_iMultiBet = 0;
		ChkMultiCoin( 0 );
	}
}
