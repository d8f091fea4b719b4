using System.Collections;
using UnityEngine;
using igamingslib;

/// <summary>
/// The game's sounds and music, played through the platform's SoundManager.
/// </summary>
public class Alice_SoundMgr : MonoBehaviour
{
	public AudioClip VOICE_CANCEL_INFO;
	public AudioClip VOICE_CLICK_INFO;
	public AudioClip VOICE_NORMALCAT;
	public AudioClip VOICE_NORMALCATSHOW;
	public AudioClip VOICE_NORMALCATBOOM;
	public AudioClip VOICE_FIRECAT;
	public AudioClip VOICE_FIRECATSHOW;
	public AudioClip VOICE_FIRECATBOOM;
	public AudioClip VOICE_ALLSAMEBOOM;
	public AudioClip VOICE_RABBITJUMP;
	public AudioClip VOICE_RABBITJUMPEND;
	public AudioClip VOICE_SPIN_START;
	public AudioClip VOICE_LISTENBOOM;
	public AudioClip VOICE_INCREASE_BET;
	public AudioClip VOICE_DECREASE_BET;

	public AudioClip BGM_MAINGAME_BG;
	public AudioClip BGM_BIGWIN;
	public AudioClip BGM_MIDWIN;
	public AudioClip BGM_YOUWIN;
	public AudioClip BGM_FREEGAME_BG;

	/// <summary>A sound, or with isBGM the music; vol below 0 keeps the volume.</summary>
	public void Play(AudioClip clip, bool isBGM = false, float vol = -1f)
	{
		if (isBGM)
		{
			SoundManager.Instance().PlayMusic(clip);
			if (vol >= 0f)
				SoundManager.Instance().SetMusicVolume(vol);
		}
		else
			SoundManager.Instance().PlaySound(clip, vol < 0f ? 1f : vol);
	}

	/// <summary>Stops the sounds; the music goes on.</summary>
	public void StopSound()
	{
		SoundManager.Instance().StopSound(false);
	}

	/// <summary>Fades the music (if it still plays that clip) to toVol over fadeTime; at 0 it stops.</summary>
	public void SetPlayFadeMusic(AudioClip clip, float fadeTime, float toVol)
	{
		StartCoroutine(_FadeMusic(clip, fadeTime, toVol));
	}

	IEnumerator _FadeMusic(AudioClip clip, float fadeTime, float toVol)
	{
		float from = SoundManager.Instance().GetMusicVolume();
		for (float t = 0f; t < fadeTime; t += Time.deltaTime)
		{
			if (SoundManager.Instance().Music != clip)
				yield break;
			SoundManager.Instance().SetMusicVolume(Mathf.Lerp(from, toVol, t / fadeTime));
			yield return null;
		}
		if (SoundManager.Instance().Music != clip)
			yield break;
		SoundManager.Instance().SetMusicVolume(toVol);
		if (toVol <= 0f)
		{
			SoundManager.Instance().RemoveMusic();
			SoundManager.Instance().SetMusicVolume(from);
		}
	}

	/// <summary>Stops the sounds and the music.</summary>
	public void clear()
	{
		StopAllCoroutines();
		SoundManager.Instance().StopSound(true);
	}
}
