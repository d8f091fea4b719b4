using UnityEngine;

/// <summary>
/// AmazonStar's sounds and music, played through the platform's SoundManager.
/// </summary>
public class AmazonStar_SoundMgr : MonoBehaviour
{
    public enum GameType
    {
        GAME_TYPE_MAIN,
        GAME_TYPE_BOUNS
    }

    public AudioClip[] m_bgmOfMainGame;
    //每關一首
    public AudioClip[] m_bgmOfBounsGame;

    public AudioClip _bounsShowKey;
    public AudioClip _bounsGetReward;
    public AudioClip _bounsNumberMove;
    public AudioClip _bounsNumberAdd;
    public AudioClip _bounsOpenGate;
    public AudioClip _bounsGameOver;
    public AudioClip _bouns01TotamBreak;
    public AudioClip _bouns01TotamGlow;
    public AudioClip _bouns02StatueOpenMonth;
    public AudioClip _bouns03SpiltMoney;
    public AudioClip _bouns03BigSun;
    public AudioClip _bounsShowGoldMontain;

    public AudioClip _scatterSymbolAnime_Sun;
    public AudioClip _scatterIntoFreeOrBouns;
    public AudioClip _mainGameSymbolAnime_Frog;
    public AudioClip _mainGameSymbolAnime_Monkey;
    public AudioClip _mainGameSymbolAnime_Alligator;
    public AudioClip _mainGameSymbolAnime_Leopard;
    public AudioClip _mainGameSymbolAnime_Python;
    public AudioClip _mainGameSymbolAnime_Eagle;
    public AudioClip _mainGameSymbolAnime_Wizard;
    public AudioClip _mainGameLastWheelPreWinSpining;
    public AudioClip _mainGameLastWheelPreWinStop;
    public AudioClip _mainGameWheelsStop;

    /// <summary>
    /// A looping clip plays on the music channel. A volume below 0 keeps the channel's volume.
    /// </summary>
    public void Play(AudioClip clip, bool loop, float vol)
    {
        if (clip == null)
        {
            return;
        }
        if (loop)
        {
            igamingslib.SoundManager.Instance().PlayMusic(clip);
        }
        else
        {
            igamingslib.SoundManager.Instance().PlaySound(clip, vol < 0f ? 1f : vol);
        }
    }

    public void StopSound()
    {
        igamingslib.SoundManager.Instance().StopSound(false);
    }

    public void StopMusic()
    {
        igamingslib.SoundManager.Instance().RemoveMusic();
    }

    public void PlayBGM(GameType type, int index)
    {
        Play((type == GameType.GAME_TYPE_MAIN ? m_bgmOfMainGame : m_bgmOfBounsGame)[index], true, -1f);
    }

    /// <summary>
    /// A symbol's sound on the wheels' channel; the platform has one sound channel, so it just plays.
    /// </summary>
    public void PlaySymbolAnimeSound(AudioClip clip, int channel)
    {
        Play(clip, false, -1f);
    }
}
