/*
 * Drives one totem's sprite animation and its sound for the first bonus stage. The owning game
 * control passes an animation entry to PlaySymbolAnime. This component loads that entry into the
 * required AmazonStar_UISpriteAnimation, chooses the break or glow sound, and chooses which end
 * callback to hand over. It then either starts the animation or leaves it paused.
 */
using System;
using UnityEngine;

/// <summary>
/// 圖騰的符號控制工具
/// </summary>
[RequireComponent(typeof(AmazonStar_UISpriteAnimation))]
public class AmazonStar_Bouns01_TotamControl : AmazonStar_Bouns_SymbolControlTemplate
{
    /// <summary>
    /// The owning stage: its bonus manager supplies the atlases and sound clips, and the stage
    /// plays the sounds.
    /// </summary>
    public AmazonStar_Bouns01_GameControl m_bouns01_GameControl;

    /// <summary>
    /// 初始化設定.
    /// </summary>
    void Awake()
    {
        // Starts with the first totem's break animation as the current entry until a real one is
        // loaded.
        m_animeOfPlaying = AmazonStar_Define.BounsGame_SymbolAnime[(int)Define.AnimeList.GameOneAnime_Totam1Break];
        m_spriteAnimeTool = GetComponent<AmazonStar_UISpriteAnimation>();
    }

    public override void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, 
        bool needCallBackWhenEndForSpLoop = false, bool needPlay = true, int startFrame = 0, int loopTime = 0) 
    {
        // Pausing first stops the old animation before its settings are replaced.
        m_spriteAnimeTool.Pause();
        m_animeOfPlaying = animeInfo;
        m_spriteAnimeTool.enabled = true;

        //播放音樂
        AudioClip sound;
        // The sound depends on the animation prefix: "TotemBroke_" animations get the break sound
        // and all others the glow sound. It plays only when needPlay is set.
        if(animeInfo.m_strOfAnimePrefix.StartsWith("TotemBroke_"))
        {
            sound = m_bouns01_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns01TotamBreak;
        }   
        else
        {
            sound = m_bouns01_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns01TotamGlow;
        }    
        if (needPlay)
        {
            m_bouns01_GameControl.PlaySound(sound);
        }

        // The flag only decides which end callback the tool receives: CallBackWhenForSpLoop when
        // it is set, CallBackWhenAnimeEnd otherwise.
        if (needCallBackWhenEndForSpLoop)
        {
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime,
                m_bouns01_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[animeInfo.m_indexOfAtlasOfAnime], animeInfo.m_strOfAnimePrefix,
                animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0,
                null, CallBackWhenForSpLoop);
        }
        else
        {
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime,
                m_bouns01_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[animeInfo.m_indexOfAtlasOfAnime], animeInfo.m_strOfAnimePrefix,
                animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0,
                null, CallBackWhenAnimeEnd);
        }

        // With needPlay false the animation stays loaded but paused, which LevelBegin uses to park
        // the totems that are waiting.
        if (!needPlay)
        {
            m_spriteAnimeTool.Pause();
            return;
        }

        // Frame 0 restarts the animation from its beginning; any other start frame resumes through
        // JustPlay.
        if (startFrame == 0)
        {
            m_spriteAnimeTool.ResetToBeginning(false, true);
        }
        else
        {
            m_spriteAnimeTool.JustPlay();
        }
    }

    void OnDestroy()
    {
        m_spriteAnimeTool = null;
        m_animeOfPlaying = null;
        bounsSCAnimeForSpLoop = null;
        bounsSCAnimeDone = null;
    }
}
