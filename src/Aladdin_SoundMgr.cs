using UnityEngine;
using igamingslib;

/// <summary>The Aladdin game's sounds; only the info panel's click is used here.</summary>
public class Aladdin_SoundMgr : MonoBehaviour
{
	public AudioClip VOICE_CLICK_INFO;

	public void Play(AudioClip clip, bool isBGM)
	{
		SoundManager.Instance().PlaySound(clip);
	}
}
