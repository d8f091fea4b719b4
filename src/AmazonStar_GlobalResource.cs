using UnityEngine;

/// <summary>
/// Where the game's scripts find the shared pieces: the sounds, the atlases and the platform's bars.
/// </summary>
public class AmazonStar_GlobalResource : MonoBehaviour
{
    public AmazonStar_SoundMgr SoundManager;
    //依AnimeInfo.m_indexOfAtlasOfAnime取用
    public UIAtlas[] m_atlasOfBounsGame;
    public UIAtlas[] m_atlasOfSymbol;
    public IG_SlotBar SlotBar;
    public IG_TopBar TopBar;
}
