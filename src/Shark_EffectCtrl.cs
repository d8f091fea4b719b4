/*
 * Drives the round's on-screen effects in an NGUI scene: the countdown label and its warning
 * sounds, a message board whose modes replace one another, a black-screen fade, the Ready/Go
 * drop-in, and the shark break-out animation with screen shakes. Timed sequences run as coroutines
 * on this component. When the message board switches to WAIT_NEXT or PLACE_BET, it stops every
 * coroutine on the component, which also cuts short any Ready/Go or rush-out sequence still
 * playing. Room and debug labels are filled from static fields on Shark_GameData and emptied by
 * ClearAllInfo, which Start calls after hiding the timer.
 */
using UnityEngine;
using System.Collections;

public class Shark_EffectCtrl : MonoBehaviour {

	public enum MsgType {
		NONE = -1,
		WAIT_NEXT = 0,
		PLACE_BET,
		BET_SENT_SUCCESS,
		BET_SENT_FAILED,
	}
	
	public TweenAlpha			TABlackScreen; 
	
	public UITexture			BGTexture;
	public Texture[]			BGChoiceArray;
	
	public UISprite				TimeBG;
	public UILabel				TimeLabel;
	public UILabel				RoomInfoLabel;
	public UILabel				RoundNoLabel;
	
	public UITexture			BGDarkMask;
	public UISprite				MsgBoard;
	public UISprite				PlaceYourBet;
	public UILabel				BetSentMsg;
	public UILabel				WaitNextMsg;
	public UILabel				WaitNextTime;
	public UISprite				WaitNextTimeBG;

	public UITexture			MinBetBG;
	public UILabel				MinBetInfo;
	
	public UISprite				ReadyGoObj1;
	public UISprite				ReadyGoObj2;

	public iG_UISpriteAnimation SharkRushOutAni;
	public UISprite				WindowBreak;
	
	public UILabel				BackGroundNoLabel;
	public UILabel				FrameNumLabel;
	public UILabel				ResultFishLabel;
	public UILabel				ResultSharkLabel;
	public UILabel				ResultSharkOdds;
	public UILabel				RankLabel;

	/// <summary>
	/// Last mode shown by SetMsgBoardInfo; while it is BET_SENT_FAILED, only a PLACE_BET request
	/// can replace the board.
	/// </summary>
	private MsgType				prevMsgType = MsgType.NONE;
	
	
	void Start () {
		TimeLabel.alpha = 0;
		TimeBG.gameObject.SetActive(false);
		
		ClearAllInfo();
	}
	
	void Update () {

	}
	
	/// <summary>
	/// The label's alpha doubles as the visible flag that SetRemainTimerNow reads to decide whether
	/// to play sounds.
	/// </summary>
	public void SetTimerActive(bool isActive) {
		TimeBG.gameObject.SetActive(isActive);
		TimeLabel.alpha = isActive ? 1 : 0;
	}
	
	public void SetRemainTimerNow(uint time) {
		// While the label is hidden (alpha 0, as after Start or SetTimerActive(false)), each value
		// only updates the text and the label stays hidden and silent. Once SetTimerActive(true)
		// has set alpha 1, values 5 down to 1 play TimePre and 0 plays TimeUp.
		bool isFirstTime = (TimeLabel.alpha == 0);
		
		// Because time is unsigned, the red range is exactly 0 to 5; 6 and above stay white.
		TimeLabel.color = (time <= 5) ? Color.red : Color.white;
		TimeLabel.text = time.ToString();
		
		if (!isFirstTime) {
			if (time == 0) {
				Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.TimeUp, 0.5f);
			}
			else if (time <= 5) {
				Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.TimePre, 0.5f);
			}
		}
		else {
			TimeLabel.alpha = 0;
		}
	}
	
	public void SetMsgBoardInfo(MsgType type) {
		// Once a failure is shown it stays up: any other request, including NONE or another
		// failure, returns before anything is hidden or recorded.
		if (prevMsgType == MsgType.BET_SENT_FAILED && type != MsgType.PLACE_BET) {
			return;
		}
		
		// Every board element is hidden first, so each mode starts from a blank board and NONE
		// simply leaves it blank. MinBetBG is shared with SetMinBetMsg, so a mode change also
		// hides the min-bet backdrop, while MinBetInfo is left as it was.
		MinBetBG.gameObject.SetActive(false);
		
		MsgBoard.gameObject.SetActive(false);
		BGDarkMask.gameObject.SetActive(false);
		PlaceYourBet.gameObject.SetActive(false);
		BetSentMsg.gameObject.SetActive(false);
		WaitNextMsg.gameObject.SetActive(false);
		WaitNextTime.gameObject.SetActive(false);
		WaitNextTimeBG.gameObject.SetActive(false);
		
		switch (type) {
		case MsgType.WAIT_NEXT:
			// Stopping all coroutines here ends a running wait loop or place-bet fade before the
			// new one starts, so two of them never write to the board at once.
			StopAllCoroutines();
			StartCoroutine(ieWaitNextMsg());
			break;
		case MsgType.PLACE_BET:
			StopAllCoroutines();
			StartCoroutine(iePlaceYourBet());
			break;
		case MsgType.BET_SENT_SUCCESS:
			// The success and failure modes reuse the min-bet backdrop at 0.75 alpha behind
			// BetSentMsg and start no coroutine, so a wait loop already running keeps updating its
			// now hidden labels.
			MinBetBG.gameObject.SetActive(true);
			MinBetBG.alpha = 0.75f;

			BetSentMsg.gameObject.SetActive(true);
			BetSentMsg.text = "[b]Bet Sent Successfully.";
			BetSentMsg.color = Color.yellow;
			break;
		case MsgType.BET_SENT_FAILED:
			MinBetBG.gameObject.SetActive(true);
			MinBetBG.alpha = 0.75f;
			
			BetSentMsg.gameObject.SetActive(true);
			BetSentMsg.text = "[b]Confirm Failure!!";
			BetSentMsg.color = Color.red;
			break;
		}
		
		prevMsgType = type;
	}
	
	public void SetMapIndex(uint index) {
		// The index is used directly as an array position, so BGChoiceArray must hold more than
		// index entries.
		BGTexture.mainTexture = BGChoiceArray[index];
	}
	
	public void SetMinBetMsg(bool isActive, int minNumber) {
		// Hiding only zeroes the alpha and leaves both objects active, while showing reactivates
		// them. Showing therefore still works after SetMsgBoardInfo has deactivated MinBetBG.
		// Example: minNumber 10 gives "Min Bet 10 for each column.".
		if (isActive) {
			MinBetBG.gameObject.SetActive(true);
			MinBetInfo.gameObject.SetActive(true);
			
			MinBetInfo.text = "Min Bet " + minNumber.ToString() + " for each column.";
			MinBetBG.alpha = 0.75f;
			MinBetInfo.alpha = 1;
		}
		else {
			MinBetBG.alpha = 0;
			MinBetInfo.alpha = 0;
		}
	}
	
	/// <summary>
	/// Both fades reconfigure one shared TweenAlpha, and ResetToBeginning then PlayForward restart
	/// it from the new "from" value, so a call made mid-fade jumps there. This one clears the
	/// screen from 0.99 to 0 over time seconds.
	/// </summary>
	public void StartBlackFadeOut(float time) {
		TABlackScreen.gameObject.SetActive(true);
		TABlackScreen.enabled = true;
		TABlackScreen.from = 0.99f;
		TABlackScreen.to = 0;
		TABlackScreen.duration = time;
		TABlackScreen.ResetToBeginning();
		TABlackScreen.PlayForward();
	}
	
	/// <summary>
	/// Darkens from clear to 0.99, never fully opaque.
	/// </summary>
	public void StartBlackFadeIn(float time) {
		TABlackScreen.gameObject.SetActive(true);
		TABlackScreen.enabled = true;
		TABlackScreen.from = 0;
		TABlackScreen.to = 0.99f;
		TABlackScreen.duration = time;
		TABlackScreen.ResetToBeginning();
		TABlackScreen.PlayForward();
	}
	
	public void StartReadyGoEffect() {
		// Earlier runs are not stopped, so overlapping calls drive the same two sprites from two
		// sequences.
		StartCoroutine(ieReadyGo());
	}
	
	public void StartSharkRushOutEffect(uint sharkResult, float delay) {
		// A result of 0 shows no break-out and no shake; any other value starts the shake run and
		// the delayed animation side by side.
		if (sharkResult == 0) {
			return;
		}
		
		StartCoroutine(ieShakeEffect());
		StartCoroutine(ieSharkRushOut(sharkResult, delay));
	}
	
	public void UpdateRoomInfo() {
		RoomInfoLabel.text = "Room: " + Shark_GameData.mRoomID.ToString() + " - " + Shark_GameData.mMachineID.ToString();
		RoundNoLabel.text = "RoundNo. " + Shark_GameData.mRoundNo.ToString();
	}
	
	public void UpdateGameBetInfo() {
		// Debug labels are written only when the flag is set; otherwise they keep their last text,
		// which is empty after ClearAllInfo.
		if (!Shark_GameData.debugShowInfo) {
			return;
		}
		
		BackGroundNoLabel.text = "BGPicNo." + Shark_GameData.mBackGroundPicNo.ToString();
		FrameNumLabel.text = "FrameIdx:" + Shark_GameData.mFrameNum.ToString();
	}

	public void UpdateGameDrawInfo() {
		if (!Shark_GameData.debugShowInfo) {
			return;
		}
		
		ResultFishLabel.text = "ResultFish: " + Shark_GameData.mResultFish.ToString();
		ResultSharkLabel.text = "ResultShark: " + Shark_GameData.mResultShark.ToString();
		ResultSharkOdds.text = "SharkOdds:\n<K>" + Shark_GameData.mOddsKingShark + "<G>" + Shark_GameData.mOddsGoldenShark + "<S>" + Shark_GameData.mOddsSilverShark;
		FrameNumLabel.text = "FrameIdx:" + Shark_GameData.mFrameNum.ToString();
	}
	
	public void UpdateGameResultInfo() {
		if (!Shark_GameData.debugShowRank) {
			return;
		}
		
		string rankInfo = string.Empty;
		// Rows are numbered from 0, and mListRankWin is read at the same position, so it needs at
		// least as many entries as mListRankName. Example: names [A, B] and wins [50, 20] give the
		// header, then "0. A - 50" and "1. B - 20" on separate lines.
		for (int i = 0; i < Shark_GameData.mListRankName.Count; i++) {
			rankInfo += "\n" + i + ". " + Shark_GameData.mListRankName[i] + " - " + Shark_GameData.mListRankWin[i];
		}
		
		RankLabel.text = "====== Rank ======" + rankInfo;
	}
	
	/// <summary>
	/// Only the room and debug labels are emptied; the timer, message board and min-bet text are
	/// left alone.
	/// </summary>
	public void ClearAllInfo() {
		BackGroundNoLabel.text = string.Empty;
		FrameNumLabel.text = string.Empty;
		ResultFishLabel.text = string.Empty;
		ResultSharkLabel.text = string.Empty;
		ResultSharkOdds.text = string.Empty;
		RankLabel.text = string.Empty;
		RoomInfoLabel.text = string.Empty;
		RoundNoLabel.text = string.Empty;
	}

	private IEnumerator ieWaitNextMsg() {
		// Each loop pass cycles one to four trailing dots at 0.25 s apiece, so the counter drops
		// about once a second from 60. A value is shown before it is decremented, so it turns red
		// from 5 on; after 0 has been shown, the counter and its background are hidden. The loop
		// never ends on its own; only StopAllCoroutines from a later WAIT_NEXT or PLACE_BET ends
		// it.
		int waitTime = 60;
		MsgBoard.gameObject.SetActive(true);
		MsgBoard.alpha = 1;
		WaitNextTimeBG.gameObject.SetActive(true);
		WaitNextTime.gameObject.SetActive(true);
		WaitNextTime.color = Color.white;
		WaitNextMsg.gameObject.SetActive(true);
		WaitNextMsg.alpha = 1;
		while (true) {
			// Once the counter is hidden its text stops changing, while waitTime keeps falling
			// below -1 without effect.
			if (WaitNextTime.gameObject.activeSelf) {
				WaitNextTime.text = waitTime.ToString();
			}
			WaitNextMsg.text = "[b]Please wait until the next round starts.";
			yield return new WaitForSeconds(0.25f);
			WaitNextMsg.text = "[b]Please wait until the next round starts..";
			yield return new WaitForSeconds(0.25f);
			WaitNextMsg.text = "[b]Please wait until the next round starts...";
			yield return new WaitForSeconds(0.25f);
			WaitNextMsg.text = "[b]Please wait until the next round starts....";
			yield return new WaitForSeconds(0.25f);

			waitTime--;
			if (waitTime < 0) {
				WaitNextTime.gameObject.SetActive(false);
				WaitNextTimeBG.gameObject.SetActive(false);
			}
			else if (waitTime <= 5) {
				WaitNextTime.color = Color.red;
			}
		}
	}
	
	private IEnumerator iePlaceYourBet() {
		MsgBoard.gameObject.SetActive(true);
		MsgBoard.alpha = 1;
		PlaceYourBet.gameObject.SetActive(true);
		PlaceYourBet.alpha = 1;
		// The board shows for one second, then both sprites fade out over 0.5 s. They stay active
		// at alpha 0 until the next SetMsgBoardInfo hides them.
		yield return new WaitForSeconds(1f);
		
		float duration = 0.5f;
		TweenAlpha.Begin(MsgBoard.gameObject, duration, 0);
		TweenAlpha.Begin(PlaceYourBet.gameObject, duration, 0);
	}
	
	private IEnumerator ieReadyGo() {
		// Timeline from the call: Ready drops in at 0.65 s over 0.6 s, its sound plays at 1.1 s
		// and it fades at 1.55 s. Go drops in at 1.95 s, sounds at 2.4 s and fades at 2.85 s, and
		// both are hidden at 3.35 s.
		yield return new WaitForSeconds(0.65f);
		
		// --- Ready Ani ---
		ReadyGoObj1.gameObject.SetActive(true);
		ReadyGoObj1.alpha = 1;
		// ReadyGoObj1's current local position is the landing spot for both sprites. Each one
		// starts 400 units above it, so ReadyGoObj2's own placement is ignored.
		Vector3 targetPosition = ReadyGoObj1.gameObject.transform.localPosition;
		ReadyGoObj1.gameObject.transform.localPosition = targetPosition + Vector3.up * 400;
		TweenPosition.Begin(ReadyGoObj1.gameObject, 0.6f, targetPosition);
		
		yield return new WaitForSeconds(0.45f);
		Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.Ready, 0.5f);
		
		// --- Fade Out --- 
		yield return new WaitForSeconds(0.45f);
		TweenAlpha.Begin(ReadyGoObj1.gameObject, 0.4f, 0);
		
		yield return new WaitForSeconds(0.4f);
		
		// --- Go Ani ---
		ReadyGoObj2.gameObject.SetActive(true);
		ReadyGoObj2.gameObject.transform.localPosition = targetPosition + Vector3.up * 400;
		ReadyGoObj2.alpha = 1;
		TweenPosition.Begin(ReadyGoObj2.gameObject, 0.6f, targetPosition);
		
		yield return new WaitForSeconds(0.45f);
		Shark_SoundMgr.Instance.PlaySE(Shark_SoundMgr.Instance.Go, 0.5f);
		
		// --- Fade Out ---
		yield return new WaitForSeconds(0.45f);
		TweenAlpha.Begin(ReadyGoObj2.gameObject, 0.4f, 0);
		
		yield return new WaitForSeconds(0.5f);
		
		// --- End ---
		ReadyGoObj1.gameObject.SetActive(false);
		ReadyGoObj2.gameObject.SetActive(false);
	}
	
	private IEnumerator ieShakeEffect() {
		// Six shakes 0.25 s apart last about 1.5 s, and ieSharkRushOut adds one more at delay +
		// 0.6 s.
		for (int i = 0; i < 6; i++) {
			iG_ShakeEffect.Instance.doShake(8, 10, false, null, 0.9f);
			yield return new WaitForSeconds(0.25f);
		}
	}
	
	private IEnumerator ieSharkRushOut(uint sharkResult, float delay) {
		yield return new WaitForSeconds(delay);
		
		SharkRushOutAni.gameObject.SetActive(true);
		SharkRushOutAni.framesPerSecond = 14;
		SharkRushOutAni.enabled = true;
		// 1 picks the first break sequence, 2 and 4 share the second, and 3 and 5 the third. Any
		// other non-zero value keeps whatever prefix was set before.
		switch (sharkResult) {
		case 1:
			SharkRushOutAni.namePrefix = "sharkbreak1_";
			break;
		case 2:
		case 4:
			SharkRushOutAni.namePrefix = "sharkbreak2_";
			break;
		case 3:
		case 5:
			SharkRushOutAni.namePrefix = "sharkbreak3_";
			break;
		}
		SharkRushOutAni.ResetToBeginning(false);
		SharkRushOutAni.Play(false, null);
		
		// The window-break sprite appears 0.6 s into the animation with an extra shake, and both
		// are hidden 0.6 s later.
		yield return new WaitForSeconds(0.6f);
		iG_ShakeEffect.Instance.doShake(8, 10, false, null, 0.9f);
		WindowBreak.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.6f);
		WindowBreak.gameObject.SetActive(false);
		SharkRushOutAni.gameObject.SetActive(false);
	}
}
