/*
 * Controls one bet area of a three-dice table. It passes button presses to a callback, turns its
 * button on or off, draws a stack of chip objects for the current Bet, and switches frame sprites
 * and tweens for the betting and result phases. Awake stores the chip root's position and
 * registers the press listener. Start stores the shared Sicbo3D_GlobalResource. The chip-unit
 * methods and the tween methods read that reference, so they need Start to have run first. init
 * undoes what the result methods change: it removes the reward blink, hides every chip and moves
 * the chip root back.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sicbo3D_BetBtnHnd : MonoBehaviour
{
	/// <summary>
	/// setStatus turns m_Btn on only for CAN_CLICK, and all three LOCK values turn it off.
	/// CAN_CLICK is the zero value, so it is also the starting value of m_sStu.
	/// </summary>
	public enum Status
	{
		CAN_CLICK = 0,
		LOCK_BRIGHT = 1,
		LOCK_DARK = 2,
		LOCK_RESULT = 3,
	}

	/// <summary>
	/// Picks the branch in coinLoseMove and the frame sprite in both frame methods. An ID that has
	/// no case there never gets the lose move and keeps its previous frame sprite.
	/// </summary>
	public Sicbo3DProtocol.EM_BET_ID	m_BetID;				// 此玩法的BetID
	public UISprite						m_Frame;				// 玩法框(點選後出現)
	/// <summary>
	/// Turned on only in the CAN_CLICK status. Its GameObject holds the press listener.
	/// </summary>
	public UIButton						m_Btn;
	/// <summary>
	/// Its depth is the base for the chip depths in ChangeAndShowCoin. init and
	/// SetBetBtnFrameRewardMod hide it, and nothing in this class shows it again.
	/// </summary>
	public UISprite						m_NoWinBG;				// BG
	/// <summary>
	/// ChangeAndShowCoin clones it whenever the pool has fewer chips than needed. It must carry a
	/// Sicbo3D_BetCoinControl, because the clone's component is used right after cloning.
	/// </summary>
	public GameObject					m_BetCoinObj;			// 玩家下注籌碼(Copy用的原件)
	/// <summary>
	/// All cloned chips are parented here. The lose and win tweens move this object, so the whole
	/// stack moves as one, and init puts it back at the position stored in Awake.
	/// </summary>
	public GameObject					m_BetCoinRoot;			// 玩家下注籌碼(已擺放的籌碼的Root)

	/// <summary>
	/// The handler passes itself, so the listener can read m_BetID, Bet and the other fields from
	/// the argument.
	/// </summary>
	public delegate void cbFunc(Sicbo3D_BetBtnHnd btnHnd);		// 按下玩法按鈕時call back
	public cbFunc						m_cbOnBtnPressed;

	/// <summary>
	/// Set to true only by SetBetBtnFrameRewardMod and cleared by Awake and init. Nothing in this
	/// class reads it.
	/// </summary>
	public bool bWin { get { return m_bWin; } set { m_bWin = value; } }
	private bool m_bWin = false;

	/// <summary>
	/// init resets it to 0. Nothing in this class reads it.
	/// </summary>
	public int Odds { get { return m_iOdds; } set { m_iOdds = value; } }
	private int m_iOdds = 0;

	/// <summary>
	/// Stored as a float. ChangeAndShowCoin truncates it to int before splitting it into chips, so
	/// 1650.9 is drawn as 1650.
	/// </summary>
	public float Bet { get { return m_iBet; } set { m_iBet = value; } }
	private float m_iBet = 0;

	/// <summary>
	/// Zeroed once in Awake. init does not touch it, so its value carries over from round to round.
	/// </summary>
	public float ReBet { get { return m_iReBet; } set { m_iReBet = value; } }
	private float m_iReBet = 0;
	
	/// <summary>
	/// Because this starts as CAN_CLICK, a first setStatus(CAN_CLICK) returns early and leaves
	/// m_Btn.isEnabled unchanged.
	/// </summary>
	private Status m_sStu;

	/// <summary>
	/// This pool only grows. ChangeAndShowCoin adds clones when it is short and hides extra chips
	/// instead of destroying them, and entry i always sits 20 units above entry i-1 under the root.
	/// </summary>
	private List<Sicbo3D_BetCoinControl> m_listBetCoinControl;	// 此玩法的籌碼物件

	private Sicbo3D_GlobalResource		GlobalResource;

	/// <summary>
	/// The chip root's local position before any tween moves it. init uses it to undo the lose and
	/// win moves.
	/// </summary>
	private Vector3						BetCoinRootPosi;

	/// <summary>
	/// Tween length in seconds, used by both the lose move and the win move.
	/// </summary>
	private float						DEF_COIN_LOSE_MOVE_TIME = 1.0f;

	private void Awake()
	{
		// Captured here, before any result tween can run, so the stored value is the root's layout
		// position from the scene.
		BetCoinRootPosi = m_BetCoinRoot.transform.localPosition;
		if( m_Frame == null )
		{
			Debug.LogError("UISprite m_Frame");
		}
		else
		{
			m_Frame.gameObject.SetActive(false);
		}
		// If none is assigned in the inspector, the code uses the UIButton on this same
		// GameObject.
		if( m_Btn == null )
		{
			m_Btn = this.gameObject.GetComponent<UIButton>();
		}
		// This assigns with = rather than +=, so it replaces any onPress handler already set on
		// that object.
		UIEventListener.Get(m_Btn.gameObject).onPress = onBtnPress;		// 玩法按鈕監聽

		// The list is created here and not in Start, so init and ClearCoin can run before Start
		// without finding it null.
		m_listBetCoinControl = new List<Sicbo3D_BetCoinControl>();
		ReBet = 0;
		bWin = false;
	}
	
	void Start ()
	{
		// The chip-unit list and both tween targets are read through this reference.
		// ChangeAndShowCoin, changeBetUnitBtnSpriteAndText, coinLoseMove and moveWinBetCoinOut
		// cannot work until it is set.
		GlobalResource = Sicbo3D_GlobalResource.Instance;
		// Disabling the component only stops the empty Update. The press listener and all public
		// methods keep working.
		enabled = false;
	}
	
	private void Update ()
	{

	}

	/// <summary>初始化, 清空所有玩法上的籌碼, TWEEN等等</summary>
	public void init()
	{
		// Turns the button off. If the status is already LOCK_BRIGHT, setStatus returns early.
		setStatus(Status.LOCK_BRIGHT);
		Odds = 0;
		Bet = 0;
		bWin = false;
		// Removes the ping-pong TweenAlpha added by SetBetBtnFrameRewardMod. Without this, the
		// blink would start again the next time the frame is shown.
		Destroy(m_Frame.gameObject.GetComponent<TweenAlpha>());
		m_Frame.gameObject.SetActive(false);
		// The removed tween may have left the alpha anywhere between 0 and 1, so it is set back to
		// full.
		m_Frame.alpha = 1;
		m_NoWinBG.gameObject.SetActive(false);
		// Hides every pooled chip first. The next line then moves the chip root back from the lose
		// or win target to its stored position.
		ClearCoin();
		m_BetCoinRoot.transform.localPosition = BetCoinRootPosi;
	}

	/// <summary>更新用</summary>
	public void clear()
	{
		// Calls init; both names return the area to its state before betting.
		init();
	}

	/// <summary>玩法按鈕按壓監聽</summary>
	public void onBtnPress(GameObject button, bool isPressed)
	{
		Debug.LogWarning("onBtnPress --- " + button.name + ", isPressed = " + isPressed + ", m_BetID = " + m_BetID);
		// Only the press-down acts. A release (isPressed false) is logged and ignored, and nothing
		// happens if no callback is registered.
		if( isPressed && m_cbOnBtnPressed != null )
		{
			m_cbOnBtnPressed(this);								// call back
		}
	}

	/// <summary>設定玩法按鈕狀態</summary>
	/// <param name="stu">指定狀態</param>
	public void setStatus(Status stu)
	{
		// Repeated calls with the same status do nothing, so isEnabled is written only when the
		// status changes.
		if( m_sStu == stu )
		{
			return;
		}

		bool bOn = false;
		bool bBright = false;
		switch( stu )
		{
		case Status.CAN_CLICK:
			bOn = true;
			bBright = true;
			break;
		case Status.LOCK_BRIGHT:
			bOn = false;
			bBright = true;
			break;
		case Status.LOCK_DARK:
			bOn = false;
			bBright = false;
			break;
		case Status.LOCK_RESULT:
			bOn = false;
			bBright = false;
			break;
		}
		// Only CAN_CLICK leaves bOn true, so every LOCK status turns the button off.
		m_Btn.isEnabled = (bOn?true:false);
		m_sStu = stu;
	}

	/// <summary>籌碼歸零洗牌, 依下注額重新顯示籌碼</summary>
	public void ChangeAndShowCoin()
	{
		// First pass: counts the chips Bet needs by dividing greedily by the units, largest first.
		// With units 10000, 5000, 1000, 500, 100, 50 and a Bet of 1650, this counts 0 + 0 + 1
		// (1000) + 1 (500) + 1 (100) + 1 (50) = 4 chips.
		int tempBet = (int)Bet;
		for( int i = 0 ; i < m_listBetCoinControl.Count ; ++i )
		{
			m_listBetCoinControl[i].gameObject.SetActive(false);			// 全關
		}
		int currentBetCoinCount = 0;		// 需要放幾個籌碼
		for( int i = 0 ; i < GlobalResource.BetPanelMgr.m_betBarMgr.m_vecBetCentUnitBigToSmall.Count ; ++i )
		{
			int tempCoinUnit = GlobalResource.BetPanelMgr.m_betBarMgr.m_vecBetCentUnitBigToSmall[i];
			currentBetCoinCount += (tempBet / tempCoinUnit);
			tempBet %= tempCoinUnit;
			// Stops as soon as nothing is left. A remainder smaller than the smallest unit (for
			// example 30 when the smallest unit is 50) is dropped and gets no chip.
			if( tempBet == 0 )
			{
				break;
			}
		}
		// 數量不足時補物件
		while(m_listBetCoinControl.Count < currentBetCoinCount)
		{
			// Each clone goes under the chip root. Its height uses the pool count before Add, so
			// the first clone sits at 0, the second at 20, and so on.
			GameObject tempObj = Instantiate(m_BetCoinObj) as GameObject;
			tempObj.transform.parent = m_BetCoinRoot.transform;
			tempObj.transform.localPosition = new Vector3(0.0f, 20.0f * m_listBetCoinControl.Count, 0.0f);
			tempObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			Sicbo3D_BetCoinControl tempCoinContorl = tempObj.GetComponent<Sicbo3D_BetCoinControl>();
			m_listBetCoinControl.Add(tempCoinContorl);
			// Depth rises with the pool size, so higher chips draw over lower ones, and each label
			// sits one step above its own chip. All of them draw above m_NoWinBG.
			tempCoinContorl.m_sprBetCoin.depth = m_listBetCoinControl.Count + m_NoWinBG.depth;	// 籌碼堆疊邏輯處理
			tempCoinContorl.m_txtBetCoin.depth = m_listBetCoinControl.Count + m_NoWinBG.depth + 1;
			tempCoinContorl.m_txtBetCoin.gameObject.SetActive(false);	// 文字是否出現邏輯
		}

		// 籌碼數量顯示處理
		for(int i = 0 ; i < currentBetCoinCount && i < m_listBetCoinControl.Count ; ++i)
		{
			m_listBetCoinControl[i].gameObject.SetActive(true);
			if( i == (currentBetCoinCount - 1) )
			{
				m_listBetCoinControl[i].m_txtBetCoin.gameObject.SetActive(false);
			}
			else
			{
				m_listBetCoinControl[i].m_txtBetCoin.gameObject.SetActive(false);
			}
		}

		// 顯示籌碼(由大到小)
		tempBet = (int)Bet;
		int currenetCoinIndex = 0;
		for( int coinIndex = 0 ; coinIndex < GlobalResource.BetPanelMgr.m_betBarMgr.m_vecBetCentUnitBigToSmall.Count ; ++coinIndex )
		{
			int tempCoinUnit = GlobalResource.BetPanelMgr.m_betBarMgr.m_vecBetCentUnitBigToSmall[coinIndex];
			currentBetCoinCount = tempBet / tempCoinUnit;
			tempBet %= tempCoinUnit;
			while(currentBetCoinCount > 0)
			{
				// Stops writing past the end of the pool. Both passes use the same Bet and the
				// same units, so the pool already holds enough chips.
				if( currenetCoinIndex < m_listBetCoinControl.Count )
				{
					changeBetUnitBtnSpriteAndText(coinIndex, m_listBetCoinControl[currenetCoinIndex]);
				}
				++currenetCoinIndex;
				--currentBetCoinCount;
			}
			if( tempBet == 0 )
			{
				break;
			}
		}
	}

	/// <summary>籌碼全關</summary>
	public void ClearCoin()
	{
		for( int i = 0 ; i < m_listBetCoinControl.Count ; ++i )
		{	
			m_listBetCoinControl[i].gameObject.SetActive(false);
		}
	}

	/// <summary>SPR,TEXT 圖片文字的抓取</summary>
	/// <param name="betUnitArrayIndex">0: 10k , 1: 5k , 2: 1k , 3: 500 , 4: 100 , 5: 50</param>
	public void changeBetUnitBtnSpriteAndText(int betUnitArrayIndex, Sicbo3D_BetCoinControl tempCoin)
	{
		// An index outside the units list changes nothing. The sprite is picked by the index's
		// position, not by the unit's value, so the list order must match the sprite order below.
		// An index inside the list but above 5 keeps the old sprite and only updates the text.
		if( betUnitArrayIndex >= 0 && betUnitArrayIndex < GlobalResource.BetPanelMgr.m_betBarMgr.m_vecBetCentUnitBigToSmall.Count )
		{
			if( betUnitArrayIndex == 5 )
			{
				tempCoin.m_sprBetCoin.spriteName = "Unit50_a";
			}
			else if( betUnitArrayIndex == 4 )
			{
				tempCoin.m_sprBetCoin.spriteName = "Unit100_a";
			}
			else if( betUnitArrayIndex == 3 )
			{
				tempCoin.m_sprBetCoin.spriteName = "Unit500_a";
			}
			else if( betUnitArrayIndex == 2 )
			{
				tempCoin.m_sprBetCoin.spriteName = "Unit1k_a";
			}
			else if( betUnitArrayIndex == 1 )
			{
				tempCoin.m_sprBetCoin.spriteName = "Unit5k_a";
			}
			else if( betUnitArrayIndex == 0 )
			{
				tempCoin.m_sprBetCoin.spriteName = "Unit10k_a";
			}
			// Values above 9999 are shown in thousands using integer division. 10000 becomes "10K"
			// and 15500 would show as "15K", while 5000 stays "5000".
			if( GlobalResource.BetPanelMgr.m_betBarMgr.m_vecBetCentUnitBigToSmall[betUnitArrayIndex] > 9999 )
			{
				tempCoin.m_txtBetCoin.text = (GlobalResource.BetPanelMgr.m_betBarMgr.m_vecBetCentUnitBigToSmall[betUnitArrayIndex] / 1000) + "K";
			}
			else
			{
				tempCoin.m_txtBetCoin.text = GlobalResource.BetPanelMgr.m_betBarMgr.m_vecBetCentUnitBigToSmall[betUnitArrayIndex].ToString();
			}
		}
	}

	/// <summary>
	/// Checks the three dice against this area's bet condition. The flag stays true when the
	/// condition holds and becomes false when it does not, and only false starts the tween to the
	/// lose target.
	/// </summary>
	public void coinLoseMove()
	{
		// m_uiDice holds the three dice as decimal digits. For 346: dice_a = 3, dice_b = (346 -
		// 300) / 10 = 4, dice_c = 46 % 10 = 6.
		int dice = (int)Sicbo3D_GameData.m_uiDice;
		int dice_a = dice / 100;
		int dice_b = (dice - (dice_a * 100)) / 10;
		int dice_c = (dice - (dice_a * 100)) % 10;
		bool bCoinLoseMove = true;

		switch(m_BetID)
		{
		// Big needs a total from 11 to 17 that is not a triple. 346 (total 13) keeps its chips,
		// while 555 (total 15, a triple) sends them to the lose target.
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_BIG:
			if( ( dice_a + dice_b + dice_c ) >= 11 &&
		        ( dice_a + dice_b + dice_c ) <= 17 )
			{
				if( dice_a == dice_b && dice_b == dice_c )
				{
					bCoinLoseMove = false;
				}
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		// Small needs a total from 4 to 10 that is not a triple. Totals of 3 and 18 fail both Big
		// and Small, so both areas move.
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SMALL:
			if( ( dice_a + dice_b + dice_c ) >= 4 &&
			   	( dice_a + dice_b + dice_c ) <= 10 )
			{
				if( dice_a == dice_b && dice_b == dice_c )
				{
					bCoinLoseMove = false;
				}
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		// Single N needs at least one die showing N. With 346, only SINGLE_3, SINGLE_4 and
		// SINGLE_6 keep their chips.
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_1:
			if( dice_a == 1 || dice_b == 1 || dice_c == 1 )
			{

			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_2:
			if( dice_a == 2 || dice_b == 2 || dice_c == 2 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_3:
			if( dice_a == 3 || dice_b == 3 || dice_c == 3 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_4:
			if( dice_a == 4 || dice_b == 4 || dice_c == 4 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_5:
			if( dice_a == 5 || dice_b == 5 || dice_c == 5 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_6:
			if( dice_a == 6 || dice_b == 6 || dice_c == 6 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		// A match needs both faces to appear on some die. 346 keeps chips only on MATCH_3_4,
		// MATCH_3_6 and MATCH_4_6.
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_2:
			if( ( dice_a == 1 || dice_b == 1 || dice_c == 1 ) &&
			   	( dice_a == 2 || dice_b == 2 || dice_c == 2 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_3:
			if( ( dice_a == 1 || dice_b == 1 || dice_c == 1 ) &&
			   	( dice_a == 3 || dice_b == 3 || dice_c == 3 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_4:
			if( ( dice_a == 1 || dice_b == 1 || dice_c == 1 ) &&
			   	( dice_a == 4 || dice_b == 4 || dice_c == 4 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_5:
			if( ( dice_a == 1 || dice_b == 1 || dice_c == 1 ) &&
			   	( dice_a == 5 || dice_b == 5 || dice_c == 5 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_6:
			if( ( dice_a == 1 || dice_b == 1 || dice_c == 1 ) &&
			   	( dice_a == 6 || dice_b == 6 || dice_c == 6 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_3:
			if( ( dice_a == 2 || dice_b == 2 || dice_c == 2 ) &&
			   	( dice_a == 3 || dice_b == 3 || dice_c == 3 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_4:
			if( ( dice_a == 2 || dice_b == 2 || dice_c == 2 ) &&
			   	( dice_a == 4 || dice_b == 4 || dice_c == 4 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_5:
			if( ( dice_a == 2 || dice_b == 2 || dice_c == 2 ) &&
			   	( dice_a == 5 || dice_b == 5 || dice_c == 5 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_6:
			if( ( dice_a == 2 || dice_b == 2 || dice_c == 2 ) &&
			   	( dice_a == 6 || dice_b == 6 || dice_c == 6 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_3_4:
			if( ( dice_a == 3 || dice_b == 3 || dice_c == 3 ) &&
			   	( dice_a == 4 || dice_b == 4 || dice_c == 4 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_3_5:
			if( ( dice_a == 3 || dice_b == 3 || dice_c == 3 ) &&
			   	( dice_a == 5 || dice_b == 5 || dice_c == 5 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_3_6:
			if( ( dice_a == 3 || dice_b == 3 || dice_c == 3 ) &&
			   	( dice_a == 6 || dice_b == 6 || dice_c == 6 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_4_5:
			if( ( dice_a == 4 || dice_b == 4 || dice_c == 4 ) &&
			   	( dice_a == 5 || dice_b == 5 || dice_c == 5 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_4_6:
			if( ( dice_a == 4 || dice_b == 4 || dice_c == 4 ) &&
			   	( dice_a == 6 || dice_b == 6 || dice_c == 6 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_5_6:
			if( ( dice_a == 5 || dice_b == 5 || dice_c == 5 ) &&
			   	( dice_a == 6 || dice_b == 6 || dice_c == 6 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		// Sum N needs the exact total. 346 keeps chips only on SUM_13.
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_4:
			if( ( dice_a + dice_b + dice_c ) == 4 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_5:
			if( ( dice_a + dice_b + dice_c ) == 5 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_6:
			if( ( dice_a + dice_b + dice_c ) == 6 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_7:
			if( ( dice_a + dice_b + dice_c ) == 7 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_8:
			if( ( dice_a + dice_b + dice_c ) == 8 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_9:
			if( ( dice_a + dice_b + dice_c ) == 9 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_10:
			if( ( dice_a + dice_b + dice_c ) == 10 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_11:
			if( ( dice_a + dice_b + dice_c ) == 11 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_12:
			if( ( dice_a + dice_b + dice_c ) == 12 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_13:
			if( ( dice_a + dice_b + dice_c ) == 13 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_14:
			if( ( dice_a + dice_b + dice_c ) == 14 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_15:
			if( ( dice_a + dice_b + dice_c ) == 15 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_16:
			if( ( dice_a + dice_b + dice_c ) == 16 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_17:
			if( ( dice_a + dice_b + dice_c ) == 17 )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		// Double N needs at least two dice showing N, so a triple of N also passes.
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_1:
			if( ( dice_a == 1 && dice_b == 1 ) ||
				( dice_a == 1 && dice_c == 1 ) ||
				( dice_b == 1 && dice_c == 1 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_2:
			if( ( dice_a == 2 && dice_b == 2 ) ||
			    ( dice_a == 2 && dice_c == 2 ) ||
			    ( dice_b == 2 && dice_c == 2 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_3:
			if( ( dice_a == 3 && dice_b == 3 ) ||
			    ( dice_a == 3 && dice_c == 3 ) ||
			    ( dice_b == 3 && dice_c == 3 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_4:
			if( ( dice_a == 4 && dice_b == 4 ) ||
			    ( dice_a == 4 && dice_c == 4 ) ||
			    ( dice_b == 4 && dice_c == 4 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_5:
			if( ( dice_a == 5 && dice_b == 5 ) ||
			    ( dice_a == 5 && dice_c == 5 ) ||
			    ( dice_b == 5 && dice_c == 5 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_6:
			if( ( dice_a == 6 && dice_b == 6 ) ||
			    ( dice_a == 6 && dice_c == 6 ) ||
			    ( dice_b == 6 && dice_c == 6 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		// Triple N needs all three dice to show N.
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_1:
			if( ( dice_a == 1 && dice_b == 1 && dice_c == 1 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_2:
			if( ( dice_a == 2 && dice_b == 2 && dice_c == 2 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_3:
			if( ( dice_a == 3 && dice_b == 3 && dice_c == 3 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_4:
			if( ( dice_a == 4 && dice_b == 4 && dice_c == 4 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_5:
			if( ( dice_a == 5 && dice_b == 5 && dice_c == 5 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_6:
			if( ( dice_a == 6 && dice_b == 6 && dice_c == 6 ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		// Any triple passes when all three dice are equal, whatever the face.
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_ALL:
			if( ( dice_a == dice_b && dice_b == dice_c ) )
			{
				
			}
			else
			{
				bCoinLoseMove = false;
			}
			break;
		}

		// Bet IDs with no case above keep the flag true and never move. The target's localPosition
		// becomes the root's new localPosition as it stands.
		if( bCoinLoseMove == false )
		{
			TweenPosition.Begin(m_BetCoinRoot, DEF_COIN_LOSE_MOVE_TIME, GlobalResource.BetPanelMgr.m_betBtnMgr.m_CoinLoseMoveTarget.transform.localPosition);
		}
	}

	/// <summary>
	/// Always sends the chips to the win target without checking the dice, so the caller decides
	/// which areas move. It uses the same duration as the lose move.
	/// </summary>
	public void moveWinBetCoinOut()
	{
		TweenPosition.Begin(m_BetCoinRoot, DEF_COIN_LOSE_MOVE_TIME, GlobalResource.BetPanelMgr.m_betBtnMgr.m_CoinWinMoveTarget.transform.localPosition);
	}

	/// <summary>
	/// Shows the frame at full alpha with a green sprite chosen by bet category. An ID with no case
	/// keeps the spriteName the frame already had.
	/// </summary>
	public void SetBetBtnFrameBetMod()
	{
		m_Frame.gameObject.SetActive(true);
		m_Frame.alpha = 1;
		switch(m_BetID)
		{
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_BIG:
			// 大
			m_Frame.spriteName = "Frame_Green_01";
			break;

		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SMALL:
			// 小
			m_Frame.spriteName = "Frame_Green_01";
			break;

		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_1:
			m_Frame.spriteName = "Frame_Green_07";
			break;

		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_2:
			m_Frame.spriteName = "Frame_Green_07";
			break;

		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_3:
			m_Frame.spriteName = "Frame_Green_07";
			break;

		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_4:
			m_Frame.spriteName = "Frame_Green_07";
			break;

		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_5:
			m_Frame.spriteName = "Frame_Green_07";
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_6:
			m_Frame.spriteName = "Frame_Green_07";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_2:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_3:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_4:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_5:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_6:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_3:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_4:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_5:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_6:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_3_4:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_3_5:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_3_6:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_4_5:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_4_6:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_5_6:
			// 對
			m_Frame.spriteName = "Frame_Green_06";
			break;


		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_4:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_5:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_6:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_7:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_8:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_9:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_10:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_11:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_12:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_13:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_14:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_15:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_16:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_17:
			// 點數和
			m_Frame.spriteName = "Frame_Green_05";
			break;

			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_1:
			m_Frame.spriteName = "Frame_Green_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_2:
			m_Frame.spriteName = "Frame_Green_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_3:
			m_Frame.spriteName = "Frame_Green_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_4:
			m_Frame.spriteName = "Frame_Green_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_5:
			m_Frame.spriteName = "Frame_Green_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_6:
			m_Frame.spriteName = "Frame_Green_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_1:
			m_Frame.spriteName = "Frame_Green_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_2:
			m_Frame.spriteName = "Frame_Green_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_3:
			m_Frame.spriteName = "Frame_Green_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_4:
			m_Frame.spriteName = "Frame_Green_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_5:
			m_Frame.spriteName = "Frame_Green_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_6:
			m_Frame.spriteName = "Frame_Green_04";
			break;
			
		// Any-triple has its own suffix, separate from the six specific triples.
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_ALL:
			m_Frame.spriteName = "Frame_Green_02";
			break;
		}
	}
	/// <summary>
	/// Only hides the frame. The sprite, the alpha and any running TweenAlpha stay as they are.
	/// </summary>
	public void SetBetBtnFrameNoBetMod()
	{
		m_Frame.gameObject.SetActive(false);
	}

	/// <summary>
	/// Marks the area as won and makes the frame blink. TweenAlpha fades the alpha from 1 to 0 over
	/// 0.5 s, and PingPong plays it back and forth until init destroys the tween. It also hides
	/// m_NoWinBG.
	/// </summary>
	public void SetBetBtnFrameRewardMod()
	{
		bWin = true;
		m_Frame.alpha = 1;
		TweenAlpha.Begin(m_Frame.gameObject, 0.5f, 0).style = UITweener.Style.PingPong;
		m_Frame.gameObject.SetActive(true);
		m_NoWinBG.gameObject.SetActive(false);
		// Each category's red sprite uses the same number suffix as its green one in
		// SetBetBtnFrameBetMod. IDs with no case keep the current spriteName.
		switch(m_BetID)
		{
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_BIG:
			// 大
			m_Frame.spriteName = "Frame_red_01";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SMALL:
			// 小
			m_Frame.spriteName = "Frame_red_01";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_1:
			m_Frame.spriteName = "Frame_red_07";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_2:
			m_Frame.spriteName = "Frame_red_07";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_3:
			m_Frame.spriteName = "Frame_red_07";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_4:
			m_Frame.spriteName = "Frame_red_07";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_5:
			m_Frame.spriteName = "Frame_red_07";
			break;
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SINGLE_6:
			m_Frame.spriteName = "Frame_red_07";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_2:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_3:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_4:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_5:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_1_6:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_3:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_4:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_5:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_2_6:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_3_4:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_3_5:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_3_6:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_4_5:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_4_6:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_MATCH_5_6:
			// 對
			m_Frame.spriteName = "Frame_red_06";
			break;
			
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_4:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_5:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_6:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_7:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_8:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_9:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_10:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_11:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_12:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_13:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_14:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_15:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_16:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_SUM_17:
			// 點數和
			m_Frame.spriteName = "Frame_red_05";
			break;
			
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_1:
			m_Frame.spriteName = "Frame_red_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_2:
			m_Frame.spriteName = "Frame_red_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_3:
			m_Frame.spriteName = "Frame_red_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_4:
			m_Frame.spriteName = "Frame_red_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_5:
			m_Frame.spriteName = "Frame_red_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_DOUBLE_6:
			m_Frame.spriteName = "Frame_red_03";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_1:
			m_Frame.spriteName = "Frame_red_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_2:
			m_Frame.spriteName = "Frame_red_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_3:
			m_Frame.spriteName = "Frame_red_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_4:
			m_Frame.spriteName = "Frame_red_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_5:
			m_Frame.spriteName = "Frame_red_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_6:
			m_Frame.spriteName = "Frame_red_04";
			break;
			
		case Sicbo3DProtocol.EM_BET_ID.BET_ID_TRIPLE_ALL:
			m_Frame.spriteName = "Frame_red_02";
			break;
		}
	}

}
