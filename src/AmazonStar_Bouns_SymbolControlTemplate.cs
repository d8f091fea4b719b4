using UnityEngine;

/// <summary>
/// The base of the bonus symbols (totems and statues): their sprite animation, the callbacks its
/// ends raise, and the click. The UIButton on the symbol calls OnSymbolClick, so a locked (disabled)
/// button lets no pick through.
/// </summary>
public abstract class AmazonStar_Bouns_SymbolControlTemplate : MonoBehaviour
{
    public delegate void bounsSCCallBack();
    public bounsSCCallBack bounsSCAnimeForSpLoop;
    public bounsSCCallBack bounsSCAnimeDone;

    public AmazonStar_Bouns_GameControlTemplate m_bounsGameControl;
    //符號編號
    public int m_iID;
    public AmazonStar_UISpriteAnimation m_spriteAnimeTool;
    public AmazonStar_AnimeInfo m_animeOfPlaying;

    public virtual void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo,
        bool needCallBack = false, bool needPlay = true, int startFrame = 0, int loopTime = 0) { }

    public void OnSymbolClick()
    {
        m_bounsGameControl.OnSymbolClick(m_iID);
    }

    public void CallBackWhenForSpLoop()
    {
        if (bounsSCAnimeForSpLoop != null)
        {
            bounsSCAnimeForSpLoop();
        }
    }

    public void CallBackWhenAnimeEnd()
    {
        if (bounsSCAnimeDone != null)
        {
            bounsSCAnimeDone();
        }
    }

    public void ChangeFrame(int frame)
    {
        m_spriteAnimeTool.ChangeSprite(frame);
    }

    public void JustPlaySymbolAnime()
    {
        m_spriteAnimeTool.JustPlay();
    }

    /// <summary>
    /// Back on the first frame; it holds there unless play is set.
    /// </summary>
    public void AnimeResetToBeginning(bool play)
    {
        m_spriteAnimeTool.ResetToBeginning(false, play);
    }
}
