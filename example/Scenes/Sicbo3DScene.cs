/*
 * Builds the three-dice table scene in code through Kit helpers and stores each created component
 * on the fields of the objects that use it. Build first makes the root and the sprite atlas, then
 * fills the global resource's references one part at a time: sound, bars, history, bet panel and
 * spots, result banners and main game. The order matters where one object is handed to another:
 * the spots exist before the result control points at them, and the result control exists before
 * the result state receives it. Kit.Load(root) runs only after every reference is set, and the
 * helpers State, Row and Labels each build one repeated piece and return its component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The three-dice table as its scene holds it: the main game with its four (disabled) state
    /// components, the global resources with the sound clips, the top bar with the last roll and the
    /// history button, the slot bar, the bet bar, the 50 bet spots (Bet_BIG, Bet_SINGLE_1,
    /// Bet_MATCH_1_2, Bet_SUM_4, Bet_DOUBLE_1, Bet_TRIPLE_1, Bet_TRIPLE_ALL, ...) with their chip
    /// template, the win banners, the history panel and the info page.
    /// </summary>
    public static class Sicbo3DScene
    {
        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("Sicbo3D");
            Kit.Add<iG_ScreenSleepCtrl>(Kit.Node("ScreenSleep", root));
            List<string> sprites = new List<string> { "Unit10k_a", "Unit5k_a", "Unit1k_a", "Unit500_a", "Unit100_a", "Unit50_a", "NoWin", "DiceCup", "Rate", "Money", "Particle" };
            // Each pass adds a green and a red frame name, e.g. "Frame_Green_01" and
            // "Frame_red_01" up to "_07", so the atlas gets the 11 fixed names plus 14 frames, 25
            // in all.
            for (int i = 1; i <= 7; i++) sprites.AddRange(new[] { "Frame_Green_0" + i, "Frame_red_0" + i });
            UIAtlas atlas = Kit.Atlas("Sicbo3DAtlas", sprites.ToArray());

            GameObject global = Kit.Node("GlobalResource", root);
            Sicbo3D_GlobalResource res = Kit.Add<Sicbo3D_GlobalResource>(global);
            Sicbo3D_SoundMgr snd = Kit.Add<Sicbo3D_SoundMgr>(global);
            Kit.Clips(snd, 1f, "m_clipBgm");
            snd.BGM_NORMAL = new List<AudioClip> { Kit.Clip("BGM_Normal_1"), Kit.Clip("BGM_Normal_2") };
            res._sicbo3D_SoundMgr = snd;
            res.TopBar = Kit.TopBar(root);
            res.SlotBar = Kit.SlotBar(root, 1);
            res.TimeOutChk = Kit.Node<Sicbo3D_TimeOutChk>("TimeOutChk", root);
            res._sicbo3D_WaitCountDown = Kit.Node<Sicbo3D_WaitCountDown>("WaitCountDown", root);
            res._sicbo3D_WaitCountDown.m_txtCountDown = Kit.Label("CountDown", res._sicbo3D_WaitCountDown.gameObject, "", false);
            res._sicbo3D_TopBarUIMgr = Kit.Node<Sicbo3D_TopBarUIMgr>("LastDice", root);
            // The last roll reuses the history row layout, so it has the same three dice labels,
            // two total digits and B, S and T marks as each history row.
            res._sicbo3D_TopBarUIMgr.m_lastDice = Row("LastRoll", res._sicbo3D_TopBarUIMgr.gameObject);

            res.InfoPagePanelRoot = Kit.Node("InfoPage", root, false);
            Kit.Label("InfoText", res.InfoPagePanelRoot, "Bet on the three dice: big, small, singles, pairs, sums, doubles and triples.");
            res.m_BetOddsRoot = Kit.Node("BetOdds", root, false);
            Kit.Label("OddsText", res.m_BetOddsRoot, "Big/Small 1:1, Pair 5:1, Double 10:1, Triple 180:1, Any triple 30:1");

            Sicbo3D_HistoryControl history = Kit.Node<Sicbo3D_HistoryControl>("HistoryControl", root);
            history._historyRoot = Kit.Node("History", history.gameObject);
            history.m_vecHistoryInfo = new List<Sicbo3D_HistoryInfo>();
            // Rows Row1 to Row10 are added in creation order, so index 0 of m_vecHistoryInfo is
            // Row1.
            for (int i = 1; i <= 10; i++) history.m_vecHistoryInfo.Add(Row("Row" + i, history._historyRoot));
            // Each Labels call yields exactly four labels, e.g. Hot1 to Hot4, so the hot and cold
            // numbers and their appearance counts line up index for index.
            history.m_vecHotNumber = Labels("Hot", history._historyRoot);
            history.m_vecHotNumberAppearTime = Labels("HotCount", history._historyRoot);
            history.m_vecColdNumber = Labels("Cold", history._historyRoot);
            history.m_vecColdNumberAppearTime = Labels("ColdCount", history._historyRoot);
            history.m_SmallRateNum = Kit.Label("SmallRate", history._historyRoot);
            history.m_ThreeOfKindRateNum = Kit.Label("TripleRate", history._historyRoot);
            history.m_BigRateNum = Kit.Label("BigRate", history._historyRoot);
            // Both rate bars use the same "Rate" sprite; only their node names tell them apart.
            history.m_BigRate = Kit.Sprite("BigBar", history._historyRoot, atlas, "Rate");
            history.m_ThreeOfKindRate = Kit.Sprite("TripleBar", history._historyRoot, atlas, "Rate");
            res._sicbo3D_HistoryControl = history;
            // The click handler is named by the string "HistoryBtnPress", so the compiler does not
            // check a rename of that method.
            Kit.Button("HistoryBtn", root, history, "HistoryBtnPress");

            GameObject panel = Kit.Node("BetPanel", root);
            res.BetPanelMgr = Kit.Add<Sicbo3D_BetPanelMgr>(panel);
            Sicbo3D_BetBarMgr bar = Kit.Node<Sicbo3D_BetBarMgr>("BetBar", panel);
            bar.m_txtTotalBet = Kit.Label("TotalBet", bar.gameObject, "0", false);
            bar.BetLimitRoot = Kit.Node("BetLimit", bar.gameObject);
            bar.m_txtMinBet = Kit.Label("MinBet", bar.BetLimitRoot);
            bar.m_txtMaxBet = Kit.Label("MaxBet", bar.BetLimitRoot);
            bar.m_txtCoinUnit = Kit.Label("CoinUnit", bar.gameObject);
            // Chip values run from largest to smallest, 10000 down to 50, in the same order as the
            // six Unit sprites in the atlas list, Unit10k_a to Unit50_a.
            bar.m_vecBetCentUnitBigToSmall = new List<int> { 10000, 5000, 1000, 500, 100, 50 };
            res.BetPanelMgr.m_betBarMgr = bar;

            Sicbo3D_BetBtnMgr spots = Kit.Node<Sicbo3D_BetBtnMgr>("BetSpots", panel);
            spots.m_CoinLoseMoveTarget = Kit.Node("CoinLoseTarget", spots.gameObject);
            // The lose and win targets are placed 400 local units above and below the BetSpots
            // node.
            spots.m_CoinLoseMoveTarget.transform.localPosition = new Vector3(0, 400, 0);
            spots.m_CoinWinMoveTarget = Kit.Node("CoinWinTarget", spots.gameObject);
            spots.m_CoinWinMoveTarget.transform.localPosition = new Vector3(0, -400, 0);
            // A single coin object is made here and every spot gets that same object in
            // m_BetCoinObj; its chip sprite starts as "Unit50_a", the smallest unit.
            GameObject coin = Kit.Prefab("BetCoin");
            Sicbo3D_BetCoinControl coinCtrl = Kit.Add<Sicbo3D_BetCoinControl>(coin);
            coinCtrl.m_sprBetCoin = Kit.Sprite("Coin", coin, atlas, "Unit50_a");
            coinCtrl.m_txtBetCoin = Kit.Label("Text", coin);
            spots.m_vecBetBtn = new List<Sicbo3D_BetBtnHnd>();
            // Enum.GetValues returns the values in ascending order of value, so one spot is
            // created per EM_BET_ID value in that order. Adding a value to the enum adds a spot
            // and shifts the indexes in m_vecBetBtn.
            foreach (Sicbo3DProtocol.EM_BET_ID id in Enum.GetValues(typeof(Sicbo3DProtocol.EM_BET_ID)))
            {
                // The node name drops the first "BET_ID_".Length characters, e.g. BET_ID_BIG
                // becomes Bet_BIG. A value whose name is shorter than that prefix makes Substring
                // throw.
                Sicbo3D_BetBtnHnd spot = Kit.Node<Sicbo3D_BetBtnHnd>("Bet_" + id.ToString().Substring("BET_ID_".Length), spots.gameObject);
                spot.m_BetID = id;
                spot.m_Btn = Kit.Add<UIButton>(spot.gameObject);
                spot.m_NoWinBG = Kit.Sprite("NoWin", spot.gameObject, atlas, "NoWin", false);
                spot.m_Frame = Kit.Sprite("Frame", spot.gameObject, atlas, "Frame_Green_01", false);
                spot.m_BetCoinRoot = Kit.Node("Coins", spot.gameObject);
                spot.m_BetCoinObj = coin;
                spots.m_vecBetBtn.Add(spot);
            }
            res.BetPanelMgr.m_betBtnMgr = spots;

            Sicbo3D_ResultControl result = Kit.Node<Sicbo3D_ResultControl>("ResultControl", root);
            result.m_betBtnMgr = spots;
            GameObject banner = Kit.Node("WinBanner", result.gameObject);
            result.m_bigWinMainRoot = banner;
            result.m_bigWinMainRootAnim = Kit.Add<TweenScale>(banner);
            result.m_youWinRoot = Kit.Label("YouWin", banner, "YOU WIN").gameObject;
            result.m_bigWinRoot = Kit.Label("BigWin", banner, "BIG WIN").gameObject;
            result.m_megaWinRoot = Kit.Label("MegaWin", banner, "MEGA WIN").gameObject;
            result.m_youWinNum = Kit.Add<IG_NumberAnimation>(Kit.Label("YouWinNum", banner, "0").gameObject);
            result.m_bigWinNum = Kit.Add<IG_NumberAnimation>(Kit.Label("BigWinNum", banner, "0").gameObject);
            result._megaWinParticle = Kit.Sprite("MegaParticle", banner, atlas, "Particle").gameObject;
            // The array has a fixed size of seven, and sprites Money1 to Money7 fill indexes 0 to
            // 6.
            result._bigWinMoney = new GameObject[7];
            for (int i = 0; i < 7; i++) result._bigWinMoney[i] = Kit.Sprite("Money" + (i + 1), banner, atlas, "Money").gameObject;

            GameObject main = Kit.Node("MainGame", root);
            Sicbo3D_MainGame game = Kit.Add<Sicbo3D_MainGame>(main);
            // All four states go on the same MainGame node and come back disabled from State. The
            // wait and play states also get objects created under root rather than under MainGame.
            game.m_stateWait = State<Sicbo3D_StateWait>(main);
            game.m_stateWait.m_goWaitNextRound = Kit.Label("WaitNextRound", root, "Please wait for the next round", false).gameObject;
            game.m_stateBetting = State<Sicbo3D_StateBetting>(main);
            game.m_statePlay = State<Sicbo3D_StatePlay>(main);
            game.m_statePlay.m_goDiceCup = Kit.Sprite("DiceCup", root, atlas, "DiceCup", false).gameObject;
            game.m_stateResult = State<Sicbo3D_StateResult>(main);
            // The result state reaches the spots through result.m_betBtnMgr, which holds the same
            // BetBtnMgr the bet panel holds.
            game.m_stateResult.m_resultControl = result;

            Kit.Load(root);
        }

        /// <summary>A state component, switched off until the main game enables it.</summary>
        static T State<T>(GameObject go) where T : MonoBehaviour
        {
            T state = Kit.Add<T>(go);
            // A disabled behaviour gets no Update calls, so the state stays idle until its enabled
            // flag is set true again.
            state.enabled = false;
            return state;
        }

        /// <summary>A history row: the three dice, the total in two digits, and the B, S and T marks.</summary>
        static Sicbo3D_HistoryInfo Row(string name, GameObject parent)
        {
            Sicbo3D_HistoryInfo row = Kit.Node<Sicbo3D_HistoryInfo>(name, parent);
            row.m_HistoryNum1 = Kit.Label("Dice1", row.gameObject);
            row.m_HistoryNum2 = Kit.Label("Dice2", row.gameObject);
            row.m_HistoryNum3 = Kit.Label("Dice3", row.gameObject);
            row.m_HistoryTotalNum1 = Kit.Label("Total1", row.gameObject);
            row.m_HistoryTotalNum2 = Kit.Label("Total2", row.gameObject);
            row.m_LabelB = Kit.Label("B", row.gameObject, "B", false).gameObject;
            row.m_LabelS = Kit.Label("S", row.gameObject, "S", false).gameObject;
            row.m_LabelT = Kit.Label("T", row.gameObject, "T", false).gameObject;
            return row;
        }

        /// <summary>
        /// Creates labels named prefix plus 1 to 4 under parent and returns them in that order; the
        /// count is fixed at four for every caller.
        /// </summary>
        static List<UILabel> Labels(string prefix, GameObject parent)
        {
            List<UILabel> labels = new List<UILabel>();
            for (int i = 1; i <= 4; i++) labels.Add(Kit.Label(prefix + i, parent));
            return labels;
        }
    }
}
