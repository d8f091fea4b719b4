using System.Collections;
using UnityEngine;

/// <summary>
/// One slot of the betting table (fish 0-7, kinds 8-9, shark gates 10-12): the player's stake, the
/// odds, the record (rounds since the slot last won) and the whole table's stake on it; the dead look
/// while its fish is eaten, the prize flash, the gate and its flash on the gate slots, and the flight
/// to the screen's corner during the shark show.
/// </summary>
public class Shark_BetItem : MonoBehaviour
{
	public delegate void delegateDef(int index);

	public UIButton BetBtn;
	public UILabel BetNum;
	public UILabel OddsNum;
	public UILabel RecordNum;
	public UILabel CommonInfo;
	public UISprite DeadMask;
	public UISprite PrizeBoard;
	/// <summary>
	/// Gate slots only; null on the others.
	/// </summary>
	public UISprite Gate;
	public UISprite SharkFlash;

	public delegateDef dgOnClick;

	private int myIndex;
	private int mBetValue;
	private bool bIsDead;
	private Vector3 mHomePosition;

	public int BetValue
	{
		get { return mBetValue; }
	}

	public bool IsDead
	{
		get { return bIsDead; }
	}

	private void Awake()
	{
		mHomePosition = transform.localPosition;
		BetBtn.onClick.Add(new EventDelegate(onBetBtnClick));
	}

	public void SetIndex(int index)
	{
		myIndex = index;
	}

	public void SetBetValue(int value)
	{
		mBetValue = value;
		BetNum.text = value > 0 ? value.ToString() : string.Empty;
	}

	/// <summary>
	/// The odds drawn with the result (gold and king gates), shown in yellow until the next round's
	/// odds. The stake is not touched.
	/// </summary>
	public void SetNewBetValue(int odds)
	{
		SetOdds(odds);
		OddsNum.color = Color.yellow;
	}

	public void SetOdds(int odds)
	{
		OddsNum.text = "x" + odds;
		OddsNum.color = Color.white;
	}

	public void SetRecordInfo(int count)
	{
		RecordNum.text = count.ToString();
	}

	public void SetCommonInfo(int amount, int players)
	{
		CommonInfo.text = amount > 0 ? amount + " (" + players + ")" : string.Empty;
	}

	public void ResetToNewRound()
	{
		SetBetValue(0);
		SetCommonInfo(0, 0);
		Reborn();
		PrizeBoard.gameObject.SetActive(false);
		if (Gate != null)
		{
			CloseSharkFlash();
			SetGateOpen();
		}
	}

	public void ShowPrizeBoardEffect()
	{
		flash(PrizeBoard);
	}

	public void Die()
	{
		bIsDead = true;
		DeadMask.gameObject.SetActive(true);
	}

	public void Reborn()
	{
		bIsDead = false;
		DeadMask.gameObject.SetActive(false);
	}

	public void FlyToCorner(Vector3 position)
	{
		TweenPosition.Begin(gameObject, 0.5f, position);
	}

	public void ResetPosition()
	{
		TweenPosition.Begin(gameObject, 0.5f, mHomePosition);
	}

	public void CloseSharkFlash()
	{
		StopAllCoroutines();
		SharkFlash.gameObject.SetActive(false);
	}

	public void SetGateClose()
	{
		Gate.spriteName = "Gate_Close";
	}

	public void SetGateOpen()
	{
		Gate.spriteName = "Gate_Open";
	}

	/// <summary>
	/// Flashes for the duration, then the winning gate opens and keeps flashing (until
	/// CloseSharkFlash); the others stay closed.
	/// </summary>
	public void SetGateFlash(float duration, bool isOpen)
	{
		StartCoroutine(ieGateFlash(duration, isOpen));
	}

	private IEnumerator ieGateFlash(float duration, bool isOpen)
	{
		flash(SharkFlash);
		yield return new WaitForSeconds(duration);
		if (isOpen)
			SetGateOpen();
		else
			SharkFlash.gameObject.SetActive(false);
	}

	private void flash(UISprite sprite)
	{
		sprite.gameObject.SetActive(true);
		TweenAlpha ta = TweenAlpha.Begin(sprite.gameObject, 0.25f, 0.2f);
		ta.from = 1f;
		ta.style = UITweener.Style.PingPong;
	}

	private void onBetBtnClick()
	{
		if (dgOnClick != null)
			dgOnClick(myIndex);
	}
}
