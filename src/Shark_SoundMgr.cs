using System.Collections;
using UnityEngine;
using igamingslib;

/// <summary>
/// The table's music and sounds, played through the platform's SoundManager, some after a delay.
/// BGM_Bet and BGM_Play hold one track per background (Shark_GameData.mBackGroundPicNo); Word holds
/// the fish names 0-7, the shark results 1-5 and, last, the shark's warning; Die one cry per fish.
/// </summary>
public class Shark_SoundMgr : MonoBehaviour
{
	private static Shark_SoundMgr m_Instance;

	public AudioClip BGM_Wait;
	public AudioClip[] BGM_Bet;
	public AudioClip[] BGM_Play;
	public AudioClip BGM_SharkPlay;
	public AudioClip BGM_WinNormal;
	public AudioClip BGM_WinShark;

	public AudioClip Eat;
	public AudioClip Swim;
	public AudioClip Emit;
	public AudioClip ClearBtnClick;
	public AudioClip BetClick;
	public AudioClip BetRangeClick;
	public AudioClip TimeUp;
	public AudioClip TimePre;
	public AudioClip Ready;
	public AudioClip Go;
	public AudioClip MoneyRolling;
	public AudioClip[] Word;
	public AudioClip[] Die;

	public static Shark_SoundMgr Instance
	{
		get { return m_Instance; }
	}

	private void Awake()
	{
		m_Instance = this;
	}

	public void PlayBGM(AudioClip clip, float vol)
	{
		SoundManager.Instance().SetMusicVolume(vol);
		SoundManager.Instance().PlayMusic(clip);
	}

	public void PlayBGMAfterDelay(AudioClip clip, float delay, float vol)
	{
		StartCoroutine(ieAfterDelay(delay, clip, vol, true));
	}

	public void PlaySE(AudioClip clip, float vol = 1f)
	{
		SoundManager.Instance().PlaySound(clip, vol);
	}

	public void PlaySEAfterDelay(AudioClip clip, float delay, float vol)
	{
		StartCoroutine(ieAfterDelay(delay, clip, vol, false));
	}

	public void PlayMoneyRolling(float vol)
	{
		PlaySE(MoneyRolling, vol);
	}

	/// <summary>
	/// Calls the result: the shark first when there is one, then the fish.
	/// </summary>
	public void PlayWinWord(uint fish, uint shark)
	{
		if (shark == 0)
		{
			PlaySE(Word[fish]);
			return;
		}
		PlaySE(Word[7 + shark]);
		PlaySEAfterDelay(Word[fish], 1f, 1f);
	}

	private IEnumerator ieAfterDelay(float delay, AudioClip clip, float vol, bool isBGM)
	{
		yield return new WaitForSeconds(delay);
		if (isBGM)
			PlayBGM(clip, vol);
		else
			PlaySE(clip, vol);
	}
}
