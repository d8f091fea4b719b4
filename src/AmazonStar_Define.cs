using UnityEngine;

/// <summary>
/// One sprite animation of the art: the atlas it is in, its frame name prefix, its frame range in
/// the prefix's sorted sprite list, its key frame (-1 none) and where it is drawn.
/// </summary>
public class AmazonStar_AnimeInfo
{
    public int m_indexOfAtlasOfAnime;
    public string m_strOfAnimePrefix;
    public int m_intOfMinOfAnimeFrame;
    public int m_intOfMaxOfAnimeFrame;
    public int m_spFrame;
    public Vector3 m_position;
    public string m_animeName;

    /// <summary>
    /// Frames are named name + "_00", "_01", ... so the prefix is the name and an underscore.
    /// </summary>
    public AmazonStar_AnimeInfo(int indexOfAtlas, string name, int frameCount, int spFrame, Vector3 position)
    {
        m_indexOfAtlasOfAnime = indexOfAtlas;
        m_animeName = name;
        m_strOfAnimePrefix = name + "_";
        m_intOfMinOfAnimeFrame = 0;
        m_intOfMaxOfAnimeFrame = frameCount - 1;
        m_spFrame = spFrame;
        m_position = position;
    }
}

/// <summary>
/// A reel symbol: its blurred strip, fast strip, stop and win animations, and the circle sprite
/// drawn behind its win animation (empty for none).
/// </summary>
public class AmazonStar_SymbolInfo
{
    public int m_SymbolID;
    public AmazonStar_AnimeInfo m_AnimeTrunFuzzy;
    public AmazonStar_AnimeInfo m_AnimeTrunFuzzyFast;
    public AmazonStar_AnimeInfo m_AnimeTrun;
    public AmazonStar_AnimeInfo m_AnimeNormal;
    public string m_AnimeNorBG_Name;
}

public static class AmazonStar_Define
{
    public const int SYMBOL_WIZARD = 6;
    public const int SYMBOL_SUN = 7;

    public enum WheelState
    {
        WHEEL_STATE_STOP,
        WHEEL_STATE_SPING_FUZZY,
        WHEEL_STATE_SPING_FUZZY_FAST,
        WHEEL_STATE_SPING
    }

    /// <summary>
    /// The server's game states; 0 is the main game.
    /// </summary>
    public enum AS_GameState
    {
        AS_GAME_STATE_MAIN = 0,
        AS_GAME_STATE_FREE = 1,
        AS_GAME_STATE_BOUNS = 2
    }

    /// <summary>
    /// Places of stage three in BounsGame_SymbolAnime, after the places Define.AnimeList names.
    /// </summary>
    public enum BounsGame_AnimeIndex
    {
        BOUNES_ANIMINDEX_BG_3_STATUE01 = 22,
        BOUNES_ANIMINDEX_BG_3_STATUE05 = 24,
        BOUNES_ANIMINDEX_BG_3_DIAMOND = 26,
        BOUNES_ANIMINDEX_SYMBOL_WORLD = 27
    }

    //frog, monkey, alligator, leopard, python, eagle, wizard (wild), sun (scatter)
    static readonly string[] SymbolNames = { "Frog", "Monkey", "Alligator", "Leopard", "Python", "Eagle", "Wizard", "Sun" };

    /// <summary>
    /// The main game's animations, all in symbol atlas 0. The wizard's and the sun's big effects sit
    /// where the effect control reads them (18, 23, 35, 36, 38); the other places hold, symbol by
    /// symbol, its blurred strip, fast strip, stop and win animations, and 34 and 37 stay empty.
    /// </summary>
    public static readonly AmazonStar_AnimeInfo[] SlotGame_SymbolAnime = new AmazonStar_AnimeInfo[39];
    public static readonly AmazonStar_SymbolInfo[] SlotGame_SymbolInfo = new AmazonStar_SymbolInfo[SymbolNames.Length];

    static AmazonStar_Define()
    {
        SlotGame_SymbolAnime[18] = new AmazonStar_AnimeInfo(0, "WizardBig", 8, -1, Vector3.zero);
        SlotGame_SymbolAnime[23] = new AmazonStar_AnimeInfo(0, "SunBig", 8, -1, Vector3.zero);
        SlotGame_SymbolAnime[35] = new AmazonStar_AnimeInfo(0, "SunRays", 6, -1, Vector3.zero);
        SlotGame_SymbolAnime[36] = new AmazonStar_AnimeInfo(0, "SunGlow", 6, -1, Vector3.zero);
        SlotGame_SymbolAnime[38] = new AmazonStar_AnimeInfo(0, "WizardCast", 6, -1, Vector3.zero);
        int place = 0;
        for (int i = 0; i < SymbolNames.Length; i++)
        {
            AmazonStar_SymbolInfo info = new AmazonStar_SymbolInfo();
            info.m_SymbolID = i;
            // The strips move on to the next symbol at their key frame; a stop plays from its key
            // frame to its last frame.
            info.m_AnimeTrunFuzzy = PutSlotGameAnime(ref place, new AmazonStar_AnimeInfo(0, SymbolNames[i] + "Fuzzy", 6, 3, Vector3.zero));
            info.m_AnimeTrunFuzzyFast = PutSlotGameAnime(ref place, new AmazonStar_AnimeInfo(0, SymbolNames[i] + "Fast", 4, 2, Vector3.zero));
            info.m_AnimeTrun = PutSlotGameAnime(ref place, new AmazonStar_AnimeInfo(0, SymbolNames[i] + "Stop", 6, 3, Vector3.zero));
            info.m_AnimeNormal = PutSlotGameAnime(ref place, new AmazonStar_AnimeInfo(0, SymbolNames[i] + "Win", 10, -1, Vector3.zero));
            // The sun has no circle behind it.
            info.m_AnimeNorBG_Name = i == SYMBOL_SUN ? string.Empty : "Circle" + SymbolNames[i];
            SlotGame_SymbolInfo[i] = info;
        }
    }

    static AmazonStar_AnimeInfo PutSlotGameAnime(ref int place, AmazonStar_AnimeInfo anime)
    {
        while (SlotGame_SymbolAnime[place] != null)
        {
            place++;
        }
        SlotGame_SymbolAnime[place] = anime;
        return anime;
    }

    /// <summary>
    /// The bonus stages' animations, all in bonus atlas 0, in the order of Define.AnimeList and then
    /// BounsGame_AnimeIndex. The statues' animations carry the statue's place.
    /// </summary>
    public static readonly AmazonStar_AnimeInfo[] BounsGame_SymbolAnime = MakeBounsGameAnime();

    static AmazonStar_AnimeInfo[] MakeBounsGameAnime()
    {
        float[] x2 = { -423f, -197f, 197f, 423f };
        float[] x3 = { -197f, 197f };
        AmazonStar_AnimeInfo[] table = new AmazonStar_AnimeInfo[28];
        for (int i = 0; i < 4; i++)
        {
            table[(int)Define.AnimeList.GameOneAnime_Totam1Loop + i] = new AmazonStar_AnimeInfo(0, "Totem" + (i + 1) + "Glow", 8, -1, Vector3.zero);
            // The break sound is picked by the "TotemBroke_" prefix.
            table[(int)Define.AnimeList.GameOneAnime_Totam1Break + i] = new AmazonStar_AnimeInfo(0, "TotemBroke_" + (i + 1), 6, -1, Vector3.zero);
            table[(int)Define.AnimeList.GameBouns02_Statue1Loop + i] = new AmazonStar_AnimeInfo(0, "Statue" + (i + 1) + "Loop", 6, -1, new Vector3(x2[i], 0f, 0f));
            table[(int)Define.AnimeList.GameBounsShowWinCountOne + i] = new AmazonStar_AnimeInfo(0, "Statue" + (i + 1) + "Win", 6, -1, new Vector3(x2[i], 20f, 0f));
            table[(int)Define.AnimeList.GameBounsGameOverAnimeOne + i] = new AmazonStar_AnimeInfo(0, "Statue" + (i + 1) + "Monster", 6, -1, new Vector3(x2[i], 20f, 0f));
        }
        table[(int)Define.AnimeList.GameOneAnime_GateOpen] = new AmazonStar_AnimeInfo(0, "Gate1Open", 8, -1, Vector3.zero);
        table[(int)Define.AnimeList.GameBouns02_OpenGate] = new AmazonStar_AnimeInfo(0, "Gate2Open", 8, -1, Vector3.zero);
        for (int i = 0; i < 2; i++)
        {
            table[(int)BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_STATUE01 + i] = new AmazonStar_AnimeInfo(0, "BigStatue" + (i + 1) + "Open", 6, -1, new Vector3(x3[i], 0f, 0f));
            table[(int)BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_STATUE05 + i] = new AmazonStar_AnimeInfo(0, "BigStatue" + (i + 1) + "Monster", 6, -1, new Vector3(x3[i], 20f, 0f));
        }
        table[(int)BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_DIAMOND] = new AmazonStar_AnimeInfo(0, "GoldFlow", 8, -1, Vector3.zero);
        table[(int)BounsGame_AnimeIndex.BOUNES_ANIMINDEX_SYMBOL_WORLD] = new AmazonStar_AnimeInfo(0, "World", 2, -1, Vector3.zero);
        return table;
    }
}

/// <summary>
/// The bonus stages' names for their animation places, stage numbers and pick results.
/// </summary>
public static class Define
{
    public enum AnimeList
    {
        GameOneAnime_Totam1Loop = 0,
        GameOneAnime_Totam1Break = 4,
        GameOneAnime_GateOpen = 8,
        GameBouns02_Statue1Loop = 9,
        GameBounsShowWinCountOne = 13,
        GameBounsGameOverAnimeOne = 17,
        GameBouns02_OpenGate = 21
    }

    /// <summary>
    /// The bonus stages after the first (index 0), as indices of the stage controls.
    /// </summary>
    public enum BonusType
    {
        SelectAnimal = 1,
        SpinAndWin = 2
    }

    /// <summary>
    /// A pick's result in a stage's list; 31 is an unopened symbol. 32 to 34 are wins.
    /// </summary>
    public enum SelectAnimalResultList
    {
        Result_Statue1 = 32,
        Result_Statue3 = 34,
        Reslut_NextStage = 35,
        Result_Monster = 36
    }
}

/// <summary>
/// The stages' music numbers in the bonus music list.
/// </summary>
public static class Constant
{
    public const int BounsGameType_Bouns01 = 0;
    public const int BounsGameType_Bouns02 = 1;
}
