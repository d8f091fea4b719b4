/*
 * Builds the FunkyMonkey betting scene in code by creating nodes under one root and wiring each
 * component's fields to the widgets it drives. Every sprite the scene names is first gathered into
 * a single atlas, so any new sprite name used later in Build must also be added to that list. The
 * bet board, bottom bar, countdown, hint, history and race are each built in their own block. The
 * main controller, history and race hold references to the parts they coordinate. Small helpers
 * (Cell, Panel, Tween, Moving, Animated, Clips) give repeated widgets the same shape and defaults,
 * and Kit.Load runs on the root only after everything is attached.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// FunkyMonkey's betting table as its scene holds it: the top bar; the bet board with its 15
    /// pair cells (Pair12 .. Pair56), Bank, Tie and Player and the lights; the bottom bar with the
    /// total bet, ClearBtn and RebetBtn; the countdown, the hints and the history; the race with six
    /// monkeys, the clouds, the BTP reel and the Monkey King. With "local" it plays the fake server's
    /// rounds, without a server.
    /// </summary>
    public static class FunkyMonkeyScene
    {
        /// <summary>
        /// The order Bank, Tie, Player sets the index of each BTP cell on the board and of each
        /// bottom panel on the reel, so both lists line up by position; the names also build the
        /// Bot*_Nor/_Chose/_Win sprite names.
        /// </summary>
        static readonly string[] BTP = { "Bank", "Tie", "Player" };

        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("FunkyMonkey");
            Kit.Add<Camera>(Kit.Node("Camera", root));
            // Nineteen fixed sprite names; the loops below add 12 monkey and light names and 9 BTP
            // panel states, giving 40 in the atlas.
            List<string> sprites = new List<string> { "Bet_Nor", "Bet_Chose", "Bet_Win", "Bet_Dis", "Bet_Frame", "Coin",
                "CountDown_G_Bottom", "CountDown_R_Bottom", "Hint_BG", "Cloud", "History_bank", "History_player", "History_tie",
                "WuKong", "King_Effect", "Free_BG", "Free_Small", "Bonus_BG", "Bonus_Small" };
            // Adds Monkey01..Monkey06 and Light01_Nor..Light06_Nor; the literal "0" yields two
            // digits only because i stays below 10.
            for (int i = 1; i <= 6; i++) sprites.AddRange(new[] { "Monkey0" + i, "Light0" + i + "_Nor" });
            // Three states per BTP name, such as BotTie_Nor, BotTie_Chose and BotTie_Win; the
            // reel's panels below refer to the same strings.
            foreach (string name in BTP) sprites.AddRange(new[] { "Bot" + name + "_Nor", "Bot" + name + "_Chose", "Bot" + name + "_Win" });
            UIAtlas atlas = Kit.Atlas("FunkyMonkeyAtlas", sprites.ToArray());

            GameObject main = Kit.Node("Main", root);
            FunkyMonkey_BetPanelRecord record = Kit.Add<FunkyMonkey_BetPanelRecord>(main);
            // Local play is on only when the first argument is exactly "local"; any further
            // arguments are ignored, and args itself must not be null because its Length is read.
            record.m_bIsLocal = args.Length > 0 && args[0] == "local";
            FunkyMonkey_AudioManager audio = Kit.Add<FunkyMonkey_AudioManager>(main);
            // Kit.Frames builds 23 climb frame names, and Clips turns each one into a clip in the
            // same order.
            audio.m_vecSound_Climb = Clips(Kit.Frames("Climb_", 23));
            audio.m_vecSound_Bet = Clips("WaitAlarm", "WaitTimeOut");
            FunkyMonkey_BetMainGameCtrl ctrl = Kit.Add<FunkyMonkey_BetMainGameCtrl>(main);
            ctrl.m_TopBar = Kit.TopBar(root);

            GameObject board = Kit.Node("BetPanel", root);
            // A chained assignment, so the controller and the local variable share the one board
            // handler that the history also receives below.
            FunkyMonkey_BetPanelAllHnd allHnd = ctrl.m_BetPanelAllHnd = Kit.Add<FunkyMonkey_BetPanelAllHnd>(board);
            allHnd.m_vecBetPanelShow = new List<FunkyMonkey_BetPanelShow>();
            // Each unordered monkey pair is visited once with left < top: 5+4+3+2+1 = 15 cells, in
            // the order Pair12..Pair16, Pair23..Pair26, and so on down to Pair56.
            for (int left = 1; left < 6; left++)
                for (int top = left + 1; top <= 6; top++)
                {
                    FunkyMonkey_BetPanelShow show = Cell<FunkyMonkey_BetPanelShow>("Pair" + left + top, board, atlas);
                    show.m_iLightLeft = left;
                    show.m_iLightTop = top;
                    // The odds come from the cell's position in the list before it is added:
                    // Pair12 is index 0 and gets x5, Pair23 is index 5 and gets x10, and Pair56 is
                    // index 14 and gets x19. Reordering the loops therefore changes the payouts.
                    show.m_iOdds = 5 + allHnd.m_vecBetPanelShow.Count;
                    // The label text is fixed here from m_iOdds; changing m_iOdds later does not
                    // rewrite this text.
                    show.m_lOdds = Kit.Label("Odds", show.gameObject, "x" + show.m_iOdds);
                    allHnd.m_vecBetPanelShow.Add(show);
                }
            // The BTP cells use the same Cell helper, because the generic constraint requires
            // FunkyMonkey_BetPanelBTPShow to be a FunkyMonkey_BetPanelShow. They get no light
            // indices or odds label.
            allHnd.m_vecBetPanelBTPShow = new List<FunkyMonkey_BetPanelBTPShow>();
            allHnd.m_vecLightEft_L = new List<UISprite>();
            allHnd.m_vecLightEft_T = new List<UISprite>();
            foreach (string name in BTP)
                allHnd.m_vecBetPanelBTPShow.Add(Cell<FunkyMonkey_BetPanelBTPShow>(name, board, atlas));
            // One left and one top light per monkey, so list index i-1 belongs to monkey i, which
            // is the number a pair cell keeps in m_iLightLeft and m_iLightTop.
            for (int i = 1; i <= 6; i++)
            {
                allHnd.m_vecLightEft_L.Add(Kit.Sprite("LightL" + i, board, atlas));
                allHnd.m_vecLightEft_T.Add(Kit.Sprite("LightT" + i, board, atlas));
            }

            GameObject bar = Kit.Node("BtnBar", root);
            FunkyMonkey_BtnBarMgr btnBar = Kit.Add<FunkyMonkey_BtnBarMgr>(bar);
            btnBar.m_lBetNumLabel = Kit.Label("BetNum", bar, "0");
            // The click handler is named by a string, so renaming OnClearClick or OnRebetClick on
            // the bar manager has to be matched here.
            btnBar.m_btnClear = Kit.Button("ClearBtn", bar, btnBar, "OnClearClick");
            btnBar.m_btnRebet = Kit.Button("RebetBtn", bar, btnBar, "OnRebetClick");

            FunkyMonkey_BetCountDown count = ctrl.m_BetCountDown = Kit.Node<FunkyMonkey_BetCountDown>("CountDown", root);
            count.m_goCountDownRoot = Kit.Node("CountDownRoot", count.gameObject);
            count.m_uisCountBG = Kit.Sprite("CountBG", count.m_goCountDownRoot, atlas, "CountDown_G_Bottom");
            count.m_lCountDownNum = Kit.Label("CountNum", count.m_goCountDownRoot, "0");
            // Tween leaves a 0.5 second duration; the next line overrides it so the number pulses
            // toward scale 1.2 over one second.
            count.m_tsCountNum = Tween<TweenScale>(count.m_lCountDownNum.gameObject);
            count.m_tsCountNum.duration = 1f;
            count.m_uifCountDown_Y = PlayerLoop.MakePrefab(new GameObject("CountDown_Y")).AddComponent<UIFont>();
            count.m_uifCountDown_R = PlayerLoop.MakePrefab(new GameObject("CountDown_R")).AddComponent<UIFont>();
            count.m_bCanUseCheatTime = true;

            FunkyMonkey_HintCtrl hint = ctrl.m_HintCtrl = Kit.Node<FunkyMonkey_HintCtrl>("Hint", root);
            hint.m_goHintPanel = Kit.Node("HintPanel", hint.gameObject);
            hint.m_goHintBG = Kit.Sprite("HintBG", hint.m_goHintPanel, atlas, "Hint_BG").gameObject;
            GameObject wait = Kit.Node("WaitNext", hint.m_goHintPanel);
            Kit.Label("WaitNextText", wait, "Wait for next game");
            hint.m_lWaitNextNum = Kit.Label("WaitNextNum", wait, "0");
            // The wait hint ping-pongs toward 1.1 scale. Tween switches every tween off, so the
            // next line turns this one back on and it is the only hint tween running from load.
            hint.m_tsWaitNext = Tween<TweenScale>(wait, UITweener.Style.PingPong, 1.1f);
            hint.m_tsWaitNext.enabled = true;
            hint.m_tsPressBet = Tween<TweenScale>(Kit.Label("PressBet", hint.m_goHintPanel, "Please place your bet.").gameObject);
            // The glow sits under the press-bet label and fades between full alpha and the 0 set
            // next, back and forth.
            hint.m_taPressBet = Tween<TweenAlpha>(Kit.Sprite("PressBetGlow", hint.m_tsPressBet.gameObject, atlas, "Hint_BG").gameObject, UITweener.Style.PingPong);
            hint.m_taPressBet.to = 0f;
            hint.m_tsNoBet = Tween<TweenScale>(Kit.Label("NoBet", hint.m_goHintPanel, "No More Bet").gameObject);
            // With the helper's default end of 1.2, the "No More Bet" word shrinks from double
            // size instead of growing.
            hint.m_tsNoBet.from = new Vector3(2f, 2f, 1f);

            FunkyMonkey_HistoryAllHnd history = ctrl.m_HistoryAllHnd = Kit.Node<FunkyMonkey_HistoryAllHnd>("History", root);
            // The history gets the same board handler the controller holds, so both read one set
            // of cells.
            history.m_BetPanelAllHnd = allHnd;
            history.m_tposHistoryGrid = Tween<TweenPosition>(Kit.Node("Grid", history.gameObject));
            history.m_vecHistoryShow = new List<FunkyMonkey_HistoryShow>();
            // Six result rows; each row's FreeMonkey and Bonus sub-nodes are made with false, and
            // their labels hang under them.
            for (int i = 0; i < 6; i++)
            {
                FunkyMonkey_HistoryShow row = Kit.Node<FunkyMonkey_HistoryShow>("Row" + i, history.m_tposHistoryGrid.gameObject);
                row.m_lBetResult = Kit.Label("Pair", row.gameObject);
                row.m_lBetResultOdds = Kit.Label("Odds", row.gameObject);
                row.m_uilBTP_Result = Kit.Label("BTP", row.gameObject);
                row.m_goFreeMonkey = Kit.Node("FreeMonkey", row.gameObject, false);
                row.m_lFM_Label = Kit.Label("FM", row.m_goFreeMonkey);
                row.m_goBonusOdds = Kit.Node("Bonus", row.gameObject, false);
                row.m_uilBonusOddsNum = Kit.Label("BonusNum", row.m_goBonusOdds);
                history.m_vecHistoryShow.Add(row);
            }

            FunkyMonkey_MonkeyGameCtrl race = Kit.Node<FunkyMonkey_MonkeyGameCtrl>("Race", root);
            race.m_vecMonkey = new List<Animation>();
            for (int i = 1; i <= 6; i++)
                race.m_vecMonkey.Add(Animated(Kit.Sprite("Monkey" + i, race.gameObject, atlas, "Monkey0" + i), "Climb", 3f, "Win", 2f));
            // Both rank sprites start with an empty sprite name and the false flag; the race sets
            // which monkey they show.
            race.m_vecRankMonkey = new List<UISprite> { Kit.Sprite("Rank1", race.gameObject, atlas, "", false), Kit.Sprite("Rank2", race.gameObject, atlas, "", false) };

            UISprite cloud = Kit.Sprite("Cloud", root, atlas, "Cloud");
            FunkyMonkey_CloudInOut clouds = Kit.Add<FunkyMonkey_CloudInOut>(cloud.gameObject);
            // Clip order follows the arguments, so index 0 is In and index 1 is Out, which the
            // next two lines depend on.
            clouds.m_aniCloud = Animated(cloud, "In", 1f, "Out", 1f);
            clouds.m_anicCloud_In = clouds.m_aniCloud.clips[0];
            clouds.m_anicCloud_Out = clouds.m_aniCloud.clips[1];

            FunkyMonkey_BTP_ReelCtrl reel = race.m_BTP_ReelCtrl = Kit.Node<FunkyMonkey_BTP_ReelCtrl>("BTPReel", race.gameObject);
            reel.m_twsBTP_Word = Tween<TweenScale>(Kit.Node("Word", reel.gameObject));
            // The BTP word scales from 0.5 up to the helper's default 1.2.
            reel.m_twsBTP_Word.from = new Vector3(0.5f, 0.5f, 1f);
            // The face starts on the History_bank sprite, which the reel swaps per result.
            reel.m_BTP_Sprite = Kit.Sprite("Face", reel.m_twsBTP_Word.gameObject, atlas, "History_bank");
            reel.m_vecBTP_BotPanel = new List<FunkyMonkey_BotPanelCtrl>();
            foreach (string name in BTP)
            {
                FunkyMonkey_BotPanelCtrl panel = Kit.Node<FunkyMonkey_BotPanelCtrl>("Bot" + name, reel.gameObject);
                // The normal and chosen sprite names are stored so the panel can switch its
                // background between them by name; both must exist in the atlas list above.
                panel.m_sBG_NameNor = "Bot" + name + "_Nor";
                panel.m_sBG_NameChose = "Bot" + name + "_Chose";
                panel.m_uisBG = Kit.Sprite("BG", panel.gameObject, atlas, panel.m_sBG_NameNor);
                panel.m_goWinBGEffect = Kit.Sprite("WinBG", panel.gameObject, atlas, "Bot" + name + "_Win", false).gameObject;
                // The win background ping-pongs its alpha, but it stays switched off until the
                // panel starts it.
                panel.m_twaWinEffect = Tween<TweenAlpha>(panel.m_goWinBGEffect, UITweener.Style.PingPong);
                reel.m_vecBTP_BotPanel.Add(panel);
            }

            race.m_MonkeyKingCtrl = MonkeyKing(race.gameObject, atlas);
            // Runs only once every component and reference above is in place.
            Kit.Load(root);
        }

        /// <summary>
        /// Builds the Monkey King under the race: WuKong's four-clip animation, the effect
        /// animation, the FREE MONKEY and BONUS panels with their tweened numbers, and the two
        /// small badges.
        /// </summary>
        static FunkyMonkey_MonkeyKingCtrl MonkeyKing(GameObject parent, UIAtlas atlas)
        {
            FunkyMonkey_MonkeyKingCtrl king = Kit.Node<FunkyMonkey_MonkeyKingCtrl>("MonkeyKing", parent);
            UISprite wuKong = Kit.Sprite("WuKong", king.gameObject, atlas, "WuKong");
            king.m_goWuKong = wuKong.gameObject;
            king.m_aniMonkeyKingAni = Animated(wuKong, "Wander", 2f, "Wreck", 4f, "Idle1", 1f, "Shoot", 1.5f);
            // The range [..2] copies only Wander and Wreck; Idle1 and Shoot stay reachable only
            // through the Animation's own clip array.
            king.m_vecMonkeyKingAniClip = new List<AnimationClip>(king.m_aniMonkeyKingAni.clips[..2]);
            Animation effect = Animated(Kit.Sprite("KingEffect", king.gameObject, atlas, "King_Effect"), "Effect", 2f);
            king.m_vecMonkeyKingEffectAni = new List<Animation> { effect };
            // A copy of the effect's single clip list, so the list and the animation start with
            // the same one clip.
            king.m_vecMonkeyKingEffectAniClip = new List<AnimationClip>(effect.clips);

            king.m_goSpecialWinPanel = Kit.Node("SpecialWin", king.gameObject);
            king.m_goFreeUIRR = Kit.Node("FreeRR", king.m_goSpecialWinPanel);
            // The Free panel sits one level deeper, under FreeRR, while the Bonus panel hangs
            // directly under SpecialWin.
            king.m_goFreeMonkeyUIRoot = Panel("Free", king.m_goFreeUIRR, atlas, "FREE MONKEY", out king.m_tsFreeMonkeyUIRoot,
                out king.m_tsFreeMonkeyBG, out king.m_tpFreeMonkeyBG, out king.m_tsFreeMonkeyWord, out king.m_tpFreeMonkeyWord);
            king.m_uilFreeMonkeyNum1 = Kit.Label("FreeNum1", king.m_goFreeMonkeyUIRoot, "0");
            // Each number gets both a scale and a position tween; Moving returns the scale tween
            // and sets the position tween through out.
            king.m_tsFreeMonkeyNum1 = Moving(king.m_uilFreeMonkeyNum1, out king.m_tpFreeMonkeyNum1);
            king.m_uilFreeMonkeyNum2 = Kit.Label("FreeNum2", king.m_goFreeMonkeyUIRoot, "0");
            king.m_tsFreeMonkeyNum2 = Moving(king.m_uilFreeMonkeyNum2, out king.m_tpFreeMonkeyNum2);

            king.m_goBonusUIRoot = Panel("Bonus", king.m_goSpecialWinPanel, atlas, "BONUS", out king.m_tsBonusUIRoot,
                out king.m_tsBonusBG, out king.m_tpBonusBG, out king.m_tsBonusWord, out king.m_tpBonusWord);
            // Starts showing "x3" until the round sets the bonus odds.
            king.m_uilBonusOdds = Kit.Label("BonusOdds", king.m_goBonusUIRoot, "x3");
            king.m_tsBonusOdds = Moving(king.m_uilBonusOdds, out king.m_tpBonusOdds);

            // The two small badges sit directly under the king node, outside SpecialWin.
            king.m_goFreeSmall = Kit.Sprite("FreeSmall", king.gameObject, atlas, "Free_Small").gameObject;
            king.m_goBonusSmall = Kit.Sprite("BonusSmall", king.gameObject, atlas, "Bonus_Small").gameObject;
            return king;
        }

        /// <summary>A panel of the Monkey King's show: its root, background and word, each tweened.</summary>
        static GameObject Panel(string name, GameObject parent, UIAtlas atlas, string word, out TweenScale root,
            out TweenScale bg, out TweenPosition bgMove, out TweenScale wordScale, out TweenPosition wordMove)
        {
            GameObject go = Kit.Node(name + "Root", parent);
            // The root scale tween drives the whole panel; its background and word below each
            // carry their own scale and position tweens.
            root = Tween<TweenScale>(go);
            // The sprite name is name + "_BG", so Free and Bonus read Free_BG and Bonus_BG, both
            // present in the atlas list.
            bg = Moving(Kit.Sprite(name + "BG", go, atlas, name + "_BG"), out bgMove);
            wordScale = Moving(Kit.Label(name + "Word", go, word), out wordMove);
            return go;
        }

        /// <summary>An odds cell: its button and background, stake, win frame and coin stack.</summary>
        static T Cell<T>(string name, GameObject board, UIAtlas atlas) where T : FunkyMonkey_BetPanelShow
        {
            // Builds the cell node with T attached, then its background button, stake label, outer
            // frame, glow tween and coin stack under it.
            T show = Kit.Node<T>(name, board);
            // No target is given for the button here, so any click handling must come from the
            // cell component.
            show.m_uibBetBG = Kit.Button("BG", show.gameObject, null);
            // The background sprite sits on the button's own node; only its atlas is set, and the
            // sprite name is left for the cell to choose.
            show.m_uisBetBG = Kit.Add<UISprite>(show.m_uibBetBG.gameObject);
            show.m_uisBetBG.atlas = atlas;
            show.m_lUserBet = Kit.Label("UserBet", show.gameObject, "0");
            show.m_goOutFrame = Kit.Sprite("OutFrame", show.gameObject, atlas, "Bet_Frame", false).gameObject;
            // The glow under the outer frame ping-pongs toward 1.05 scale, a gentler pulse than
            // the default 1.2.
            show.m_twsWinScale = Tween<TweenScale>(Kit.Sprite("Glow", show.m_goOutFrame, atlas, "Bet_Frame").gameObject, UITweener.Style.PingPong, 1.05f);
            GameObject coins = Kit.Node("Coins", show.gameObject);
            show.m_aniCoinDrop = Animated(coins, "CoinDrop", 0.3f);
            show.m_vecCoin = new List<GameObject>();
            // Five coin sprites, each made with the false flag, which the cell shows as its stake
            // grows.
            for (int i = 0; i < 5; i++) show.m_vecCoin.Add(Kit.Sprite("Coin" + i, coins, atlas, "Coin", false).gameObject);
            return show;
        }

        /// <summary>A tween as the inspector leaves it: switched off until a script starts it.</summary>
        static T Tween<T>(GameObject go, UITweener.Style style = UITweener.Style.Once, float to = 1.2f) where T : UITweener
        {
            // Every tween is added switched off with a 0.5 s duration and the given style, and
            // callers override what they need afterwards. Only TweenScale gets an end value here,
            // (to, to, 1), so alpha and position tweens keep their component defaults.
            T tween = go.AddComponent<T>();
            tween.style = style;
            tween.duration = 0.5f;
            tween.enabled = false;
            if (tween is TweenScale scale) scale.to = new Vector3(to, to, 1f);
            return tween;
        }

        /// <summary>
        /// Puts a position tween and a scale tween on the widget's own node, both off by default.
        /// </summary>
        static TweenScale Moving(Component widget, out TweenPosition position)
        {
            position = Tween<TweenPosition>(widget.gameObject);
            return Tween<TweenScale>(widget.gameObject);
        }

        /// <summary>An Animation with clips given as name, length pairs; the first is its clip.</summary>
        static Animation Animated(Component on, params object[] clips) { return Animated(on.gameObject, clips); }
        /// <summary>
        /// Reads the arguments in pairs, a name and a length; an odd trailing name is dropped by
        /// the integer division. At least one pair is required, because clips[0] is read. Lengths
        /// must be boxed floats such as 3f, since unboxing a boxed int to float throws
        /// InvalidCastException.
        /// </summary>
        static Animation Animated(GameObject on, params object[] clips)
        {
            Animation ani = on.AddComponent<Animation>();
            ani.clips = new AnimationClip[clips.Length / 2];
            for (int i = 0; i < ani.clips.Length; i++) ani.clips[i] = new AnimationClip((string)clips[2 * i], (float)clips[2 * i + 1]);
            // The first pair becomes the default clip, as in Climb for the monkeys and Wander for
            // the king.
            ani.clip = ani.clips[0];
            return ani;
        }

        /// <summary>
        /// Keeps the order of the names, so a sound's index matches its place in the argument list.
        /// </summary>
        static List<AudioClip> Clips(params string[] names)
        {
            List<AudioClip> clips = new List<AudioClip>();
            foreach (string name in names) clips.Add(Kit.Clip(name));
            return clips;
        }
    }
}
