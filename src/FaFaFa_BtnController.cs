/*
 * Sets which slot-machine buttons are enabled and highlighted for each stage of a spin or free
 * game. SetBtnState turns a BtnState into a set of flags, then pushes every flag to TopBar and
 * SlotBar in one fixed sequence, so the whole button panel is rewritten on each call. The flags
 * are fields rather than locals, so their values persist from one call to the next.
 */
using igamingslib;
using UnityEngine;

public class FaFaFa_BtnController : MonoBehaviour 
{
	public IG_TopBar TopBar;
	public IG_SlotBar SlotBar;

	public enum BtnState
	{
		DISABLE,
		WAIT_SPIN,											// 按下 Spin (開始轉動)
		WAIT_STOP,											// 按下 Start (停止中間圖騰)
		WAIT_FREE_START,									// Free Game 點 Start (開始轉 Free Game)
		WAIT_FREE_END,										// Free Game 轉完後
		WAIT_FREE_TAKE,										// Free Game 中 Take 按鈕開啟
		WAIT_FREE_TAKE_FIN,									// Free Game 中 Take 按鈕結束
	}

	BtnState prevBtnState;

	/// <summary>
	/// Flags ending in D go to the matching Set...Disable call, and flags ending in A go to the
	/// matching Set...Active call.
	/// </summary>
	bool bTopBarD;
	bool bBetLevelD;
	bool bSpinD, bSpinA;
	bool bStartD, bStartA;
	bool bTakeD, bTakeA;
	bool bAutoA;

	void Awake()
	{
	}

	void Start ()
	{
		
	}

	/// <summary>
	/// isAuto sets the auto-spin flag only in DISABLE, WAIT_SPIN and WAIT_STOP, and in WAIT_SPIN it
	/// also locks the bet-level buttons; the free-game states always turn auto off. For example,
	/// WAIT_SPIN with isAuto true leaves the top bar and Spin enabled, disables the bet buttons and
	/// shows auto as active.
	/// </summary>
	public void SetBtnState(BtnState state, bool isAuto)
	{
		prevBtnState = state;

		switch (state)
		{
		case BtnState.DISABLE:
			{
				bTopBarD = true;
				bBetLevelD = true;

				bSpinD = true;
				bSpinA = true;

				bStartD = true;
				bStartA = false;

				bTakeD = true;
				bTakeA = false;

				bAutoA = isAuto;
			}
			break;

		case BtnState.WAIT_SPIN:
			{
				bTopBarD = false;
				bBetLevelD = isAuto;

				bSpinD = false;
				bSpinA = true;

				bStartD = true;
				bStartA = false;

				bTakeD = true;
				bTakeA = false;

				bAutoA = isAuto;
			}
			break;

		case BtnState.WAIT_STOP:
			{
				bTopBarD = true;
				bBetLevelD = true;

				bSpinD = false;
				bSpinA = true;

				bStartD = true;
				bStartA = false;

				bTakeD = true;
				bTakeA = false;

				bAutoA = isAuto;
			}
			break;

		case BtnState.WAIT_FREE_START:
			{
				bTopBarD = true;
				bBetLevelD = true;

				bSpinD = true;
				bSpinA = false;

				bStartD = false;
				bStartA = true;

				bTakeD = true;
				bTakeA = false;

				bAutoA = false;
			}
			break;
			
		case BtnState.WAIT_FREE_END:
			{
				bTopBarD = true;
				bBetLevelD = true;

				bSpinD = true;
				bSpinA = false;

				bStartD = true;
				bStartA = true;

				bTakeD = true;
				bTakeA = false;

				bAutoA = false;
			}
			break;
		case BtnState.WAIT_FREE_TAKE:
			{
				bTopBarD = true;
				bBetLevelD = true;

				bSpinD = true;
				bSpinA = false;

				bStartD = true;
				bStartA = false;

				bTakeD = false;
				bTakeA = true;

				bAutoA = false;
			}
			break;

		case BtnState.WAIT_FREE_TAKE_FIN:
			{
				bTopBarD = true;
				bBetLevelD = true;

				bSpinD = true;
				bSpinA = false;

				bStartD = true;
				bStartA = false;

				bTakeD = true;
				bTakeA = true;

				bAutoA = false;
			}
			break;

		// A value with no case keeps the flags from the previous call, and the calls below apply
		// those flags again.
		default: 
			break;
		}

		TopBar.SetAllBtnsDisable(bTopBarD);
		SlotBar.SetPositiveNegativeBtnsDisable(bBetLevelD);

		SlotBar.SetSpinBtnDisable(bSpinD);
		SlotBar.SetSpinBtnActive(bSpinA);

		SlotBar.SetStartBtnDisable(bStartD);
		SlotBar.SetStartBtnActive(bStartA);

		SlotBar.SetAutoSpinBtnActive(bAutoA);

		SlotBar.SetTakeBtnDisable(bTakeD);
		SlotBar.SetTakeBtnActive(bTakeA);
	}
}
