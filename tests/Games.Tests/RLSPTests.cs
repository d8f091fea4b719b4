/*
 * Plays the roulette table through its scene against a test server, one round at a time. Join
 * starts the game with a chosen table maximum and waits for the first betting banner. Bet, Draw
 * and NextRound then drive a round: chips go on by press and release, a server console command
 * closes the betting and draws a number, and the next PlaceBets banner marks the next round.
 * Assertions read labels, button states, played sounds, the server's received bet requests and the
 * money on both sides.
 */
using System;
using System.Linq;
using System.Threading;
using Example;
using GameServer;
using Gt2.Common;
using igamingslib;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    public class RLSPTests : SceneTest
    {
        /// <summary>
        /// BetTime and the theme maximum are set before StartServer reads the game; the sound log
        /// is cleared so Played.Last only sees this scene's sounds.
        /// </summary>
        void Join(int maxBet = 5000)
        {
            RLSPGame game = new RLSPGame { BetTime = 1000 };
            game.Theme.m_iMaxBet = maxBet;
            StartServer(game);
            SoundManager.Instance().Played.Clear();
            RLSPScene.Build(new string[0]);
            WaitFor(() => GameObject.Find("PlaceWithTitle") != null, what: "the first round");
        }

        /// <summary>
        /// A bet is a press followed by a release on the area; the press alone only shows the
        /// area's tip, as the limits test checks.
        /// </summary>
        void Bet(string area) { host.Press(area); host.Release(area); }
        string Chip(int area) { return host.Text("Table/Area" + area + "/Chip"); }
        string Total { get { return host.Text("BetBar/TotalBet"); } }
        string Money { get { return host.Text("TopBar/Money"); } }
        string Message { get { return host.Text("MessageBox/MessageText"); } }
        bool Enabled(string button) { return Find<UIButton>(button).isEnabled; }
        bool Shown(string name) { return GameObject.Find(name) != null; }
        /// <summary>
        /// Received is read under server.Lock, the lock every reader of that list takes in these
        /// tests.
        /// </summary>
        int BetRequests() { lock (server.Lock) return server.Received.Count(r => r.type == iG29_Join_Send.RLSP_U2G_BET_REQ); }

        /// <summary>With this wallet, a chip on area 18: the message shown (then closed).</summary>
        string Refused(int money, string chip)
        {
            // Waits until the client's own user record holds the new money, so the chip is judged
            // against it; the message is read before OK closes the box, so the next call starts
            // with no box open.
            server.ChangeMoney("player1", money);
            WaitFor(() => RouletteSP.RouletteSP_Client.Instance.m_userClient.money == money);
            host.Click(chip);
            Bet("Area18");
            string message = Message;
            host.Click("MessageOK");
            return message;
        }

        /// <summary>Closes the betting and draws n; the wheel comes in with it.</summary>
        void Draw(int n)
        {
            // Waits for the wheel label to show n, then a further 0.1 s before the caller checks
            // the outcome.
            GameServer.Program.Execute(server, new[] { "3829", "draw", n.ToString() });
            WaitFor(() => host.Text("Wheel/Number") == n.ToString(), what: "the wheel");
            host.Wait(0.1f);
        }

        /// <summary>
        /// Allows up to 30 s for the PlaceBets banner of the next round.
        /// </summary>
        void NextRound() { WaitFor(() => Shown("PlaceBets"), 30f, "the next round"); }

        [Fact]
        public void ARoundOpensWithItsBannersAndOffersRebetWhenItCan()
        {
            Join();
            Assert.True(Shown("TitleBlackBG"));
            Assert.False(Shown("WaitNewGame"));
            Assert.False(Enabled("RebetBtn"));
            Assert.Equal("100000", Money);
            Assert.Equal("VOICE_BET_START", SoundManager.Instance().Played.Last().Key);
            Assert.Equal("BGM_BET", SoundManager.Instance().Music.name);

            host.Click("Chip10");
            Bet("Area5");
            host.Click("ConfirmBtn");
            Draw(0);
            NextRound();
            Assert.False(Shown("PlaceWithTitle"));
            Assert.False(Shown("Wheel"));
            Assert.True(Enabled("RebetBtn"));

            // The money drops to 5, which is below the 10 bet last round, so Rebet stays disabled
            // in the round that follows.
            server.ChangeMoney("player1", 5);
            Draw(0);
            NextRound();
            Assert.Equal("5", Money);
            Assert.False(Enabled("RebetBtn"));
        }

        [Fact]
        public void ChipsOnSingleAreasKeepTheAreaTableAndWalletLimits()
        {
            Join(maxBet: 150);
            // Chip1 on area 145 leaves 5 on it, and a total of 5 keeps Confirm disabled, below the
            // minimum of 10 shown in the last test.
            host.Click("Chip1");
            host.Press("Area145");
            Assert.Equal("Area 145", host.Text("Tips"));
            host.Release("Area145");
            Assert.False(Shown("Tips"));
            Assert.Equal("5", Chip(145));
            Assert.False(Enabled("ConfirmBtn"));

            host.Click("Chip100");
            // The second Chip100 on 17 is not added (it stays 100), two Chip10 on 151 give 20, so
            // the total is 5 + 100 + 20 = 125 and the wallet 100000 − 125 = 99875.
            Bet("Area17");
            Bet("Area17");
            Assert.Equal("100", Chip(17));
            host.Click("Chip10");
            Bet("Area151");
            Bet("Area151");
            Assert.Equal("20", Chip(151));
            Assert.Equal("125", Total);
            Assert.Equal("99875", Money);
            Assert.True(Enabled("ConfirmBtn"));

            // While the info page is open, a bet on an area places nothing.
            host.Click("InfoBtn");
            Bet("Area18");
            Assert.Null(Chip(18));
            host.Click("ReturnBtn");

            // 125 + 50 = 175 exceeds the maximum of 150; 130 money is not enough; 50 is below the
            // game's minimum. Each refusal leaves area 18 empty and the total at 125.
            Assert.Equal("The total bet may not be more than 150.", Refused(100000, "Chip50"));
            Assert.Equal("Not enough money.", Refused(130, "Chip10"));
            Assert.Equal("Your money is below the minimum of this game.", Refused(50, "Chip1"));
            Assert.Null(Chip(18));
            Assert.Equal("125", Total);
        }

        [Fact]
        public void TrackDoubleUndoAndClearMoveTheChipsAndTheShownWallet()
        {
            Join();
            host.Click("Chip10");
            host.Click("TrackBtn");
            // Track0 puts a chip on 0 and its wheel neighbours 26, 3, 32 and 15: 5 × 10 = 50.
            Bet("Track0");
            int[] neighbours = { 26, 3, 0, 32, 15 };
            Assert.All(neighbours, a => Assert.Equal("10", Chip(a)));
            Assert.Equal("50", Total);
            // Double raises each chip to 20 (total 100, wallet 99900); Undo takes back only the
            // doubling.
            host.Click("DoubleBtn");
            Assert.All(neighbours, a => Assert.Equal("20", Chip(a)));
            Assert.Equal("99900", Money);
            Assert.Equal("SE_BET_DOUBLE", SoundManager.Instance().Played.Last().Key);
            host.Click("UndoBtn");
            Assert.All(neighbours, a => Assert.Equal("10", Chip(a)));
            Assert.Equal("99950", Money);

            // Clear refunds all 50 while Undo stays enabled, and Undo then brings the cleared
            // chips back.
            host.Click("ClearBtn");
            Assert.All(neighbours, a => Assert.Null(Chip(a)));
            Assert.Equal("0", Total);
            Assert.Equal("100000", Money);
            Assert.True(Enabled("UndoBtn"));
            Assert.False(Enabled("ConfirmBtn"));
            host.Click("UndoBtn");
            Assert.All(neighbours, a => Assert.Equal("10", Chip(a)));
            Assert.Equal("99950", Money);
        }

        [Fact]
        public void ConfirmSendsTheBetAndTheDrawBringsInTheWheelAndEndsTheState()
        {
            Join();
            host.Click("Chip100");
            Bet("Area17");
            host.Click("Chip10");
            Bet("Area151");
            host.Click("ConfirmBtn");
            WaitFor(() => BetRequests() == 1, what: "the bet request");
            // The body reads total, area list, then amounts in the same order: 110, [17, 151],
            // [100, 10].
            Command bet = new Command(0, server.Received.Last().body);
            Assert.Equal(110, bet.ReadInt32());
            Assert.Equal(new[] { 17, 151 }, bet.ReadVector<int>());
            Assert.Equal(new[] { 100, 10 }, bet.ReadVector<int>());
            Assert.False(Shown("PlaceWithTitle"));

            // Drawing 17 wins 3600, which is 36 × the 100 on area 17; the balance becomes 100000 −
            // 110 + 3600 = 103490 on the client and on the server, and the betting state is
            // disabled at NONE.
            Draw(17);
            RLSP_StateBetting state = Find<RLSP_StateBetting>("MainGame");
            Assert.False(state.enabled);
            Assert.Equal(RLSP_StateBetting.State.NONE, state.m_sStu);
            Assert.Equal("3600", host.Text("BetBar/Win"));
            Assert.Equal("103490", Money);
            Assert.Equal(103490, server.GetMoney("player1"));

            NextRound();
            // Rebet restores the last confirmed chips and their total.
            host.Click("RebetBtn");
            Assert.Equal("100", Chip(17));
            Assert.Equal("10", Chip(151));
            Assert.Equal("110", Total);
        }

        [Fact]
        public void ABetThatReachesTheTableAfterTheDrawIsRefusedAndTheWalletKept()
        {
            Join();
            host.Click("Chip10");
            Bet("Area5");
            // The draw comes while the chip is placed but not confirmed; the wait is on the server
            // log for up to 10000 ms rather than on the wheel. Exactly one bet request arrives,
            // and the wallet stays at 100000 on both sides.
            GameServer.Program.Execute(server, new[] { "3829", "draw", "5" });
            Assert.True(SpinWait.SpinUntil(() => { lock (server.Log) return server.Log.Contains("drew 5"); }, 10000), "timed out waiting for the draw");
            NextRound();
            Assert.Equal(1, BetRequests());
            Assert.Equal(("100000", 100000), (Money, server.GetMoney("player1")));
        }

        [Fact]
        public void TrackAndHistoryPanelsToggleAndTheHistoryScrollsAndBounces()
        {
            Join();
            // Track and History are exclusive panels, and each button's sprite follows its panel.
            host.Click("TrackBtn");
            Assert.True(Shown("Track"));
            Assert.Equal("topBar_track_yes", Find<UIButton>("TrackBtn").normalSprite);
            host.Click("HistoryBtn");
            Assert.False(Shown("Track"));
            iG29_RecordInfo record = RLSP_GameData.Instance.m_RecordInfo;
            // The labels mirror RLSP_GameData's record: history ball 19, hot ball 0 and cold ball
            // 3.
            Assert.Equal(record.m_vecGameHistory[19].ToString(), host.Text("History/ScrollView/Ball19"));
            Assert.Equal(record.m_vecHotBall[0].ToString(), host.Text("History/Hot0"));
            Assert.Equal(record.m_vecColdBall[3].ToString(), host.Text("History/Cold3"));

            RLSP_HistoryMgr history = Find<RLSP_HistoryMgr>("HistoryMgr");
            // One second in, the bar is near the middle; the view then dips below −30 and ends at
            // 0 with m_bShowHistory false, while the panel stays open until HistoryBtn is clicked
            // again.
            host.Wait(1f);
            Assert.InRange(history.m_scrollBar.value, 0.4f, 0.6f);
            WaitFor(() => history.m_scrollView.transform.localPosition.y < -30f, 3f, "the bounce");
            WaitFor(() => !history.m_bShowHistory, 1f, "the end of the scroll");
            Assert.Equal(0f, history.m_scrollBar.value);
            Assert.Equal(0f, history.m_scrollView.transform.localPosition.y);
            Assert.True(Shown("History"));
            host.Click("HistoryBtn");
            Assert.False(Shown("History"));
            Assert.Equal("topBar_history_no", Find<UIButton>("HistoryBtn").normalSprite);
        }

        [Fact]
        public void AConfirmBelowTheTableMinimumRefundsTheChipsAndSendsNothing()
        {
            Join();
            host.Click("Chip1");
            host.Click("TrackBtn");
            // Chip1 on Track17 puts 1 on five areas for a total of 5, below 10, so Confirm refunds
            // everything, shows the message and sends nothing through the next draw.
            Bet("Track17");
            Assert.Equal("5", Total);
            host.Click("ConfirmBtn");
            host.Wait(0.1f);
            Assert.Equal("The total bet may not be less than 10.", Message);
            Assert.Null(Chip(17));
            Assert.Equal("100000", Money);
            Draw(3);
            Assert.Equal(0, BetRequests());
        }
    }
}
