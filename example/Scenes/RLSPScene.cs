/*
 * Builds the roulette scene in code: the main game with its betting state, then a UI manager that
 * receives every sub-manager and panel it coordinates. The 157 table areas and 37 track buttons
 * come from the BetBtn helper, which gives each its numeric id. The bet bar's chip buttons are
 * indexed in step with their unit values. The history, reward, result, wheel and info parts are
 * each attached and handed to the UI manager before Kit.Load runs on the root.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The roulette table as its scene holds it: the main controller with the betting state (enabled
    /// at load), the UI registry with its sounds, the top bar, the banners, the 157 bet areas
    /// (AreaN; the client's type ranges: 0-36 numbers, 37-96 splits, 97-110 trios and streets,
    /// 111-133 corners, 134-144 six lines, 145-150 dozens and columns, 151-156 even chances), the
    /// track (TrackN, one per number), the bet bar with its chips, the history panel, the reward,
    /// the tip, the wheel and the info panel.
    /// </summary>
    public static class RLSPScene
    {
        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("RLSP");
            GameObject main = Kit.Node("MainGame", root);
            RLSP_MainGame mainGame = Kit.Add<RLSP_MainGame>(main);
            // The betting state lives on the same node as the main game and is stored on it
            // directly.
            mainGame.m_stateBetting = Kit.Add<RLSP_StateBetting>(main);

            RLSP_UIMgr ui = Kit.Add<RLSP_UIMgr>(Kit.Node("UIMgr", root));
            ui.SndMgr = Kit.Add<RLSP_SoundMgr>(ui.gameObject);
            Kit.Clips(ui.SndMgr, 1.5f);
            ui.TopBar = Kit.TopBar(root);
            ui.m_goWaitNewGame = Kit.Label("WaitNewGame", root, "PLEASE WAIT FOR THE NEXT GAME", false).gameObject;
            ui.m_goNoMoreBet = Kit.Label("NoMoreBet", root, "NO MORE BETS", false).gameObject;
            // The three banners get a 0-to-1 fade from Banner; the black title background uses a
            // one-sprite atlas made just for it.
            ui.m_goPlaceWithTitle = Banner(Kit.Label("PlaceWithTitle", root, "ROULETTE - PLACE YOUR BETS", false));
            ui.m_goTitleBlackBG = Banner(Kit.Sprite("TitleBlackBG", root, Kit.Atlas("RLSPAtlas", "title_black_bg"), "title_black_bg", false));
            ui.m_goPlaceBets = Banner(Kit.Label("PlaceBets", root, "PLACE YOUR BETS", false));

            RLSP_BetBtnMgr bets = Kit.Add<RLSP_BetBtnMgr>(Kit.Node("Table", root));
            // Each area's id equals its array index, which keeps the type ranges in the summary
            // (0-36 numbers up to 151-156 even chances) valid; inserting an area shifts every
            // later range.
            bets.m_aryBetBtn = new RLSP_BetBtnHnd[157];
            for (int i = 0; i < 157; i++)
            {
                bets.m_aryBetBtn[i] = BetBtn("Area" + i, bets.gameObject, i);
                // Every area also carries an empty chip label made with the false flag.
                bets.m_aryBetBtn[i].m_txtChip = Kit.Label("Chip", bets.m_aryBetBtn[i].gameObject, "", false);
            }
            bets.m_goTrack = Kit.Node("Track", root, false);
            // Track buttons reuse ids 0-36, the same ids as the single-number areas; only the
            // array they sit in tells them apart.
            bets.m_aryTrackBtn = new RLSP_BetBtnHnd[37];
            for (int n = 0; n <= 36; n++)
                bets.m_aryTrackBtn[n] = BetBtn("Track" + n, bets.m_goTrack, n);
            ui.BetBtnMgr = bets;

            GameObject barGo = Kit.Node("BetBar", root);
            RLSP_BetBarBtnMgr bar = Kit.Add<RLSP_BetBarBtnMgr>(barGo);
            bar.m_txtTotalBet = Kit.Label("TotalBet", barGo, "0");
            bar.m_txtBetUnit = Kit.Label("BetUnit", barGo);
            bar.m_txtWin = Kit.Label("Win", barGo, "0");
            bar.m_txtBetResultMsg = Kit.Label("BetResultMsg", barGo, "", false);
            bar.m_btnReBet = Kit.Button("RebetBtn", barGo, null);
            bar.m_btnClear = Kit.Button("ClearBtn", barGo, null);
            bar.m_btnUndo = Kit.Button("UndoBtn", barGo, null);
            bar.m_btnDouble = Kit.Button("DoubleBtn", barGo, null);
            bar.m_btnConfirm = Kit.Button("ConfirmBtn", barGo, null);
            bar.m_btnTrack = Kit.Button("TrackBtn", barGo, null);
            // The track and history buttons start on their "_no" sprites.
            bar.m_btnTrack.normalSprite = "topBar_track_no";
            bar.m_btnHistory = Kit.Button("HistoryBtn", barGo, null);
            bar.m_btnHistory.normalSprite = "topBar_history_no";
            // Chip units and buttons are paired by index, so Chip1..Chip100 sit at 0..4. Adding a
            // unit here adds its button automatically.
            bar.m_aryChipUnit = new[] { 1, 5, 10, 50, 100 };
            bar.m_aryChipBtn = new UIButton[bar.m_aryChipUnit.Length];
            for (int i = 0; i < bar.m_aryChipUnit.Length; i++)
                bar.m_aryChipBtn[i] = Kit.Button("Chip" + bar.m_aryChipUnit[i], barGo, null);
            ui.BetBarBtnMgr = bar;

            GameObject historyGo = Kit.Node("History", root, false);
            // The manager lives on its own node, and the panel it controls is passed in as
            // m_goHistory.
            RLSP_HistoryMgr history = Kit.Add<RLSP_HistoryMgr>(Kit.Node("HistoryMgr", root));
            history.m_goHistory = historyGo;
            history.m_scrollView = Kit.Node<UIScrollView>("ScrollView", historyGo);
            history.m_scrollBar = Kit.Node<UIScrollBar>("ScrollBar", historyGo);
            // Twenty result labels Ball0..Ball19 live inside the scroll view, while four hot and
            // four cold labels sit directly on the panel.
            history.m_txtHistory = Labels("Ball", history.m_scrollView.gameObject, 20);
            history.m_txtHotBall = Labels("Hot", historyGo, 4);
            history.m_txtColdBall = Labels("Cold", historyGo, 4);
            ui.HistoryMgr = history;

            ui.RewardMgr = Kit.Add<RLSP_RewardMgr>(Kit.Node("RewardMgr", root));
            // The reward and tips labels hang from the root, not from their managers' nodes.
            ui.RewardMgr.m_txtReward = Kit.Label("Reward", root, "", false);
            ui.Result = Kit.Add<RLSP_ResultMgr>(Kit.Node("ResultMgr", root));
            ui.Result.m_txtTips = Kit.Label("Tips", root, "", false);
            ui.RouletteCtrl = Kit.Add<RLSP_RouletteCtrl>(Kit.Node("RouletteCtrl", root));
            ui.RouletteCtrl.m_goWheel = Kit.Node("Wheel", root, false);
            ui.RouletteCtrl.m_txtNumber = Kit.Label("Number", ui.RouletteCtrl.m_goWheel);

            GameObject infoPanel = Kit.Node("InfoPanel", root, false);
            ui.InfoHnd = Kit.Add<iG_ShowInfoHnd>(Kit.Node("Info", root));
            ui.InfoHnd.m_goInfo = infoPanel;
            // The info panel has a single page.
            ui.InfoHnd.m_vecGoPage = new List<GameObject> { Kit.Label("Page1", infoPanel, "Roulette: pays 36 / numbers covered").gameObject };
            // The return button calls onReturnClick on the info handler by name, so the string
            // must match that method.
            Kit.Button("ReturnBtn", infoPanel, ui.InfoHnd, "onReturnClick");
            Kit.Load(root);
        }

        /// <summary>
        /// Adds a fade-in from alpha 0 to 1 over 0.5 s. Unlike the other helpers, it leaves the
        /// tween as added and returns the widget's node.
        /// </summary>
        static GameObject Banner(UIWidget widget)
        {
            TweenAlpha tw = widget.gameObject.AddComponent<TweenAlpha>();
            tw.from = 0f;
            tw.to = 1f;
            tw.duration = 0.5f;
            return widget.gameObject;
        }

        /// <summary>
        /// Puts the handler and a UIButton on the same new node and gives it an id; callers choose
        /// ids so that each array index maps to the bet it stands for.
        /// </summary>
        static RLSP_BetBtnHnd BetBtn(string name, GameObject parent, int id)
        {
            RLSP_BetBtnHnd btn = Kit.Add<RLSP_BetBtnHnd>(Kit.Node(name, parent));
            btn.m_iBtnID = id;
            btn.m_btn = Kit.Add<UIButton>(btn.gameObject);
            return btn;
        }

        /// <summary>
        /// Labels are named prefix plus index, such as Hot0..Hot3, and returned in that order.
        /// </summary>
        static UILabel[] Labels(string prefix, GameObject parent, int count)
        {
            UILabel[] labels = new UILabel[count];
            for (int i = 0; i < count; i++) labels[i] = Kit.Label(prefix + i, parent);
            return labels;
        }
    }
}
