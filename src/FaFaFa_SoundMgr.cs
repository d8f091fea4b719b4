using System.Collections;
using UnityEngine;
using igamingslib;

/// <summary>
/// The game's clips, played through the platform's SoundManager: the music, sounds now or after a
/// delay, and the line sound that rises with each line shown in a round.
/// </summary>
public class FaFaFa_SoundMgr : MonoBehaviour
{
	public AudioClip BGM_Main;
	public AudioClip BGM_Free;

	public AudioClip MG_Spin;
	public AudioClip MG_DoStop;
	public AudioClip MG_Bet;
	public AudioClip MG_InfoClose;

	public AudioClip Reel_Stop;
	public AudioClip Reel_GoldFaSpread;
	public AudioClip Reel_GoldFaToSC;
	public AudioClip Reel_ScatterPrize;
	public AudioClip Reel_ScatterAppear;
	public AudioClip[] Reel_NormalPrize;		// by prize sound index (three, four, five of a kind)
	public AudioClip[] Line_Each;				// one per line shown, rising; the last repeats

	public AudioClip FG_TurnIn;
	public AudioClip FG_BatDrop;
	public AudioClip FG_BatFire;
	public AudioClip FG_FreeExtraAdd;
	public AudioClip FG_Take;

	public AudioClip Win_Big;
	public AudioClip Win_BigForKami;
	public AudioClip Win_Small;
	public AudioClip Win_AllSameBG;
	public AudioClip[] Win_AllSameEach;			// by symbol id 0..9
	public AudioClip Win_AllSameWord;

	private int m_iLineSound = 0;

	public void PlayBGM(AudioClip clip)
	{
		SoundManager.Instance().PlayMusic(clip);
	}

	public void StopBGM()
	{
		SoundManager.Instance().RemoveMusic();
	}

	public void PlaySE(AudioClip clip, float vol)
	{
		SoundManager.Instance().PlaySound(clip, vol);
	}

	public void PlaySEAfterDelay(AudioClip clip, float delay, float vol)
	{
		StartCoroutine(iePlaySEAfterDelay(clip, delay, vol));
	}

	/// <summary>
	/// Stops the sounds, including those still waiting for their delay; the music goes on.
	/// </summary>
	public void StopAllSE()
	{
		StopAllCoroutines();
		SoundManager.Instance().StopSound(false);
	}

	public void ResetLineSound()
	{
		m_iLineSound = 0;
	}

	public void PlayLineEachSound(float vol)
	{
		PlaySE(Line_Each[Mathf.Min(m_iLineSound, Line_Each.Length - 1)], vol);
		m_iLineSound++;
	}

	IEnumerator iePlaySEAfterDelay(AudioClip clip, float delay, float vol)
	{
		yield return new WaitForSeconds(delay);
		PlaySE(clip, vol);
	}
}
