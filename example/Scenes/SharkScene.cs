/*
 * Builds the fish-and-shark scene in code. The effects overlay, fish and shark spawners, history
 * strip, betting table, result panel, sounds and debug key are each created with their atlases and
 * prefabs. Each block fills one controller's fields. The last step hands all the controllers to
 * Shark_MainGame, which is created after them so every reference already exists, and Kit.Load then
 * runs on the root.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The fish-and-shark table as its scene holds it: the stage (background, fish, sharks, history),
    /// the betting table with its 13 slots, the effects overlay, the result panel, the top bar, the
    /// sounds and the developer's cheat panel.
    /// </summary>
    public static class SharkScene
    {
        /// <summary>
        /// The node and its sprite share one name, so "Prize" and "Flash" must both exist in the
        /// given atlas; the widget is made with the false flag.
        /// </summary>
        static UISprite Flashing(string name, GameObject parent, UIAtlas atlas)
        {
            return Kit.Sprite(name, parent, atlas, name, false);
        }

        /// <summary>
        /// Adds a switched-off TweenAlpha and returns the same widget, so a call can wrap a widget
        /// constructor inline while the tween is fetched back later with GetComponent.
        /// </summary>
        static T Tweened<T>(T widget) where T : UIWidget
        {
            Kit.Add<TweenAlpha>(widget.gameObject).enabled = false;
            return widget;
        }

        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("Shark");
            Kit.Add<iG_ScreenSleepCtrl>(Kit.Node("ScreenSleep", root));
            GameObject stage = Kit.Node("Stage", root);
            Kit.Add<iG_ShakeEffect>(stage);
            // One atlas holds all overlay and table sprites; names used with it below, such as
            // "Dead" or "Gate_Open", must appear in this list.
            UIAtlas ui = Kit.Atlas("SharkUI", "TimeBG", "MsgBoard", "PlaceYourBet", "Ready", "Go", "WindowBreak",
                "Gate_Open", "Gate_Close", "Flash", "Dead", "Prize", "YouWin");

            // Effects overlay.
            Shark_EffectCtrl fx = Kit.Node<Shark_EffectCtrl>("EffectCtrl", root);
            GameObject f = fx.gameObject;
            fx.BGTexture = Kit.Texture("BG", stage);
            // Three 2×2 placeholder textures named BG0..BG2, from which the effect controller
            // picks the background.
            fx.BGChoiceArray = new Texture[] { new Texture2D(2, 2) { name = "BG0" }, new Texture2D(2, 2) { name = "BG1" }, new Texture2D(2, 2) { name = "BG2" } };
            // The black screen's alpha tween is read back from the component that Tweened just
            // added.
            fx.TABlackScreen = Tweened(Kit.Texture("BlackScreen", f)).GetComponent<TweenAlpha>();
            fx.TimeBG = Kit.Sprite("TimeBG", f, ui, "TimeBG");
            fx.TimeLabel = Kit.Label("Time", fx.TimeBG.gameObject);
            fx.RoomInfoLabel = Kit.Label("RoomInfo", f);
            fx.RoundNoLabel = Kit.Label("RoundNo", f);
            fx.BGDarkMask = Kit.Texture("DarkMask", f, false);
            fx.MsgBoard = Kit.Sprite("MsgBoard", f, ui, "MsgBoard", false);
            fx.PlaceYourBet = Kit.Sprite("PlaceYourBet", f, ui, "PlaceYourBet", false);
            fx.BetSentMsg = Kit.Label("BetSentMsg", f, "", false);
            fx.WaitNextMsg = Kit.Label("WaitNextMsg", f, "", false);
            fx.WaitNextTimeBG = Kit.Sprite("WaitNextTimeBG", f, ui, "TimeBG", false);
            fx.WaitNextTime = Kit.Label("WaitNextTime", f, "", false);
            fx.MinBetBG = Kit.Texture("MinBetBG", f, false);
            fx.MinBetInfo = Kit.Label("MinBetInfo", f, "", false);
            fx.ReadyGoObj1 = Kit.Sprite("Ready", f, ui, "Ready", false);
            fx.ReadyGoObj2 = Kit.Sprite("Go", f, ui, "Go", false);
            // 24 frame names, 8 from each of three break sequences, joined into one atlas.
            UIAtlas rush = Kit.Atlas("SharkBreak", Kit.Concat(Kit.Frames("sharkbreak1_", 8), Kit.Frames("sharkbreak2_", 8), Kit.Frames("sharkbreak3_", 8)));
            // The rush-out sprite starts on the "sharkbreak1_00" frame name, and the sprite
            // animation steps through the atlas from there.
            fx.SharkRushOutAni = Kit.Add<iG_UISpriteAnimation>(Kit.Sprite("SharkRushOut", f, rush, "sharkbreak1_00", false).gameObject);
            fx.WindowBreak = Kit.Sprite("WindowBreak", f, ui, "WindowBreak", false);
            fx.BackGroundNoLabel = Kit.Label("BGNo", f);
            fx.FrameNumLabel = Kit.Label("FrameNum", f);
            fx.ResultFishLabel = Kit.Label("ResultFishInfo", f);
            fx.ResultSharkLabel = Kit.Label("ResultSharkInfo", f);
            fx.ResultSharkOdds = Kit.Label("SharkOdds", f);
            fx.RankLabel = Kit.Label("Rank", f);

            // Fish and sharks.
            List<string> fishFrames = new List<string>();
            // Eight fish kinds with 8 frames each: 64 names in one atlas shared by every spawned
            // fish.
            for (int k = 0; k < 8; k++) fishFrames.AddRange(Kit.Frames("Fish" + k + "_", 8));
            GameObject fish = Kit.Prefab("Fish");
            Kit.Add<UISprite>(fish).atlas = Kit.Atlas("Fishes", fishFrames.ToArray());
            Kit.Add<iG_UISpriteAnimation>(fish);
            Kit.Add<Shark_FoodInstance>(fish);
            Shark_FoodInstanceCtrl food = Kit.Node<Shark_FoodInstanceCtrl>("FoodCtrl", stage);
            food.FoodListParent = Kit.Node("Fishes", stage).transform;
            // The food controller spawns copies of this prefab under the Fishes node.
            food.Food = fish;

            // 12 swim plus 49 eat frames, 61 names used by every shark atlas.
            string[] sharkFrames = Kit.Concat(Kit.Frames("Shark_Swim_", 12), Kit.Frames("Shark_Eat_", 49));
            Shark_SharkCtrl sharks = Kit.Node<Shark_SharkCtrl>("SharkCtrl", stage);
            // Four atlases with identical frame names, so a shark can switch atlas by index
            // without changing its frame names; the prefab starts on index 0.
            sharks.SharkAtlas = new UIAtlas[] { Kit.Atlas("SharkNormal", sharkFrames), Kit.Atlas("SharkSilver", sharkFrames), Kit.Atlas("SharkGold", sharkFrames), Kit.Atlas("SharkKing", sharkFrames) };
            sharks.SharkPrefab = Kit.Prefab("Shark");
            Kit.Add<UISprite>(sharks.SharkPrefab).atlas = sharks.SharkAtlas[0];
            Kit.Add<iG_UISpriteAnimation>(sharks.SharkPrefab);
            Kit.Add<Shark_SharkInstance>(sharks.SharkPrefab);
            sharks.SharkListParent = Kit.Node("Sharks", stage).transform;

            // History strip.
            List<string> hsNames = new List<string> { "Circle_Orange", "Circle_Blue", "Circle_Green", "CircleFirst_Yellow", "CircleFirst_Blue", "CircleFirst_Green", "Board_Yellow", "Board_Blue", "Board_Green", "HistorySmall_10" };
            for (int k = 0; k < 13; k++) hsNames.Add("HistoryBig_" + k);
            for (int k = 0; k < 8; k++) hsNames.Add("HistorySmall_" + k);
            UIAtlas hsAtlas = Kit.Atlas("History", hsNames.ToArray());
            GameObject hsItem = Kit.Prefab("HistoryItem");
            Shark_HistoryItem hs = Kit.Add<Shark_HistoryItem>(hsItem);
            // Each history item has a main slot and two carry slots, each built from a board, a
            // background and a symbol sprite.
            hs.MainBoard = Kit.Sprite("MainBoard", hsItem, hsAtlas);
            hs.MainBackGround = Kit.Sprite("MainBackGround", hsItem, hsAtlas);
            hs.MainSymbol = Kit.Sprite("MainSymbol", hsItem, hsAtlas);
            hs.Carry1_Board = Kit.Sprite("Carry1_Board", hsItem, hsAtlas);
            hs.Carry1_BackGround = Kit.Sprite("Carry1_BackGround", hsItem, hsAtlas);
            hs.Carry1_Symbol = Kit.Sprite("Carry1_Symbol", hsItem, hsAtlas);
            hs.Carry2_Board = Kit.Sprite("Carry2_Board", hsItem, hsAtlas);
            hs.Carry2_BackGround = Kit.Sprite("Carry2_BackGround", hsItem, hsAtlas);
            hs.Carry2_Symbol = Kit.Sprite("Carry2_Symbol", hsItem, hsAtlas);
            Shark_HistoryCtrl history = Kit.Node<Shark_HistoryCtrl>("HistoryCtrl", stage);
            history.HsScrollView = Kit.Node<UIScrollView>("History", stage);
            history.HsItemListParent = Kit.Node("HistoryGrid", history.HsScrollView.gameObject).transform;
            history.HsItemPrefab = hsItem;

            // Betting table: fish 0-7 in a row, the kinds 8-9 and the gates 10-12 below.
            Shark_BetPanelCtrl panel = Kit.Node<Shark_BetPanelCtrl>("BetPanel", root);
            GameObject p = panel.gameObject;
            panel.TopBar = Kit.TopBar(root);
            panel.BetItemList = new List<Shark_BetItem>();
            for (int i = 0; i < 13; i++)
            {
                GameObject go = Kit.Node("BetItem" + i, p);
                // Fish slots 0-7 sit in a row at y -180, 100 apart from x -350 (slot 7 at 350);
                // slots 8-12 sit at y -270, 150 apart from x -300 (slot 12 at 300).
                go.transform.localPosition = i < 8 ? new Vector3(-350 + 100 * i, -180, 0) : new Vector3(-300 + 150 * (i - 8), -270, 0);
                Shark_BetItem item = Kit.Add<Shark_BetItem>(go);
                panel.BetItemList.Add(item);
                item.BetBtn = Kit.Add<UIButton>(go);
                // Betting starts locked, and the same holds for the three table buttons below.
                item.BetBtn.isEnabled = false;
                item.BetNum = Kit.Label("Bet", go);
                item.OddsNum = Kit.Label("Odds", go);
                item.RecordNum = Kit.Label("Record", go);
                item.CommonInfo = Kit.Label("Common", go);
                item.DeadMask = Kit.Sprite("Dead", go, ui, "Dead", false);
                item.PrizeBoard = Flashing("Prize", go, ui);
                // Only slots 10-12, the gates, get a gate sprite and a shark flash; the fish and
                // kind slots stop here.
                if (i < 10) continue;
                item.Gate = Kit.Sprite("Gate", go, ui, "Gate_Open");
                item.SharkFlash = Flashing("Flash", go, ui);
            }
            panel.BetClearBtn = Kit.Button("ClearBtn", p, null);
            panel.BetRangeBtn = Kit.Button("RangeBtn", p, null);
            panel.BetRebetBtn = Kit.Button("RebetBtn", p, null);
            // A chained assignment that sets all three buttons to false at once.
            panel.BetClearBtn.isEnabled = panel.BetRangeBtn.isEnabled = panel.BetRebetBtn.isEnabled = false;
            panel.BetRatioLabel = Kit.Label("BetRatio", p);
            panel.BetRangeNum = Kit.Label("BetRange", p);
            panel.BetTotalNum = Kit.Label("BetTotal", p, "0");
            panel.WinTotalNum = Kit.Label("WinTotal", p, "0");
            Kit.Add<IG_NumberAnimation>(panel.WinTotalNum.gameObject);
            // The message background and label each carry a switched-off alpha tween, and the
            // label also starts fully transparent.
            panel.BetMsgBG = Tweened(Kit.Texture("BetMsgBG", p, false));
            panel.BetMsgLabel = Tweened(Kit.Label("BetMsg", p, "", false));
            panel.BetMsgLabel.alpha = 0f;

            // Result and You Win.
            Shark_WinCtrl win = Kit.Node<Shark_WinCtrl>("WinCtrl", root);
            // The result panel is made with the false flag, and the You Win sprite sits outside it
            // on the controller node.
            win.ResultPanel = Kit.Node("Result", win.gameObject, false);
            List<string> results = new List<string>();
            for (int k = 0; k < 8; k++) results.Add("Result_Fish" + k);
            for (int k = 0; k < 6; k++) results.Add("Result_Shark" + k);
            // Eight fish and six shark result sprites share one atlas.
            UIAtlas resultAtlas = Kit.Atlas("Result", results.ToArray());
            win.ResultFish = Kit.Sprite("ResultFish", win.ResultPanel, resultAtlas);
            win.ResultShark = Kit.Sprite("ResultShark", win.ResultPanel, resultAtlas);
            win.YouWin = Kit.Sprite("YouWin", win.gameObject, ui, "YouWin", false);
            win.YouWinNum = Kit.Add<IG_NumberAnimation>(Kit.Label("YouWinNum", win.YouWin.gameObject, "0").gameObject);

            Shark_SoundMgr sound = Kit.Node<Shark_SoundMgr>("SoundMgr", root);
            Kit.Clips(sound);
            // Three bet and three play background tracks, so an index picks one of three.
            sound.BGM_Bet = new[] { Kit.Clip("BGM_Bet0"), Kit.Clip("BGM_Bet1"), Kit.Clip("BGM_Bet2") };
            sound.BGM_Play = new[] { Kit.Clip("BGM_Play0"), Kit.Clip("BGM_Play1"), Kit.Clip("BGM_Play2") };
            sound.Word = new AudioClip[14];
            // Fourteen spoken words, Word0..Word13, indexed by position.
            for (int k = 0; k < 14; k++) sound.Word[k] = Kit.Clip("Word" + k);
            sound.Die = new AudioClip[8];
            // Eight death sounds, Die0..Die7, indexed by position.
            for (int k = 0; k < 8; k++) sound.Die[k] = Kit.Clip("Die" + k);

            Kit.Add<Shark_DebugKey>(Kit.Node("DebugKey", root)).m_cheatPanel = Kit.CheatPanel(root);

            // Created last so that every controller it holds already exists when its fields are
            // set.
            Shark_MainGame main = Kit.Node<Shark_MainGame>("MainGame", root);
            main.BetPanelCtrl = panel;
            main.FoodCtrl = food;
            main.SharkCtrl = sharks;
            main.HistoryCtrl = history;
            main.EffectCtrl = fx;
            main.WinCtrl = win;
            main.InfoPageObj = Kit.Node("InfoPage", root, false);
            Kit.Label("PayTable", main.InfoPageObj, "Fish pay their odds, the kind x2, a shark gate its odds.");

            // Runs only after the main game has every reference.
            Kit.Load(root);
        }
    }
}
