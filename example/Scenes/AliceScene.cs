/*
 * Builds the Alice slot scene in one pass. Build creates the root, a shared atlas and the Game
 * node carrying Alice_GlobalResource. It then adds each manager and fills its arrays with sprites
 * and frame animations parented under Board, root or Fever, and BuildFever does the same for the
 * fever part on the same resource object. The helpers Frames, Anim, Anims and Fade all read the
 * static s_atlas, so Build assigns it before calling any of them. Kit.Load(root) comes last, after
 * every reference is wired.
 */
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The Alice slot game as its scene holds it: the board (15 cells with their symbol animations,
    /// hit boxes, cat bursts and hold frames; 15 lines and line numbers), the cats and the fire cat's
    /// word and frames, the fever's rabbits, Alices, numbers, watch and stage change, the win panels,
    /// the info panel, the top and slot bars, the cheat panel, and the managers wired through
    /// Alice_GlobalResource. Cells are Cell00 to Cell14 by face index (row 0 at the bottom).
    /// </summary>
    public static class AliceScene
    {
        /// <summary>
        /// Static state shared by Build and every helper. It holds the atlas of the latest Build
        /// call, and Frames grows its sprite list as animations are created.
        /// </summary>
        static UIAtlas s_atlas;

        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("Alice");
            // The atlas starts with the symbol sprites, the blur and the button, line, watch,
            // black, mask and fever-wild sprites, plus the three fever multiplier frames.
            // Animation frames are appended later through Frames.
            s_atlas = Kit.Atlas("AliceAtlas", Kit.Concat(Alice_WheelMgr.SYMBOL_SPRITE, new[] { Alice_WheelMgr.SPRITE_BLUR,
                "SpinBtn_Normal", "SpinBtn_Disable", "StopBtn_Normal", "SpinBtn_Fever", "Line", "Watch", "Black", "Mask", "FeverWild",
                "G10_FG_x1_014", "G10_FG_x2_014", "G10_FG_x3_014" }));
            // Adds 45 names, number01 to number15 in each of the Light, Normal and Disable states,
            // for example "number07_Light". The line marks below start on the Normal ones.
            foreach (string kind in new[] { "Light", "Normal", "Disable" })
                for (int i = 1; i <= 15; i++) s_atlas.spriteList.Add(new UISpriteData("number" + i.ToString("00") + "_" + kind));

            Kit.Add<iG_ScreenSleepCtrl>(Kit.Node("ScreenSleep", root));
            GameObject game = Kit.Node("Game", root);
            Alice_GlobalResource res = Kit.Add<Alice_GlobalResource>(game);
            res.TopBar = Kit.TopBar(root);
            // The second argument is 15, the same count as the lines and line marks built below.
            // The start and take buttons are then hidden, leaving the spin button that SlotBtnMgr
            // dresses later.
            res.SlotBar = Kit.SlotBar(root, 15);
            res.SlotBar.m_btnStart.gameObject.SetActive(false);
            res.SlotBar.m_btnTake.gameObject.SetActive(false);

            // The board shakes as a whole.
            GameObject board = Kit.Node("Board", root);
            // Cells, symbol animations, hit boxes, lines, line marks, bursts, hold frames and the
            // mask are all parented to Board, so this one shake moves them together. The cats and
            // fever pieces under root do not shake.
            res.ShakeMgr = Kit.Add<iG_ShakeEffect>(board);
            res.WheelMgr = Kit.Add<Alice_WheelMgr>(game);
            res.WheelMgr.m_ReelSymbol = new UISprite[15];
            for (int i = 0; i < 15; i++) res.WheelMgr.m_ReelSymbol[i] = Kit.Sprite("Cell" + i.ToString("00"), board, s_atlas, Alice_WheelMgr.SPRITE_BLUR);
            res.SymbolAniMgr = Kit.Add<Alice_SymbolAniMgr>(game);
            // Fifteen looping animations all start on the Ani_M1_ prefix. The loop after them
            // registers four frames for every symbol's Ani_<symbol>_ prefix, and Frames skips
            // names already present, so any overlap is not added twice.
            res.SymbolAniMgr.m_SymbolAni = Anims("SymbolAni", board, "Ani_M1_", true, 15);
            foreach (string s in Alice_WheelMgr.SYMBOL_SPRITE) Frames("Ani_" + s + "_");
            res.HitBoxMgr = Kit.Add<Alice_HitBox>(game);
            res.HitBoxMgr.HitBoxAnimation = Anims("HitBox", board, "HitBox_", true, 15);

            GameObject lines = Kit.Node("Lines", board);
            res.ShowResult = Kit.Add<Alice_ShowResult>(game);
            res.ShowResult.LineShow = Kit.Add<Alice_LineShow>(lines);
            res.ShowResult.LineShow.Line = new GameObject[15];
            res.NumberMgr = Kit.Add<Alice_NumberMarkMgr>(game);
            res.NumberMgr.m_LineMark = new Alice_LineMark[15];
            for (int i = 0; i < 15; i++)
            {
                // Names are one-based while IDs are zero-based. For i = 0, n is "01", which gives
                // Line01 and LineMark01 with m_LineNumID 0, and both of its number sprites start
                // on number01_Normal.
                string n = (i + 1).ToString("00");
                res.ShowResult.LineShow.Line[i] = Kit.Sprite("Line" + n, lines, s_atlas, "Line", false).gameObject;
                Alice_LineMark mark = Kit.Node<Alice_LineMark>("LineMark" + n, board);
                mark.m_LineNumID = i;
                mark.m_UISprite_Left_Script = Kit.Sprite("Left", mark.gameObject, s_atlas, "number" + n + "_Normal");
                mark.m_UISprite_Right_Script = Kit.Sprite("Right", mark.gameObject, s_atlas, "number" + n + "_Normal");
                res.NumberMgr.m_LineMark[i] = mark;
            }

            res.BoomMgr = Kit.Add<Alice_BoomMgr>(game);
            // The bursts do not loop, so Anim sets them to hide at their end. There are 15 of each
            // kind, as many as the cells.
            res.BoomMgr.m_SprAniBoomNormal = Anims("BoomNormal", board, "BoomNormal_", false, 15);
            res.BoomMgr.m_SprAniBoomFire = Anims("BoomFire", board, "BoomFire_", false, 15);
            res.CatAnimationMgr = Kit.Add<Alice_CatAnimationMgr>(game);
            res.CatAnimationMgr.NormalCat = Anims("NormalCat", root, "NormalCat_", false, 2);
            // The second fire cat lasts over its bursts (1.5 s and 15 steps of 0.08 s).
            res.CatAnimationMgr.FireCat = new[] { Anim("FireCat00", root, "FireCat_", false), Anim("FireCat01", root, "FireCat_", false, 1) };

            Alice_HoldFrameMgr hold = res.HoldFrameAniMgr = Kit.Add<Alice_HoldFrameMgr>(game);
            // With the prefix "FireHold_0", each of the 15 looping hold frames starts on the
            // sprite "FireHold_000", because Anim appends "00" to the prefix.
            hold.m_HoldFrameAni = Anims("HoldFrame", board, "FireHold_0", true, 15);
            hold.m_FireHoldFrame = new GameObject[5];
            hold.m_FireFrame = new iG_UISpriteAnimation[5];
            // Five holders are created inactive, and each contains a FireFrame animation that is
            // itself active, loops and runs at 20 fps. Showing a holder is what makes its fire
            // visible.
            for (int i = 0; i < 5; i++)
            {
                hold.m_FireHoldFrame[i] = Kit.Node("FireHoldFrame" + i, board, false);
                hold.m_FireFrame[i] = Anim("FireFrame" + i, hold.m_FireHoldFrame[i], "FireFrame_", true, 20, true);
            }
            // The mask's alpha tween is added disabled with the default 0.5 s, and its from and to
            // stay at the component's defaults.
            hold.m_SprMask = Tween<TweenAlpha>(Kit.Sprite("Mask", board, s_atlas, "Mask", false).gameObject, false);
            hold.m_SprAniFireCatStart = Anim("FireCatStart", root, "FireCatStart_", false);
            hold.m_SprAniFireCatLoop = Anim("FireCatLoop", root, "FireCatLoop_", true);
            // The fire-cat loop gets a scale tween that is enabled from the start, lasts 1 s and
            // grows to 1.2 in x and y. Its from stays at the component default.
            Tween<TweenScale>(hold.m_SprAniFireCatLoop.gameObject, true, 1f).to = new Vector3(1.2f, 1.2f, 1f);

            // BuildFever needs s_atlas and res, so it runs after both exist. It fills
            // AliceJumpAniMgr, FeverNumberMgr and WatchButtonMgr.
            BuildFever(root, game, res);

            res.ChangeStageMgr = Kit.Add<Alice_ChangeStage>(game);
            res.ChangeStageMgr.StageChange = Kit.Sprite("StageChange", root, s_atlas, "Black", false).gameObject;
            // The black StageChange sprite is created inactive with an enabled 1.5 s alpha tween
            // from 1 to 0. Once it is shown, it goes from opaque to clear over 1.5 s.
            TweenAlpha black = res.ChangeStageMgr.m_TwBlackChange = Tween<TweenAlpha>(res.ChangeStageMgr.StageChange, true, 1.5f);
            black.from = 1f;
            black.to = 0f;

            res.YouWinMgr = Kit.Add<Alice_YouWinMgr>(game);
            string[] panels = { "BigWin", "MiddleWin", "YouWin" };
            res.YouWinMgr.m_WinPanel = new GameObject[3];
            res.YouWinMgr.m_WinNumber = new IG_NumberAnimation[3];
            for (int i = 0; i < 3; i++)
            {
                res.YouWinMgr.m_WinPanel[i] = Kit.Node(panels[i], root, false);
                res.YouWinMgr.m_WinNumber[i] = Kit.Add<IG_NumberAnimation>(Kit.Label(panels[i] + "Money", res.YouWinMgr.m_WinPanel[i], "0").gameObject);
                // Rolling times fall by 0.4 per panel: BigWin 1.5, MiddleWin 1.1 and YouWin about
                // 0.7.
                res.YouWinMgr.m_WinNumber[i].m_dRollingTime = 1.5 - 0.4 * i;
            }

            res.SoundMgr = Kit.Add<Alice_SoundMgr>(game);
            Kit.Clips(res.SoundMgr);

            res.SlotBtnMgr = Kit.Add<Alice_SlotBtnMgr>(game);
            res.SlotBtnMgr.m_SlotBar = res.SlotBar;
            // The spin button gets a UISprite on this atlas, starting on SpinBtn_Disable. The
            // Normal, Fever and Stop button sprites are also in the atlas built at the start.
            res.SlotBtnMgr.m_SprSpin = Kit.Add<UISprite>(res.SlotBar.m_btnSpin.gameObject);
            res.SlotBtnMgr.m_SprSpin.atlas = s_atlas;
            res.SlotBtnMgr.m_SprSpin.spriteName = "SpinBtn_Disable";

            // The info panel closes on any click.
            GameObject info = Kit.Node("InfoPanel", root, false);
            // The panel is created inactive. Alice_InfoBtn on it and MainGameMgr both hold a
            // reference to this same object.
            Kit.Label("InfoText", info, "Alice: 15 lines; the cats bring wilds and all-same, the rabbit the fever.");
            Kit.Add<Alice_InfoBtn>(info).m_Info = info;

            res.MainGameMgr = Kit.Add<Alice_MainGame>(game);
            res.MainGameMgr.m_Info = info;
            res.FeverGameMgr = Kit.Add<Alice_FeverGame>(game);
            Kit.Add<Alice_CheatKeyMgr>(game).m_cheatPanel = Kit.CheatPanel(root);
            // Loading runs only after every manager and array on res has been filled.
            Kit.Load(root);
        }

        /// <summary>
        /// Everything built here sits under a Fever node on root, outside the shaking board, and is
        /// stored on the shared res.
        /// </summary>
        static void BuildFever(GameObject root, GameObject game, Alice_GlobalResource res)
        {
            GameObject fever = Kit.Node("Fever", root);
            Alice_AliceJumpAniMgr jump = res.AliceJumpAniMgr = Kit.Add<Alice_AliceJumpAniMgr>(game);
            // There are six of each rabbit, Alice and wild animation. The jumps and starts do not
            // loop and hide at their end, while the loops and frames keep cycling.
            jump.m_RabbitJump = Anims("RabbitJump", fever, "RabbitJump_", false, 6);
            jump.m_RabbitLoop = Anims("RabbitLoop", fever, "RabbitLoop_", true, 6);
            jump.m_AliceJump = Anims("AliceJump", fever, "AliceJump_", false, 6);
            jump.m_AliceFrame = Anims("AliceFrame", fever, "AliceFrame_", true, 6);
            // Only the first Alice frame is shown at start; the other five stay inactive as Anim
            // leaves them.
            jump.m_AliceFrame[0].gameObject.SetActive(true);
            jump.m_WildStart = Anims("WildStart", fever, "WildStart_", false, 6);
            jump.m_WildLoop = Anims("WildLoop", fever, "WildLoop_", true, 6);
            jump.m_TwAliceFrameBg = new TweenPosition[6];
            jump.m_TwPosRabbitJump = new TweenPosition[6];
            for (int i = 0; i < 6; i++)
            {
                // An Alice stands on her first frame until her jump plays.
                jump.m_AliceJump[i].enabled = false;
                // Each jump also gets a disabled position tween toward (0, -150, 0). Each rabbit
                // jump and each frame background gets a disabled position tween that is kept in
                // the arrays.
                Tween<TweenPosition>(jump.m_AliceJump[i].gameObject, false).to = new Vector3(0, -150, 0);
                jump.m_TwPosRabbitJump[i] = Tween<TweenPosition>(jump.m_RabbitJump[i].gameObject, false);
                jump.m_TwAliceFrameBg[i] = Tween<TweenPosition>(Kit.Sprite("AliceFrameBg" + i, fever, s_atlas, "Mask", false).gameObject, false);
            }
            // Six Mask sprites, each with a disabled 0.5 s alpha tween from 1 to 0.
            jump.m_TwAlphaAliceFrameBgFirst = Fade("AliceFrameBgFirst", fever);
            jump.m_TwAlphaAliceFrameBg = Fade("AliceFrameBgOut", fever);
            jump.m_TwAlphaRabbitOut = Fade("RabbitOut", fever);
            jump.m_TwAlphaRabbitIn = Fade("RabbitIn", fever);
            jump.m_TwAlphaAliceIn = Fade("AliceIn", fever);
            jump.m_TwAlphaAliceOut = Fade("AliceOut", fever);

            // Each of the five rounds has its three numbers (x1 to x3) that can fly to the rabbit.
            Alice_FeverNumber number = res.FeverNumberMgr = Kit.Add<Alice_FeverNumber>(game);
            number.m_Rabbit = Kit.Sprite("Rabbit", fever, s_atlas, "Rabbit").gameObject;
            number.m_TwNumber = new TweenPosition[15];
            // The sprite cycles with i % 3 + 1. Indices 0, 3, …, 12 use G10_FG_x1_014, indices 1,
            // 4, …, 13 use x2, and indices 2, 5, …, 14 use x3, so round r owns indices 3r to 3r +
            // 2.
            for (int i = 0; i < 15; i++)
                number.m_TwNumber[i] = Tween<TweenPosition>(Kit.Sprite("Number" + i.ToString("00"), fever, s_atlas, "G10_FG_x" + (i % 3 + 1) + "_014", false).gameObject, false);
            number.m_TwPosNumber = new TweenPosition[5];
            number.m_TwScaleNumber = new TweenScale[5];
            number.m_TwScaleNumber2 = new TweenScale[5];
            number.m_Wild = new TweenAlpha[5];
            // For each round, the odds sprite starts with an empty sprite name and carries an
            // enabled position tween and an enabled scale tween. Its On twin carries a disabled
            // scale tween.
            for (int i = 0; i < 5; i++)
            {
                GameObject pos = Kit.Sprite("NumberOdds" + i, fever, s_atlas, "", false).gameObject;
                number.m_TwPosNumber[i] = Tween<TweenPosition>(pos, true);
                number.m_TwScaleNumber[i] = Tween<TweenScale>(pos, true);
                number.m_TwScaleNumber2[i] = Tween<TweenScale>(Kit.Sprite("NumberOddsOn" + i, fever, s_atlas, "", false).gameObject, false);
                // The wild's alpha tween is enabled and stored. Its position tween toward (0, 100,
                // 0) is added disabled and not stored, so it can only be reached through the
                // object.
                number.m_Wild[i] = Tween<TweenAlpha>(Kit.Sprite("FeverWild" + i, fever, s_atlas, "FeverWild", false).gameObject, true);
                Tween<TweenPosition>(number.m_Wild[i].gameObject, false).to = new Vector3(0, 100, 0);
            }

            res.WatchButtonMgr = Kit.Add<Alice_WatchButtonMgr>(game);
            // The watch button is created inactive on Fever and is given the manager along with
            // the method name onWatchClick.
            res.WatchButtonMgr.m_Watch = Kit.Button("WatchBtn", fever, res.WatchButtonMgr, "onWatchClick", false).gameObject;
            Kit.Add<UISprite>(res.WatchButtonMgr.m_Watch).spriteName = "Watch";
        }

        /// <summary>
        /// Adds the four frame names Kit.Frames gives for the prefix and skips any the atlas
        /// already has, so the 15 animations of one prefix register its frames once.
        /// </summary>
        static void Frames(string prefix)
        {
            foreach (string f in Kit.Frames(prefix, 4))
                if (s_atlas.GetSprite(f) == null) s_atlas.spriteList.Add(new UISpriteData(f));
        }

        /// <summary>An inactive animation of 4 frames; one that does not loop hides at its end.</summary>
        static iG_UISpriteAnimation Anim(string name, GameObject parent, string prefix, bool loop, int fps = 20, bool active = false)
        {
            // Frames are registered before the sprite is made, so its first sprite, prefix + "00",
            // is already in the atlas. m_bHideWhenEnd is always the inverse of loop.
            Frames(prefix);
            iG_UISpriteAnimation a = Kit.Add<iG_UISpriteAnimation>(Kit.Sprite(name, parent, s_atlas, prefix + "00", active).gameObject);
            a.m_Prefix = prefix;
            a.m_FPS = fps;
            a.m_Loop = loop;
            a.m_bHideWhenEnd = !loop;
            return a;
        }

        static iG_UISpriteAnimation[] Anims(string name, GameObject parent, string prefix, bool loop, int count)
        {
            // All animations in the array share one prefix, the default 20 fps and an inactive
            // start. Their names run name00, name01 and so on.
            iG_UISpriteAnimation[] anims = new iG_UISpriteAnimation[count];
            for (int i = 0; i < count; i++) anims[i] = Anim(name + i.ToString("00"), parent, prefix, loop);
            return anims;
        }

        static T Tween<T>(GameObject go, bool enabled, float duration = 0.5f) where T : UITweener
        {
            // Added with AddComponent directly. From and to stay at the component defaults, and
            // enabled decides whether it plays as soon as the object is active.
            T t = go.AddComponent<T>();
            t.duration = duration;
            t.enabled = enabled;
            return t;
        }

        static TweenAlpha Fade(string name, GameObject parent)
        {
            TweenAlpha fade = Tween<TweenAlpha>(Kit.Sprite(name, parent, s_atlas, "Mask").gameObject, false);
            fade.from = 1f;
            fade.to = 0f;
            return fade;
        }
    }
}
