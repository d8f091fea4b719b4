using System.Collections;
using UnityEngine;
using igamingslib;

/// <summary>
/// The roulette table's sounds, played through the platform's SoundManager. The platform has one
/// sound channel, so the local source and pan a caller names do not change how a clip plays.
/// </summary>
public class RLSP_SoundMgr : MonoBehaviour
{
    public AudioClip VOICE_BET_START;
    public AudioClip BGM_BET;
    public AudioClip BGM_RESULT;
    public AudioClip SE_BALL_START;
    public AudioClip SE_BALL_AROUND;
    public AudioClip SE_WHEEL_IN;
    public AudioClip SE_CONFIRM;
    public AudioClip SE_BET_DOUBLE;
    public AudioClip SE_BET_CLEAR;
    public AudioClip SE_BET_UNDO;
    public AudioClip SE_BTN;

    /// <summary>A sound, or with isBGM the music; a volume below 0 keeps the channel's.</summary>
    public void Play(AudioClip clip, bool isBGM = false, float volume = -1f, int source = 0, float pan = 0f)
    {
        if (isBGM)
        {
            SoundManager.Instance().PlayMusic(clip);
            if (volume >= 0f)
                SoundManager.Instance().SetMusicVolume(volume);
        }
        else
        {
            SoundManager.Instance().PlaySound(clip, volume >= 0f ? volume : 1f);
        }
    }

    /// <summary>Plays after delay seconds; with bLoop again after each length of the clip until StopDelayPlay.</summary>
    public void DelayPlay(AudioClip clip, float delay, bool isBGM, float volume, int source, float pan, bool bLoop)
    {
        StartCoroutine(_delayPlay(clip, delay, isBGM, volume, source, pan, bLoop));
    }

    public void StopDelayPlay()
    {
        StopAllCoroutines();
    }

    private IEnumerator _delayPlay(AudioClip clip, float delay, bool isBGM, float volume, int source, float pan, bool bLoop)
    {
        yield return new WaitForSeconds(delay);
        do
        {
            Play(clip, isBGM, volume, source, pan);
            yield return new WaitForSeconds(clip.length);
        } while (bLoop);
    }
}
