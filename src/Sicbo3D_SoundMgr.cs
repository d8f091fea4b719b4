/*
 * Plays the game's audio clips through igamingslib.SoundManager, either immediately, after a delay
 * in a coroutine, or after a shared pending wait. PlayBGM(false) starts music at volume zero, and
 * Update then raises it in 0.1 steps toward DEF_BGM_VOLUME. setWaitPlayTime and WaitPlay share
 * m_fWaitTime and m_lSetWaitTime, so a wait is set first and then used and cleared by WaitPlay.
 * The dice helpers split a three-digit result into digits and schedule announcement clips one
 * after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using igamingslib;
// 管理並播放所有遊戲中的聲效
// componment on GlobalResource

public class Sicbo3D_SoundMgr : MonoBehaviour
{
    /// <summary>
    /// Played in list order by PlayBGM(bool), wrapping back to the first track.
    /// </summary>
    public List<AudioClip> BGM_NORMAL;          // bgm list

    public AudioClip _placeYourBet;             // 1
    public AudioClip _noMoreBet;                // 2
    public AudioClip _reBet;                    // 3
    public AudioClip _double;                   // 4
    public AudioClip _confirm;                  // 5
    public AudioClip _clear;                    // 6
    public AudioClip _undo;                     // 7

    public AudioClip _firstBet;                 // 8
    public AudioClip _moreBet;                  // 9     

    public AudioClip _changeBetUnit1;           // 10
    public AudioClip _changeBetUnit2;           // 11
    public AudioClip _changeBetUnit3;           // 12

    public AudioClip _countDown_0s;              // 13
    public AudioClip _countDown_5s;              // 14               

    public AudioClip _diceShow_1;               // 15
    public AudioClip _diceShow_2;               // 16
    public AudioClip _diceShow_3;               // 17

    public AudioClip _dicePlay_normal;          // 18
    public AudioClip _dicePlay_gentle;          // 19
    public AudioClip _dicePlay_heavy;           // 20

    public AudioClip _one;                      // 21
    public AudioClip _two;                      // 22
    public AudioClip _three;                    // 23
    public AudioClip _four;                     // 24
    public AudioClip _five;                     // 25
    public AudioClip _six;                      // 26

    public AudioClip _triple_one;               // 27
    public AudioClip _triple_two;               // 28
    public AudioClip _triple_three;             // 29
    public AudioClip _triple_four;              // 30
    public AudioClip _triple_five;              // 31 
    public AudioClip _triple_six;               // 32 

    public AudioClip _chipMove;                 // 33
    public AudioClip _coinCollect;              // 34

    public AudioClip _TopBarClickOpen;          // 35
    public AudioClip _TopBarClickClose;         // 36

    public AudioClip _youWin;                   // 37
    public AudioClip _bigAndMegaWin;            // 38

    [HideInInspector]
    public AudioClip m_clipBgm;
    /// <summary>
    /// The volume Update fades music up to, also used for immediate BGM and restored after a dice
    /// result.
    /// </summary>
    public readonly float DEF_BGM_VOLUME = 0.8f;

    /// <summary>
    /// Holds only the most recent DelayPlay coroutine, so StopSound and OnDestroy stop that one;
    /// earlier scheduled plays are not tracked in this field.
    /// </summary>
    IEnumerator m_delay = null;
    IEnumerator m_delay2 = null;

    /// <summary>
    /// DateTime ticks (100 ns units) when the pending wait was set, and its length in seconds; zero
    /// ticks means no wait is pending.
    /// </summary>
    long m_lSetWaitTime;
    float m_fWaitTime;

    void Start()
    {
        _bGetBGMLouder = false;
        _iBGMSetCount = 0;
    }

    bool _bGetBGMLouder;
    int _iBGMSetCount;


    void Update()
    {
        // The volume rises by 0.1 on every 40th frame, starting with the frame the fade begins, so
        // from 0 it takes about eight steps, roughly 280 frames, to reach 0.8; the duration
        // depends on frame rate.
        if (_bGetBGMLouder == true)
        {
            if (_iBGMSetCount % 40 == 0)
            {
                setVolume(igamingslib.SoundManager.Instance().GetMusicVolume() + 0.1f, true);
            }



            _iBGMSetCount++;
            if (igamingslib.SoundManager.Instance().GetMusicVolume() >= DEF_BGM_VOLUME)
            {
                _bGetBGMLouder = false;
            }

        }

    }

    void OnDestroy()
    {
        if (m_delay != null)
        {
            StopCoroutine(m_delay);
            m_delay = null;
        }
    }

    /// <summary>
    /// Does nothing if the clip is null or SoundManager is absent. A negative volume, the default
    /// -1, leaves the volume as it is; otherwise the whole music or sound channel volume is set.
    /// </summary>
    public void Play(AudioClip clip, bool isBGM = false, float volume = -1) //volume 0~1
    {
        if (clip != null && igamingslib.SoundManager.Instance() != null)
        {
            if (!isBGM)
                igamingslib.SoundManager.Instance().PlaySound(clip);
            else
                igamingslib.SoundManager.Instance().PlayMusic(clip);

            if (volume >= 0)
                setVolume(volume, isBGM);
        }
    }

    /// <summary>
    /// A null clip schedules nothing; each call replaces m_delay with the new coroutine.
    /// </summary>
    public void DelayPlay(AudioClip clip, float delayTime, bool isBGM = false, float volume = -1)
    {       
        if (clip != null)
        {
            m_delay = _waitToPlay(clip, delayTime, isBGM, volume);
            StartCoroutine(m_delay);
        }
    }

    IEnumerator _waitToPlay(AudioClip clip, float delayTime, bool isBGM, float volume)
    {
        yield return new WaitForSeconds(delayTime);
        Play(clip, isBGM, volume);
        StopCoroutine(_waitToPlay(clip, delayTime, isBGM, volume));
    }

    public void setWaitPlayTime(float waitTime)
    {
        long cur_lTimeNow = System.DateTime.Now.Ticks;

        // Keeps the longer of the remaining pending wait and the new one; ticks times 1e-7 gives
        // seconds. For example, 2 s set 0.5 s ago leaves 1.5, so a new 1.0 is ignored and a new
        // 3.0 replaces it.
        if (m_lSetWaitTime == 0 || (m_fWaitTime - (cur_lTimeNow - m_lSetWaitTime) * 0.0000001) < waitTime)
        {
            m_fWaitTime = waitTime;
            m_lSetWaitTime = cur_lTimeNow;
        }

    }

    public float WaitPlay(AudioClip clip, float volume = -1) //volume 0~1
    {
        long cur_lTimeNow = System.DateTime.Now.Ticks;
        // The delay is what remains of the pending wait; the wait is then cleared and the delay
        // used is returned.
        float waitTime = (float)(m_fWaitTime - (cur_lTimeNow - m_lSetWaitTime) * 0.0000001);

        DelayPlay(clip, waitTime, false, volume);

        m_fWaitTime = 0f;
        m_lSetWaitTime = 0;
        return waitTime;
    }

    /// <summary>
    /// Stops the sound channel and the latest delayed play; music keeps playing.
    /// </summary>
    public void StopSound()
    {
        if (igamingslib.SoundManager.Instance() != null)
            igamingslib.SoundManager.Instance().StopSound(false);

        if (m_delay != null)
        {
            StopCoroutine(m_delay);
        }
    }

    public void StopMusic()
    {
        if (igamingslib.SoundManager.Instance() != null)
            igamingslib.SoundManager.Instance().RemoveMusic();
    }


    /// <summary>
    /// Index of the next track in BGM_NORMAL, advanced and wrapped by PlayBGM(bool).
    /// </summary>
    int BGMIndex;
    public void PlayBGM(int index)
    {
    }

    public void PlayBGM(bool isImmediatelyMaxLoud)
    {
        // With an empty list nothing plays and the fade flag is left unchanged.
        if (BGMIndex < BGM_NORMAL.Count)
        {
            m_clipBgm = BGM_NORMAL[BGMIndex];

            if (isImmediatelyMaxLoud == true)
                Play(m_clipBgm, true, DEF_BGM_VOLUME);
            else
                Play(m_clipBgm, true, 0);

            _bGetBGMLouder = !isImmediatelyMaxLoud;
            _iBGMSetCount = 0;

            BGMIndex++;
            if (BGMIndex >= BGM_NORMAL.Count)
                BGMIndex = 0;
        }
    }

    public void setVolume(float value, bool isBGM)
    {
        if (isBGM)
            igamingslib.SoundManager.Instance().SetMusicVolume(value);
        else
            igamingslib.SoundManager.Instance().SetSoundVolume(value);
    }

    /// <summary>
    /// Sets the music or sound channel volume after the delay, through a coroutine kept in
    /// m_delay2.
    /// </summary>
    public void delaySetVolume(float delayTime, float value, bool isBGM)
    {
        m_delay2 = _waitToSetVolume(delayTime, value, isBGM);
        StartCoroutine(m_delay2);
    }
    public IEnumerator _waitToSetVolume(float delayTime, float value, bool isBGM)
    {
        yield return new WaitForSeconds(delayTime);

        if (isBGM)
            igamingslib.SoundManager.Instance().SetMusicVolume(value);
        else
            igamingslib.SoundManager.Instance().SetSoundVolume(value);
    }

    int _iRotateSoundIndex;
    public void PlayStageRotateSound()
    {
        
    }


    // ------------------------------- 骰子有關 ----------------------
    public void PlayDiceShowSound()
    {
        // The int overload of Random.Range excludes the upper bound, so the value is 1, 2 or 3.
        int _iRandRotateInt = Random.Range(1, 4);
        if(_iRandRotateInt == 1)
        {
            Play(_diceShow_1);
        }
        else if (_iRandRotateInt == 2)
        {
            Play(_diceShow_2);
        }
        else if (_iRandRotateInt == 3)
        {
            Play(_diceShow_3);
        }
        else
        {
            Play(_diceShow_3);
        }
    }

    public void PlayDiceResultSound(int diceNum)
    {
           // The digits of a three-digit result, for example 352 gives 3, 5 and 2.
           int h = diceNum / 100;
           int t = ((diceNum - h * 100) / 10);
           int o = (diceNum - h * 100) % 10;

           List<int> list = new List<int>(){ h, t, o };
           list.Sort();

           // A triple, for example 444, plays one triple clip after 1 s. Otherwise the sorted
           // faces are announced at 1.0, 1.8 and 2.6 s, so 352 plays two, three and five. In both
           // cases music returns to DEF_BGM_VOLUME after 1 s.
           if (h == t && t == o)
           {
               delaySetVolume(1.0f, DEF_BGM_VOLUME, true);
               if(h == 1)
               {
                   DelayPlay(_triple_one, 1.0f);
               }
               else if (h == 2)
               {
                   DelayPlay(_triple_two, 1.0f);
               }
               else if (h == 3)
               {
                   DelayPlay(_triple_three, 1.0f);
               }
               else if (h == 4)
               {
                   DelayPlay(_triple_four, 1.0f);
               }
               else if (h == 5)
               {
                   DelayPlay(_triple_five, 1.0f);
               }
               else if (h == 6)
               {
                   DelayPlay(_triple_six, 1.0f);
               }
           }
           else
           {
               delaySetVolume(1.0f, DEF_BGM_VOLUME, true);
               // 音效是 one~six 剛好數字順序一樣
               _waitToPlayDiceResultSound(list[0], 1.0f);
               _waitToPlayDiceResultSound(list[1], 1.8f);
               _waitToPlayDiceResultSound(list[2], 2.6f);
           }

           
    }

    
    public void _waitToPlayDiceResultSound(int num, float delayTime)
    {
        // Values outside 1 to 6 schedule nothing.
        if (num == 1)
        {
            DelayPlay(_one, delayTime);
        }
        else if(num == 2)
        {
            DelayPlay(_two, delayTime);
        }
        else if (num == 3)
        {
            DelayPlay(_three, delayTime);
        }
        else if(num == 4)
        {
            DelayPlay(_four, delayTime);
        }
        else if (num == 5)
        {
            DelayPlay(_five, delayTime);
        }
        else if (num == 6)
        {
            DelayPlay(_six, delayTime);
        }
    }


}
