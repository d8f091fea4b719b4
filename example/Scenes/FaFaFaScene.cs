/*
 * Builds the FaFaFa scene. It first collects every sprite name into the static atlas. Under Stage
 * it then builds the reel, line, win and free-game controllers, and under root it adds the sound
 * manager, button controller and info panel. These are linked through GlobalResource before
 * MainGame and the cheat handler are added and Kit.Load runs. Animated and Banner read the static
 * atlas, so it is created before the root and before any helper call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The FaFaFa slot game as its scene holds it: 15 reel cells with their masks and gold-Fa spread
    /// strips, 18 lamps, 9 line overlays with their win labels, 15 prize boxes, the win banners and
    /// all-same words, the free game's turn-in overlay, counter and gold bats, the sounds, the top
    /// bar, the slot bar (9 lines), the info panel and the cheat panel.
    /// </summary>
    public static class FaFaFaScene
    {
        /// <summary>
        /// Eleven symbols, with Symbol_Scatter at index 10.
        /// </summary>
        static readonly string[] Symbols = { "Symbol_FaGold", "Symbol_FaSilver", "Symbol_GodTsai", "Symbol_GodFu", "Symbol_Boy",
            "Symbol_Girl", "Symbol_Drum", "Symbol_Jade", "Symbol_Cracker", "Symbol_Coin", "Symbol_Scatter" };
        static readonly string[] Words = { "Jin", "Yin", "Fa", "Fu", "Kami", "Tsai", "Shi", "Wa", "Da", "Gu", "Yu", "Pei", "Ben", "Pow", "Ton", "Gold", "Base1", "Base2" };

        static UIAtlas atlas;

        public static void Build(string[] args)
        {
            // The atlas gets 11 symbols plus 7 extras, 15 prefixes of 4 frames (60 names), 27 lamp
            // and line sprites and 18 words, 123 names in all.
            List<string> sprites = new List<string>(Symbols) { "DarkMask", "Win_Small", "Win_Middle", "Win_Big", "FGPlus10", "FGPlus20", "FGPlus50" };
            foreach (string prefix in new[] { "FakeSpin_", "Symbol_FaGold_Flash_", "Symbol_Scatter_Flash_", "Symbol_FaGold_BackToSC_", "Symbol_Scatter_Prize_",
                "Symbol_FaGold_Prize_", "Symbol_FaSilver_Prize_", "GoldBat_Appear_", "GoldBat_Fire_", "GoldFa_Spread_", "PrizeBox_", "WinParticle_",
                "AllSameEffect_", "FG_TurnIn_", "FG_Title_" })
                sprites.AddRange(Kit.Frames(prefix, 4));
            for (int i = 1; i <= 9; i++) sprites.AddRange(new[] { "Lamp_Normal_" + i, "Lamp_Light_" + i, "Line_" + i });
            foreach (string w in Words) sprites.Add("AllSameWord_" + w);
            atlas = Kit.Atlas("FaFaFaAtlas", sprites.ToArray());

            GameObject root = Kit.Root("FaFaFa");
            Kit.Add<iG_ScreenSleepCtrl>(Kit.Node("ScreenSleep", root));
            GameObject stage = Kit.Node("Stage", root);
            // A disabled ping-pong from x = -6 to 6 on the whole Stage. The win controller holds
            // it as CameraShake.
            TweenPosition shake = Kit.Add<TweenPosition>(stage);
            shake.from = new Vector3(-6, 0, 0);
            shake.to = new Vector3(6, 0, 0);
            shake.style = UITweener.Style.PingPong;
            shake.enabled = false;
            // The reel back and frame textures are kept for the free game's OrginTexture.
            UITexture back = Kit.Texture("ReelBack", stage);
            UITexture frame = Kit.Texture("ReelFrame", stage);

            FaFaFa_GameReelController reels = Kit.Node<FaFaFa_GameReelController>("Reels", stage);
            reels.ReelList = new List<GameObject>();
            reels.DarkMaskList = new List<GameObject>();
            reels.GoldFaSpreadList = new List<GameObject>();
            for (int i = 0; i < 15; i++)
            {
                // The start symbol is Symbols[(i * 7) % 10]: i = 0 gives FaGold, 1 gives Jade, 2
                // gives Boy and 3 gives FaSilver, and index 10, the scatter, never comes up. Reels
                // start active with the FakeSpin_ prefix, and masks start hidden.
                reels.ReelList.Add(Animated("Reel" + i.ToString("00"), reels.gameObject, Symbols[(i * 7) % 10], "FakeSpin_", true).gameObject);
                reels.DarkMaskList.Add(Kit.Sprite("Mask" + i.ToString("00"), reels.gameObject, atlas, "DarkMask", false).gameObject);
            }
            for (int i = 0; i < 5; i++)
                reels.GoldFaSpreadList.Add(Animated("GoldFaSpread" + i, reels.gameObject, "GoldFa_Spread_00", "GoldFa_Spread_", false).gameObject);

            FaFaFa_GameLineController lines = Kit.Node<FaFaFa_GameLineController>("Lines", stage);
            lines.mLightList = new List<UISprite>();
            lines.mLineList = new List<GameObject>();
            lines.mLineWinMoneyList = new List<UILabel>();
            lines.mPrizeBoarderList = new List<GameObject>();
            for (int i = 0; i < 18; i++)
                lines.mLightList.Add(Kit.Sprite("Lamp" + i.ToString("00"), lines.gameObject, atlas, "Lamp_Normal_" + (i % 9 + 1)));
            for (int i = 0; i < 9; i++)
            {
                // Line i uses Line_(i + 1) and starts hidden, with its win label as a child.
                GameObject line = Kit.Sprite("Line" + i, lines.gameObject, atlas, "Line_" + (i + 1), false).gameObject;
                lines.mLineList.Add(line);
                lines.mLineWinMoneyList.Add(Kit.Label("LineWin", line));
            }
            for (int i = 0; i < 15; i++)
                lines.mPrizeBoarderList.Add(Animated("Box" + i.ToString("00"), lines.gameObject, "PrizeBox_00", "PrizeBox_", false).gameObject);

            FaFaFa_GameWinController win = Kit.Node<FaFaFa_GameWinController>("Win", stage);
            win.WinDarkMask = Kit.Sprite("WinDarkMask", win.gameObject, atlas, "DarkMask", false).gameObject;
            win.WinSmallObj = Kit.Sprite("WinSmall", win.gameObject, atlas, "Win_Small", false).gameObject;
            // The small win rises from (0, -200, 0) over 0.5 s. Its to stays at the component
            // default.
            TweenPosition rise = Tween<TweenPosition>(win.WinSmallObj, 0.5f);
            rise.from = new Vector3(0, -200, 0);
            // The middle and big banners come from Banner. The three fonts are UIFont components
            // added to Kit.Prefab objects.
            win.WinMiddleObj = Banner("WinMiddle", win.gameObject, "Win_Middle");
            win.WinBigObj = Banner("WinBig", win.gameObject, "Win_Big");
            win.WinFontSmall = Kit.Prefab("WinFontSmall").AddComponent<UIFont>();
            win.WinFontMiddle = Kit.Prefab("WinFontMiddle").AddComponent<UIFont>();
            win.WinFontBig = Kit.Prefab("WinFontBig").AddComponent<UIFont>();
            win.WinNumber = Kit.Label("WinNumber", win.gameObject, "0", false).gameObject.AddComponent<IG_NumberAnimation>();
            win.WinParticleEffect = new[] { Animated("WinParticle0", win.gameObject, "WinParticle_00", "WinParticle_", false), Animated("WinParticle1", win.gameObject, "WinParticle_00", "WinParticle_", false) };
            win.AllSameWinObj = new List<GameObject>();
            // Four words start on AllSameWord_Base1. Each moves over 0.3 s toward its own anchor
            // node, AllSameWordAt0 to AllSameWordAt3, and fades in from 0.
            for (int i = 0; i < 4; i++)
            {
                GameObject word = Kit.Sprite("AllSameWord" + i, win.gameObject, atlas, "AllSameWord_Base1", false).gameObject;
                Tween<TweenTransform>(word, 0.3f).to = Kit.Node("AllSameWordAt" + i, win.gameObject).transform;
                Tween<TweenAlpha>(word, 0.3f).from = 0f;
                win.AllSameWinObj.Add(word);
            }
            win.AllSameWinEffect = Animated("AllSameEffect", win.gameObject, "AllSameEffect_00", "AllSameEffect_", false);
            win.CameraShake = shake;

            FaFaFa_FreeGame free = Kit.Node<FaFaFa_FreeGame>("FreeGame", stage);
            // OrginTexture and NewTexture are parallel: index 0 is the reel back and index 1 the
            // reel frame.
            free.OrginTexture = new[] { back, frame };
            free.NewTexture = new Texture[] { new Texture2D(2, 2) { name = "ReelBack_Free" }, new Texture2D(2, 2) { name = "ReelFrame_Free" } };
            free.FGTurnInEffect = Kit.Texture("FGTurnInEffect", free.gameObject, false).gameObject;
            free.FGTurnInObj = Kit.Texture("FGTurnIn", free.gameObject, false).gameObject;
            free.FGTurnInAni = Animated("FGTurnInAni", free.gameObject, "FG_TurnIn_00", "FG_TurnIn_", false);
            free.FGCounterObj = Kit.Label("FGCounter", free.gameObject, "Free Games", false).gameObject;
            free.FGCountNowLabel = Kit.Label("FGCountNow", free.FGCounterObj, "0");
            free.FGCountAllLabel = Kit.Label("FGCountAll", free.FGCounterObj, "0");
            free.FGCounterTitleAni = Animated("FGCounterTitle", free.FGCounterObj, "FG_Title_00", "FG_Title_", true);
            free.FGCounterBonusAddObj = Kit.Sprite("FGPlus", free.FGCounterObj, atlas, "FGPlus10").gameObject;
            // The plus sprite starts fully transparent, with a disabled 0.6 s tween from alpha 0.
            free.FGCounterBonusAddObj.GetComponent<UISprite>().alpha = 0f;
            Tween<TweenAlpha>(free.FGCounterBonusAddObj, 0.6f).from = 0f;
            free.FGGoldBatAni = new iG_UISpriteAnimation[5];
            for (int i = 0; i < 5; i++)
                free.FGGoldBatAni[i] = Animated("GoldBat" + i, free.gameObject, "GoldBat_Appear_00", "GoldBat_Appear_", false);

            FaFaFa_SoundMgr snd = Kit.Node<FaFaFa_SoundMgr>("SoundMgr", root);
            Kit.Clips(snd);
            // Clips are named from name_0 upward, for example Reel_NormalPrize_0 to _2,
            // Line_Each_0 to _4 and Win_AllSameEach_0 to _9.
            snd.Reel_NormalPrize = Clips("Reel_NormalPrize", 3);
            snd.Line_Each = Clips("Line_Each", 5);
            snd.Win_AllSameEach = Clips("Win_AllSameEach", 10);

            FaFaFa_BtnController btn = Kit.Node<FaFaFa_BtnController>("BtnController", root);
            btn.TopBar = Kit.TopBar(root);
            // The slot bar is built for 9 lines, the same count as the line overlays.
            btn.SlotBar = Kit.SlotBar(root, 9);

            GameObject info = Kit.Node("GameInfo", root, false);
            Kit.Label("GameInfoText", info, "Nine lines, paid from the left and from the right. A gold Fa on top of a reel fills it. Three scatters or more: free games.");

            // GlobalResource holds the button, reel, line and win controllers, the sound manager
            // and the info panel.
            FaFaFa_GlobalResource global = Kit.Node<FaFaFa_GlobalResource>("GlobalResource", root);
            global.BtnCtrl = btn;
            global.ReelCtrl = reels;
            global.LineCtrl = lines;
            global.WinCtrl = win;
            global.SndMgr = snd;
            global.GameInfoObj = info;

            // MainGame is added with no fields set here.
            Kit.Node<FaFaFa_MainGame>("MainGame", root);
            Kit.Node<FaFaFa_CheatKeyHnd>("CheatKey", root).m_cheatPanel = Kit.CheatPanel(root);

            Kit.Load(root);
        }

        /// <summary>A sprite with its frame animation (namePrefix), as the inspector sets it.</summary>
        static iG_UISpriteAnimation Animated(string name, GameObject parent, string sprite, string prefix, bool active)
        {
            // m_Loop is always false here, whatever active is, and m_FPS is left at its default.
            // active only decides whether the sprite starts shown.
            iG_UISpriteAnimation anim = Kit.Sprite(name, parent, atlas, sprite, active).gameObject.AddComponent<iG_UISpriteAnimation>();
            anim.m_Prefix = prefix;
            anim.m_Loop = false;
            return anim;
        }

        /// <summary>A tween as the inspector leaves it: set up but off until played.</summary>
        static T Tween<T>(GameObject go, float duration) where T : UITweener
        {
            // Added with AddComponent directly and left disabled. From and to keep the component
            // defaults unless the caller sets them.
            T tween = go.AddComponent<T>();
            tween.duration = duration;
            tween.enabled = false;
            return tween;
        }

        /// <summary>A win banner that grows in from three times its size and fades in.</summary>
        static GameObject Banner(string name, GameObject parent, string sprite)
        {
            // The banner starts hidden. Its scale tween starts at three times its size and its
            // alpha tween at 0, both lasting 0.4 s and both disabled.
            GameObject go = Kit.Sprite(name, parent, atlas, sprite, false).gameObject;
            Tween<TweenScale>(go, 0.4f).from = Vector3.one * 3f;
            Tween<TweenAlpha>(go, 0.4f).from = 0f;
            return go;
        }

        static AudioClip[] Clips(string name, int count)
        {
            // Builds count clips named name_0 to name_(count - 1).
            AudioClip[] clips = new AudioClip[count];
            for (int i = 0; i < count; i++) clips[i] = Kit.Clip(name + "_" + i);
            return clips;
        }
    }
}
