/*
 * Drives the betting panel for a round. Start sizes the per-item bet lists to BetItemList and
 * wires the button and item click handlers. The round controller then calls SetBetRange,
 * SetOddsTable and SetBtnState. Each click checks funds and gates, clamps the amount to the item's
 * limits, and deducts it from the top bar at once. updateBetTable re-derives which buttons are
 * enabled after every state or bet change. SavePreviousBet snapshots the bets so Rebet can replay
 * them in a later round.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shark_BetPanelCtrl : MonoBehaviour
{
	public enum BtnState
	{
		DISABLE,
		WAIT_NEXT,
		BET,
		DRAW_HAVEBET,
		DRAW_NOBET
	}

	public IG_TopBar TopBar;

	public List<Shark_BetItem> BetItemList;

	public UIButton BetClearBtn;

	public UIButton BetRangeBtn;

	public UIButton BetRebetBtn;

	public UILabel BetRatioLabel;

	public UILabel BetRangeNum;

	public UILabel BetTotalNum;

	public UILabel WinTotalNum;

	public UITexture BetMsgBG;

	public UILabel BetMsgLabel;

	private int currentBetRangeIndex;

	private List<int> betRange;

	private List<int> currentBet;

	private List<int> previousBet;

	/// <summary>
	/// Set true by every bet, clear or rebet, and never reset in this class.
	/// </summary>
	private bool bIsBetChange;

	private bool bTopBarD;

	private bool bHomeBtnD;

	private bool bCanBet;

	/// <summary>
	/// Targets for the first ten items only; SetBetPanelInCorner pairs entry i with BetItemList[i].
	/// </summary>
	private readonly Vector3[] BETITEM_CORNER_POSITION = new Vector3[10]
	{
		new Vector3(-430f, -210f, 0f),
		new Vector3(-430f, -92f, 0f),
		new Vector3(-430f, 26f, 0f),
		new Vector3(-430f, 144f, 0f),
		new Vector3(430f, -210f, 0f),
		new Vector3(430f, -92f, 0f),
		new Vector3(430f, 26f, 0f),
		new Vector3(430f, 144f, 0f),
		new Vector3(-430f, -310f, 0f),
		new Vector3(430f, -310f, 0f)
	};

	public bool IsBetChange
	{
		get
		{
			return bIsBetChange;
		}
		set
		{
			bIsBetChange = value;
		}
	}

	public int CurrentTotalBetMoney
	{
		get
		{
			return getCurrentTotalBet();
		}
	}

	/// <summary>
	/// Ids 0..n-1, parallel by position to CurrentBetAmount.
	/// </summary>
	public List<uint> CurrentBetID
	{
		get
		{
			List<uint> list = new List<uint>();
			for (int i = 0; i < currentBet.Count; i++)
			{
				list.Add((uint)i);
			}
			return list;
		}
	}

	public List<uint> CurrentBetAmount
	{
		get
		{
			List<uint> list = new List<uint>();
			for (int i = 0; i < currentBet.Count; i++)
			{
				list.Add((uint)currentBet[i]);
			}
			return list;
		}
	}

	private void Start()
	{
		// The bet lists get one zero slot per item, so indexes line up with BetItemList from here
		// on.
		currentBetRangeIndex = 0;
		betRange = new List<int>();
		currentBet = new List<int>();
		previousBet = new List<int>();
		BetClearBtn.onClick.Add(new EventDelegate(onBetClearBtnClick));
		BetRebetBtn.onClick.Add(new EventDelegate(onRebetBtnClick));
		BetRangeBtn.onClick.Add(new EventDelegate(onBetRangeBtnClick));
		for (int i = 0; i < BetItemList.Count; i++)
		{
			BetItemList[i].SetIndex(i);
			// Each item reports its own index, which onBetItemClick uses for every list and limit
			// lookup.
			BetItemList[i].dgOnClick = onBetItemClick;
			currentBet.Add(0);
			previousBet.Add(0);
		}
	}

	private void OnDestroy()
	{
		betRange = null;
		currentBet = null;
		previousBet = null;
		// Removes the handlers added in Start.
		BetClearBtn.onClick.Clear();
		BetRebetBtn.onClick.Clear();
		BetRangeBtn.onClick.Clear();
	}

	public void ClearAllBet()
	{
		BetTotalNum.text = "0";
		for (int i = 0; i < BetItemList.Count; i++)
		{
			currentBet[i] = 0;
			BetItemList[i].ResetToNewRound();
		}
	}

	/// <summary>
	/// Only items from index 10 upward are sent CloseSharkFlash.
	/// </summary>
	public void CloseSharkFlash()
	{
		for (int i = 10; i < BetItemList.Count; i++)
		{
			BetItemList[i].CloseSharkFlash();
		}
	}

	public void ShowPrizeEffectOnIndex(int index)
	{
		BetItemList[index].ShowPrizeBoardEffect();
	}

	public void SetWinMoney(int money, bool isNow)
	{
		WinTotalNum.GetComponent<IG_NumberAnimation>().SetRollingTime(1.0);
		if (isNow)
		{
			WinTotalNum.GetComponent<IG_NumberAnimation>().SetTargetNumberNow(money);
		}
		else
		{
			WinTotalNum.GetComponent<IG_NumberAnimation>().SetTargetNumber(money);
		}
	}

	/// <summary>
	/// Expects at least one entry, since the label reads betRange[0]. Each load resets the step
	/// back to the first value.
	/// </summary>
	public void SetBetRange(int[] range, int ratio)
	{
		betRange.Clear();
		for (int i = 0; i < range.Length; i++)
		{
			betRange.Add(range[i]);
		}
		currentBetRangeIndex = 0;
		BetRangeNum.text = "[b]BET  x" + betRange[currentBetRangeIndex];
		BetRatioLabel.text = "Bet x1 = Score " + ratio;
	}

	/// <summary>
	/// Odds are applied only when there is exactly one per item; otherwise every item keeps its
	/// current odds.
	/// </summary>
	public void SetOddsTable(List<uint> oddsTable)
	{
		if (oddsTable.Count != BetItemList.Count)
		{
			Debug.LogError("OddsTable Count Doesn't Match BetItem List!!");
			return;
		}
		for (int i = 0; i < BetItemList.Count; i++)
		{
			BetItemList[i].SetOdds((int)oddsTable[i]);
		}
	}

	/// <summary>
	/// Only as many items as there are corner positions (10) move or reset.
	/// </summary>
	public void SetBetPanelInCorner(bool isCorner)
	{
		if (isCorner)
		{
			for (int i = 0; i < BETITEM_CORNER_POSITION.Length; i++)
			{
				BetItemList[i].FlyToCorner(BETITEM_CORNER_POSITION[i]);
			}
			return;
		}
		for (int j = 0; j < BETITEM_CORNER_POSITION.Length; j++)
		{
			BetItemList[j].ResetPosition();
		}
	}

	/// <summary>
	/// Maps each phase to top-bar, home-button and item-button locks. DRAW_HAVEBET differs from
	/// DRAW_NOBET only in locking the home button. updateBetTable runs last and may override the
	/// home-button lock while betting is open.
	/// </summary>
	public void SetBtnState(BtnState state)
	{
		switch (state)
		{
		case BtnState.DISABLE:
			bTopBarD = true;
			bHomeBtnD = true;
			bCanBet = false;
			break;
		case BtnState.WAIT_NEXT:
			bTopBarD = false;
			bHomeBtnD = false;
			bCanBet = false;
			break;
		case BtnState.BET:
			bTopBarD = false;
			bHomeBtnD = false;
			bCanBet = true;
			break;
		case BtnState.DRAW_HAVEBET:
			bTopBarD = false;
			bHomeBtnD = true;
			bCanBet = false;
			break;
		case BtnState.DRAW_NOBET:
			bTopBarD = false;
			bHomeBtnD = false;
			bCanBet = false;
			break;
		}
		for (int i = 0; i < BetItemList.Count; i++)
		{
			BetItemList[i].BetBtn.isEnabled = bCanBet;
		}
		TopBar.SetAllBtnsDisable(bTopBarD);
		TopBar.SetHomeBtnDisable(bHomeBtnD);
		updateBetTable();
		// With the debug auto-rebet flag set, entering BET replays the previous bet when
		// updateBetTable has just enabled Rebet.
		if (state == BtnState.BET && Shark_GameData.debugAutoRebet && BetRebetBtn.isEnabled)
		{
			onRebetBtnClick();
		}
	}

	/// <summary>
	/// A round with no bets keeps the older snapshot, so Rebet can still replay the last round that
	/// had bets.
	/// </summary>
	public void SavePreviousBet()
	{
		if (!isPreviousBetNeedUpdate())
		{
			return;
		}
		for (int i = 0; i < BetItemList.Count; i++)
		{
			previousBet[i] = BetItemList[i].BetValue;
		}
	}

	public void SetBetItemDieOnIndex(int Index)
	{
		// Indexes 10 and above close their gate instead of dying.
		if (Index >= 10)
		{
			BetItemList[Index].SetGateClose();
		}
		else
		{
			BetItemList[Index].Die();
		}
		// Item 8 dies once items 0–3 are all dead, and item 9 once items 4–7 are all dead.
		if (isFishKindDie() && !BetItemList[8].IsDead)
		{
			BetItemList[8].Die();
		}
		if (isShellKindDie() && !BetItemList[9].IsDead)
		{
			BetItemList[9].Die();
		}
	}

	public void SetSharkGateFlash(uint openIndex, float duration = 1.5f)
	{
		// Walks items 10–12 and flags only the one matching openIndex; the others flash with
		// false.
		for (uint gate = 10u; gate <= 12; gate++)
		{
			BetItemList[(int)gate].SetGateFlash(duration, gate == openIndex);
		}
	}

	public void onBetItemClick(int index)
	{
		// Checks that money covers the pending total plus one step, and that the balance lies
		// within the table gates.
		if (!checkCurrentBetEnough(betRange[currentBetRangeIndex]) || !checkMaxMinGate())
		{
			return;
		}
		checkFadeOutMinBetMsg();
		// If one more step passes the item's maximum, the bet is clamped to it. For example, with
		// max 1000, bet 900 and step 500, it becomes 1000 and only 100 is deducted. At exactly
		// 1000 the deduction is 0, so no click sound plays, but the limit message still shows.
		if (isBetOverLimitOnIndex(index))
		{
			int maxBet = (int)Shark_GameData.mThemeInfo.mVecMaxBet[index];
			int addBet = maxBet - BetItemList[index].BetValue;
			if (addBet != 0)
			{
				Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.BetClick);
			}
			showOverLimitMsg(maxBet);
			currentBet[index] = maxBet;
			BetItemList[index].SetBetValue(maxBet);
			TopBar.AddMoneyNow(-addBet);
		}
		else if (isBetUnderLimitOnIndex(index))
		{
			int minBet = (int)Shark_GameData.mThemeInfo.mVecMinBet[index];
			if (!checkCurrentBetEnough(minBet) || !checkMaxMinGate())
			{
				return;
			}
			Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.BetClick);
			currentBet[index] = minBet;
			BetItemList[index].SetBetValue(minBet);
			TopBar.AddMoneyNow(-minBet);
		}
		else
		{
			Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.BetClick);
			currentBet[index] += betRange[currentBetRangeIndex];
			BetItemList[index].SetBetValue(BetItemList[index].BetValue + betRange[currentBetRangeIndex]);
			TopBar.AddMoneyNow(-betRange[currentBetRangeIndex]);
		}
		BetTotalNum.text = getCurrentTotalBet().ToString();
		bIsBetChange = true;
		updateBetTable();
	}

	public void onBetClearBtnClick()
	{
		Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.ClearBtnClick);
		// Refunds the pending total before ClearAllBet zeroes the values it is summed from.
		TopBar.AddMoneyNow(CurrentTotalBetMoney);
		ClearAllBet();
		bIsBetChange = true;
		updateBetTable();
	}

	public void onBetRangeBtnClick()
	{
		Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.BetRangeClick);
		if (betRange.Count != 0)
		{
			currentBetRangeIndex++;
			// Cycles through the steps; with three entries, index 2 wraps to 0.
			currentBetRangeIndex %= betRange.Count;
			BetRangeNum.text = "[b]BET  x" + betRange[currentBetRangeIndex];
		}
	}

	public void onRebetBtnClick()
	{
		if (!isHavePreviousBet())
		{
			return;
		}
		for (int i = 0; i < BetItemList.Count; i++)
		{
			currentBet[i] = previousBet[i];
			// Values are applied before the checks so that CurrentTotalBetMoney already includes
			// the replayed amounts. A failed check clears them again without any money having been
			// deducted.
			BetItemList[i].SetBetValue(currentBet[i]);
		}
		if (!checkCurrentBetEnough(0) || !checkMaxMinGate())
		{
			ClearAllBet();
			return;
		}
		checkFadeOutMinBetMsg();
		Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.ClearBtnClick);
		BetTotalNum.text = getCurrentTotalBet().ToString();
		TopBar.AddMoneyNow(-CurrentTotalBetMoney);
		bIsBetChange = true;
		updateBetTable();
	}

	private void checkFadeOutMinBetMsg()
	{
		// Full opacity is only set by showOverLimitMsg, so this fades the message only while it is
		// showing.
		if (BetMsgLabel.alpha == 1f)
		{
			TweenAlpha.Begin(BetMsgBG.gameObject, 1.2f, 0f);
			TweenAlpha.Begin(BetMsgLabel.gameObject, 1.2f, 0f);
		}
	}

	private bool checkCurrentBetEnough(int betAmount)
	{
		// The client balance is reduced by the pending total here, as well as by the new amount.
		if (Shark.SharkClient.Instance.m_userClient.money - CurrentTotalBetMoney - betAmount < 0)
		{
			TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, igamingslib.GameErrorCode.instance.GetMsg((uint)igamingslib.GameErrorCode.INSUFFICIENT_AMOUNT));
			return false;
		}
		return true;
	}

	private bool checkMaxMinGate(bool bShowMsg = true)
	{
		if (Shark.SharkClient.Instance.m_userClient.money < Shark_GameData.mThemeInfo.mMinGate)
		{
			if (bShowMsg)
			{
				TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_BELOW_MINIMUM));
			}
			return false;
		}
		// A max gate of 0 means there is no upper limit; otherwise a balance equal to the max is
		// already rejected.
		if (Shark_GameData.mThemeInfo.mMaxGate > 0u && Shark.SharkClient.Instance.m_userClient.money >= Shark_GameData.mThemeInfo.mMaxGate)
		{
			if (bShowMsg)
			{
				TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, igamingslib.GameErrorCode.instance.GetMsg(igamingslib.GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM));
			}
			return false;
		}
		return true;
	}

	private void showOverLimitMsg(int maxVal)
	{
		BetMsgBG.gameObject.SetActive(true);
		BetMsgLabel.gameObject.SetActive(true);
		BetMsgLabel.text = "The Maximum allowed bet is " + maxVal + ".";
		BetMsgBG.alpha = 0.75f;
		BetMsgLabel.alpha = 1f;
		// Stops any running fade on both widgets so it cannot override the alpha values just set.
		BetMsgBG.GetComponent<TweenAlpha>().enabled = false;
		BetMsgLabel.GetComponent<TweenAlpha>().enabled = false;
	}

	/// <summary>
	/// Sums the items' own values rather than currentBet.
	/// </summary>
	private int getCurrentTotalBet()
	{
		int total = 0;
		for (int i = 0; i < BetItemList.Count; i++)
		{
			total += BetItemList[i].BetValue;
		}
		return total;
	}

	private bool isBetOverLimitOnIndex(int index)
	{
		if (BetItemList[index].BetValue + betRange[currentBetRangeIndex] > Shark_GameData.mThemeInfo.mVecMaxBet[index])
		{
			return true;
		}
		return false;
	}

	private bool isBetUnderLimitOnIndex(int index)
	{
		if (BetItemList[index].BetValue + betRange[currentBetRangeIndex] < Shark_GameData.mThemeInfo.mVecMinBet[index])
		{
			return true;
		}
		return false;
	}

	private bool isPreviousBetNeedUpdate()
	{
		for (int i = 0; i < BetItemList.Count; i++)
		{
			if (BetItemList[i].BetValue > 0)
			{
				return true;
			}
		}
		return false;
	}

	private bool isHavePreviousBet()
	{
		for (int i = 0; i < previousBet.Count; i++)
		{
			if (previousBet[i] > 0)
			{
				return true;
			}
		}
		return false;
	}

	private bool isFishKindDie()
	{
		for (int i = 0; i < 4; i++)
		{
			if (!BetItemList[i].IsDead)
			{
				return false;
			}
		}
		return true;
	}

	private bool isShellKindDie()
	{
		for (int i = 4; i < 8; i++)
		{
			if (!BetItemList[i].IsDead)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Four cases in order. With betting closed, everything is locked. With bets placed, Clear is
	/// enabled and the home button is locked. With no bets but a saved snapshot, Rebet is shown.
	/// With neither, only the step button is enabled.
	/// </summary>
	private void updateBetTable()
	{
		if (!bCanBet)
		{
			BetClearBtn.isEnabled = false;
			BetRangeBtn.isEnabled = false;
			BetRebetBtn.isEnabled = false;
			BetRebetBtn.gameObject.SetActive(false);
			BetRangeNum.color = Color.white;
		}
		else if (getCurrentTotalBet() > 0)
		{
			BetClearBtn.isEnabled = true;
			BetRangeBtn.isEnabled = true;
			BetRebetBtn.isEnabled = false;
			BetRebetBtn.gameObject.SetActive(false);
			TopBar.SetHomeBtnDisable(true);
			BetRangeNum.color = Color.yellow;
		}
		else if (isHavePreviousBet())
		{
			BetClearBtn.isEnabled = false;
			BetRangeBtn.isEnabled = true;
			BetRebetBtn.isEnabled = true;
			BetRebetBtn.gameObject.SetActive(true);
			TopBar.SetHomeBtnDisable(false);
			BetRangeNum.color = Color.yellow;
		}
		else
		{
			BetClearBtn.isEnabled = false;
			BetRangeBtn.isEnabled = true;
			BetRebetBtn.isEnabled = false;
			BetRebetBtn.gameObject.SetActive(false);
			TopBar.SetHomeBtnDisable(false);
			BetRangeNum.color = Color.yellow;
		}
	}
}
