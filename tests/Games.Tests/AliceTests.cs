/*
 * Xunit tests that play the Alice slot scene by clicking its objects while a test server runs
 * AliceGame. They check shown text, sprite names and sounds, and the requests the server received.
 * Join starts the server and waits until the spin button is usable. Enter rebuilds the scene as a
 * freshly started game, so a test can leave it, run PlayerLoop.Reset and enter again to test a
 * rejoin; server.Drop instead cuts the connection and keeps the scene. Most waits count received
 * requests through Sent, because a changed count is the surest sign that a round was spun or
 * settled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using GameServer;
using igamingslib;
using UnityEngine;
using Xunit;
using P = Alice_Protocol;

namespace Games.Tests
{
    /// <summary>The Alice game played through its scene against the server stand-in.</summary>
    public class AliceTests : SceneTest
    {
        /// <summary>
        /// Every test except Aladdin's starts here. The default 100000 is the balance the first
        /// test reads back, and the gate test passes 600 to start below the minimum.
        /// </summary>
        void Join(int money = 100000)
        {
            StartServer(new AliceGame()).StartMoney = money;
            Enter();
            WaitFor(Ready, what: "the join");
        }

        /// <summary>The game starts as in a new process: not joined yet.</summary>
        void Enter()
        {
            // Enter also runs on every rejoin after PlayerLoop.Reset, so this static flag is
            // cleared each time. If it kept its value, the rebuilt scene would start as already
            // joined.
            Alice_GameData.m_bJoinLobbyComplete = false;
            // Points the client at this test's server before the scene is built, because the scene
            // connects as it builds.
            ClientNetwork.Instance.m_iServerPort = server.Port;
            AliceScene.Build(new string[0]);
        }

        /// <summary>
        /// The game counts as ready only when the spin button both shows its normal sprite and is
        /// enabled. Waits use this to know a round has ended.
        /// </summary>
        bool Ready() { return Sprite("SpinBtn") == "SpinBtn_Normal" && GameObject.Find("SpinBtn").GetComponent<UIButton>().isEnabled; }
        static bool Shown(string name) { return GameObject.Find(name) != null; }
        /// <summary>
        /// Returns null for a missing object instead of throwing, so WaitFor conditions can poll
        /// before the object exists.
        /// </summary>
        static string Sprite(string name) { GameObject go = GameObject.Find(name); return go == null ? null : go.GetComponent<UISprite>().spriteName; }
        /// <summary>
        /// Names Cell00 to Cell14. The fever test treats indices 4, 9 and 14 as the last reel, so
        /// the cells run row by row, five to a row.
        /// </summary>
        static string[] Cells() { return Enumerable.Range(0, 15).Select(i => Sprite("Alice/Board/Cell" + i.ToString("00"))).ToArray(); }
        string Money() { return host.Text("TopBar/Money"); }
        /// <summary>
        /// Counts "joined IG_Alice" lines under the server log's lock, so that the list is not read
        /// while it is being written.
        /// </summary>
        int Joins() { lock (server.Log) return server.Log.Count(l => l.Contains("joined IG_Alice")); }
        static string LastSound() { return SoundManager.Instance().Played.Last().Key; }

        /// <summary>
        /// Bodies of every received request of this type, in arrival order. They are copied into a
        /// new list inside the lock so callers can index and count them afterwards.
        /// </summary>
        List<byte[]> Sent(int type)
        {
            lock (server.Lock) return server.Received.Where(r => r.type == type).Select(r => r.body).ToList();
        }

        /// <summary>Spins and waits until the round has settled and the next spin may start.</summary>
        void SpinRound()
        {
            // Settles are counted before the click so the wait needs exactly one more. Waiting on
            // Ready alone could pass at once, before the spin had even started.
            int settles = Sent(P.ALICE_U2G_MAIN_SETTLE_REQ).Count;
            host.Click("SpinBtn");
            WaitFor(() => Sent(P.ALICE_U2G_MAIN_SETTLE_REQ).Count == settles + 1 && Ready(), 60, "the round's end");
        }

        [Fact]
        public void JoinShowsTheServersBoardBetAndMoneyAndARejoinRecoversAnOpenFever()
        {
            Join();
            Assert.Equal("100000", Money());
            // Bet 1 gives a total bet of 15. The bet test shows bet 2 giving 30, so the total is
            // 15 times the bet.
            Assert.Equal("1", host.Text("SlotBar/Bet"));
            Assert.Equal("15", host.Text("SlotBar/TotalBet"));
            // The board shown after the join is the server's last main face, mapped through
            // SYMBOL_SPRITE.
            Assert.Equal(Alice_GameData.LastMainSymbolFace.Select(s => Alice_WheelMgr.SYMBOL_SPRITE[s]), Cells());

            // A cheat panel button. The cheat test shows such a click sending a cheat request that
            // forces the next spin, here a fever.
            host.Click("DEF_FEVER_X2");
            host.Click("SpinBtn");
            WaitFor(() => Shown("WatchBtn"), 60, "the first fever round");
            // Kept so it can be compared after the rejoin, which must restore the same win.
            string win = host.Text("SlotBar/WinMoney");
            Assert.Empty(PlayerLoop.Exceptions);

            // The player comes back later: the server still holds the fever after its first round.
            PlayerLoop.Reset();
            PlayerLoop.RealTimeScale = Scale;
            Enter();
            WaitFor(() => Shown("WatchBtn"), 10, "the recovered fever's watch");
            Assert.Equal("SpinBtn_Fever", Sprite("SpinBtn"));
            Assert.Equal(win, host.Text("SlotBar/WinMoney"));
            Assert.True(Shown("RabbitLoop01"));
            host.Click("WatchBtn");
            WaitFor(() => Sent(P.ALICE_U2G_FEVER_SPIN_REQ).Count == 2, what: "the second fever spin");
            // Fever spin bodies begin with the round as an Int32 counted from 0. So this second
            // request, the first after the rejoin, asks for round 1.
            Assert.Equal(1, BitConverter.ToInt32(Sent(P.ALICE_U2G_FEVER_SPIN_REQ)[1], 0));
        }

        [Fact]
        public void ASpinShowsItsWinLineByLineAndSettlesAndAStopClickStopsTheReelsAtOnce()
        {
            Join();
            host.Click("DEF_NFALLSAME_FT");
            host.Click("SpinBtn");
            // The win counts up line by line: 10 after the first line, 20 after the second.
            WaitFor(() => host.Text("SlotBar/WinMoney") == "10", what: "the first line");
            Assert.True(Shown("Lines/Line01"));
            Assert.Equal("number01_Light", Sprite("LineMark01/Left"));
            Assert.Equal("number02_Disable", Sprite("LineMark02/Left"));
            // The first line lights only hit boxes 05 to 09, which is the second row of five.
            Assert.Equal(new[] { "HitBox05", "HitBox06", "HitBox07", "HitBox08", "HitBox09" }, Enumerable.Range(0, 15).Select(i => "HitBox" + i.ToString("00")).Where(Shown));
            WaitFor(() => host.Text("SlotBar/WinMoney") == "20", what: "the second line");
            Assert.False(Shown("Lines/Line01"));
            WaitFor(() => Sent(P.ALICE_U2G_MAIN_SETTLE_REQ).Count == 1 && Ready(), 30, "the settle");
            Assert.Equal("150", host.Text("YouWin/YouWinMoney"));
            // 100000 − 15 total bet + 150 win = 100135.
            Assert.Equal("100135", Money());
            // The body begins with the total bet, 15, as a little-endian Int16; the bet test reads
            // 30 there when the bet is 2.
            Assert.Equal(new byte[] { 15, 0, 15, 0, 0, 0 }, Assert.Single(Sent(P.ALICE_U2G_MAIN_SPIN_REQ)));

            host.Click("DEF_NO_CHEATKEY");
            host.Click("SpinBtn");
            WaitFor(() => Sprite("SpinBtn") == "StopBtn_Normal", what: "the reels' stop");
            // Blurred cells show that the reels are still spinning when the stop is clicked.
            Assert.Contains(Alice_WheelMgr.SPRITE_BLUR, Cells());
            host.Click("SpinBtn");
            // One frame is enough for every reel to stop. After that the spin button stays
            // disabled until the settle.
            host.Wait(PlayerLoop.FrameTime);
            Assert.DoesNotContain(Alice_WheelMgr.SPRITE_BLUR, Cells());
            Assert.Equal("SpinBtn_Disable", Sprite("SpinBtn"));
            WaitFor(() => Sent(P.ALICE_U2G_MAIN_SETTLE_REQ).Count == 2 && Ready(), 30, "the settle");
        }

        [Fact]
        public void NormalCatsTurnCellsWildOneByOneWhileTheOtherReelsSpin()
        {
            Join();
            host.Click("DEF_FEATURE_BIG");
            host.Click("SpinBtn");
            WaitFor(() => Shown("NormalCat00"), what: "the first cat");
            WaitFor(() => Shown("NormalCat01"), what: "the second cat");
            WaitFor(() => Cells().Contains("Wild"), what: "the first wild");
            Assert.Contains(Alice_WheelMgr.SPRITE_BLUR, Cells());
            Assert.True(Enumerable.Range(0, 15).Any(i => Shown("BoomNormal" + i.ToString("00"))), "a burst");
            WaitFor(() => Sent(P.ALICE_U2G_MAIN_SETTLE_REQ).Count == 1 && Ready(), 60, "the settle");
            // The big feature's cats leave 6 to 8 wild cells once the round has settled.
            Assert.InRange(Cells().Count(c => c == "Wild"), 6, 8);
        }

        [Fact]
        public void TheFireCatTurnsEveryCellItDoesNotHoldIntoOneSymbol()
        {
            Join();
            host.Click("DEF_ALLSAME_M2");
            host.Click("SpinBtn");
            WaitFor(() => Shown("FireCatStart"), 30, "the fire cat's word");
            WaitFor(() => Enumerable.Range(0, 15).Any(i => Shown("HoldFrame" + i.ToString("00"))), 10, "the hold frames");
            // Every held cell shows the fire cat itself.
            Assert.All(Enumerable.Range(0, 15).Where(i => Shown("HoldFrame" + i.ToString("00"))), i => Assert.Equal("FireCat", Cells()[i]));
            WaitFor(() => Shown("FireCat01"), 30, "the fire cat");
            WaitFor(() => Sent(P.ALICE_U2G_MAIN_SETTLE_REQ).Count == 1 && Ready(), 60, "the settle");
            Assert.All(Cells(), c => Assert.Contains(c, new[] { "M2", "FireCat", "Wild" }));
            Assert.Contains("FireCat", Cells());
            string win = host.Text("SlotBar/WinMoney");
            Assert.True(int.Parse(win) >= 1200, "all 15 lines of M2 win 1200");
            Assert.Equal(win, host.Text("BigWin/BigWinMoney"));
            // 100000 − 15 for the spin = 99985, plus the win.
            Assert.Equal((99985 + int.Parse(win)).ToString(), Money());
        }

        [Fact]
        public void WinsShowTheirTierAndTheMoneyRollsToTheBalance()
        {
            Join();
            host.Click("DEF_NFALLSAME_FT");
            host.Click("SpinBtn");
            WaitFor(() => Shown("YouWin"), 30, "the plain win");
            // During the win show the balance has already lost the 15 bet but not yet gained the
            // win.
            Assert.Equal("99985", Money());
            WaitFor(() => Money() == "100135" && Ready(), 10, "the money roll");
            Assert.Equal("150", host.Text("YouWin/YouWinMoney"));
            Assert.Equal("BGM_YOUWIN", SoundManager.Instance().Music.name);

            host.Click("DEF_NFALLSAME_FA");
            SpinRound();
            // 300 shows as a middle win and 1500 as a big win, while 150 showed as a plain win.
            Assert.Equal("300", host.Text("MiddleWin/MiddleWinMoney"));
            Assert.False(Shown("YouWin"));
            host.Click("DEF_NFALLSAME_M1");
            SpinRound();
            Assert.Equal("1500", host.Text("BigWin/BigWinMoney"));
            // The two later spins cost 15 each (30) and win 300 and 1500.
            Assert.Equal((100135 - 30 + 300 + 1500).ToString(), Money());
        }

        /// <summary>The player leaves during round 7 (a round that spins by itself) and comes back.</summary>
        [Fact]
        public void TheFeverRunsItsRoundsThroughARejoinAndReturnsToTheMainGame()
        {
            Join();
            host.Click("DEF_FEVER_X2");
            host.Click("SpinBtn");
            // The rabbit on the last reel holds it, and no stop is taken then.
            WaitFor(() => Cells().Count(c => c == Alice_WheelMgr.SPRITE_BLUR) == 3, what: "the last reel's hold");
            host.Wait(0.3f);
            host.Click("SpinBtn");
            host.Wait(PlayerLoop.FrameTime);
            // The stop click during the hold changed nothing; the last reel is still spinning.
            Assert.Equal(3, Cells().Count(c => c == Alice_WheelMgr.SPRITE_BLUR));
            WaitFor(() => !Cells().Contains(Alice_WheelMgr.SPRITE_BLUR), what: "the stop");
            // The trigger board is kept because the main board must come back to it after the
            // fever.
            List<string> trigger = Cells().ToList();
            Assert.Contains("Rabbit", new[] { trigger[4], trigger[9], trigger[14] });

            WaitFor(() => Shown("WatchBtn"), 30, "the watch of round 1");
            host.Click("WatchBtn");
            WaitFor(() => Shown("NumberOddsOn0"), what: "the first number");
            Assert.Equal("G10_FG_x2_014", Sprite("NumberOddsOn0"));
            // Round 1's watch was clicked above, so only rounds 2 to 4 remain.
            ClickWatches(2);
            WaitFor(() => Sent(P.ALICE_U2G_FEVER_SPIN_REQ).Count == 7, 60, "round 7");
            Assert.Empty(PlayerLoop.Exceptions);
            PlayerLoop.Reset();
            PlayerLoop.RealTimeScale = Scale;
            Enter();
            // Round 7 was settled by the join; round 8 is spun after it.
            WaitFor(() => Sent(P.ALICE_U2G_FEVER_SETTLE_REQ).Count == AliceGame.FEVER_ROUNDS - 1 && Ready(), 60, "the fever's end");
            Assert.Equal(Enumerable.Range(0, 8), Sent(P.ALICE_U2G_FEVER_SPIN_REQ).Select(b => BitConverter.ToInt32(b, 0)));
            Assert.Equal(trigger, Cells());
            Assert.False(Shown("StageChange"));
            // The roll has ended once the top bar equals the server's balance.
            WaitFor(() => Money() == server.GetMoney("player1").ToString(), what: "the money roll");
            host.Click("DEF_NO_CHEATKEY");
            host.Click("SpinBtn");
            // Two main spins: the fever's trigger and this one.
            WaitFor(() => Sent(P.ALICE_U2G_MAIN_SPIN_REQ).Count == 2, what: "a main spin");
        }

        /// <summary>Clicks the watches of rounds first to 4 (rounds 5 to 7 spin by themselves).</summary>
        void ClickWatches(int first = 1)
        {
            // Runs to round 4 because rounds 5 to 7 need no click.
            for (int round = first; round <= 4; round++)
            {
                WaitFor(() => Shown("WatchBtn"), 30, "the watch of round " + round);
                host.Click("WatchBtn");
            }
        }

        /// <summary>The connection drops after the last round's spin, the scene staying: the round is spun
        /// again, the fever ends with its win, and the next fever runs to its end.</summary>
        [Fact]
        public void ADropInTheFeversLastRoundEndsTheFeverAndTheNextFeverRuns()
        {
            Join();
            host.Click("DEF_FEVER_X2");
            host.Click("SpinBtn");
            ClickWatches();
            // FEVER_ROUNDS spin requests mean the last round has been requested. The drop comes
            // right after it.
            WaitFor(() => Sent(P.ALICE_U2G_FEVER_SPIN_REQ).Count == AliceGame.FEVER_ROUNDS, 60, "the last round");
            server.Drop("player1");
            WaitFor(() => Sent(P.ALICE_U2G_FEVER_SETTLE_REQ).Count == AliceGame.FEVER_ROUNDS && Ready(), 60, "the fever's end");
            // Whatever was sent again after the drop, the last spin request is still round 7, the
            // last round.
            Assert.Equal(7, BitConverter.ToInt32(Sent(P.ALICE_U2G_FEVER_SPIN_REQ).Last(), 0));
            Assert.False(Shown("NumberOddsOn0"));
            WaitFor(() => Money() == server.GetMoney("player1").ToString(), what: "the money roll");

            host.Click("SpinBtn");
            // This trigger wins a line: the line is shown first, then the rabbit's cell alone.
            WaitFor(() => Enumerable.Range(0, 15).Select(i => "HitBox" + i.ToString("00")).Where(Shown).SequenceEqual(new[] { "HitBox14" }), 30, "the rabbit after the line");
            ClickWatches();
            // The second fever's settles bring the total to twice FEVER_ROUNDS.
            WaitFor(() => Sent(P.ALICE_U2G_FEVER_SETTLE_REQ).Count == 2 * AliceGame.FEVER_ROUNDS && Ready(), 60, "the next fever's end");
        }

        [Fact]
        public void BetButtonsStepTheBetAndAutoSpinSpinsUntilStopped()
        {
            Join();
            host.Click("PlusBtn");
            Assert.Equal("VOICE_INCREASE_BET", LastSound());
            host.Click("PlusBtn");
            host.Click("MinusBtn");
            Assert.Equal("VOICE_DECREASE_BET", LastSound());
            Assert.Equal("2", host.Text("SlotBar/Bet"));
            // Two raises and one lower leave bet 2, so the total bet is 2 × 15 = 30.
            Assert.Equal("30", host.Text("SlotBar/TotalBet"));

            host.Click("DEF_FEATURE_SMAL");
            host.Click("AutoSpinBtn");
            WaitFor(() => Sent(P.ALICE_U2G_MAIN_SPIN_REQ).Count == 2, 60, "two spins by themselves");
            // The bet cannot be changed while auto spin runs.
            Assert.False(GameObject.Find("PlusBtn").GetComponent<UIButton>().isEnabled);
            host.Click("AutoStopBtn");
            WaitFor(Ready, 60, "the last round's end");
            // The two extra seconds show that no third spin follows the stop.
            host.Wait(2f);
            Assert.Equal(2, Sent(P.ALICE_U2G_MAIN_SPIN_REQ).Count);
            Assert.All(Sent(P.ALICE_U2G_MAIN_SPIN_REQ), b => Assert.Equal(30, BitConverter.ToInt16(b, 0)));
        }

        [Fact]
        public void TheInfoPanelOpensAndClosesAndHomeLeavesTheGameForAFreshJoin()
        {
            Join();
            host.Click("InfoBtn");
            Assert.True(Shown("InfoPanel"));
            Assert.Equal("VOICE_CLICK_INFO", LastSound());
            host.Click("InfoPanel");
            Assert.False(Shown("InfoPanel"));
            Assert.Equal("VOICE_CANCEL_INFO", LastSound());

            host.Click("HomeBtn");
            host.Wait(0.1f);
            Assert.Equal("Lobby", Application.loadedLevelName);
            // The leave has reached the server once no session is still in a game.
            WaitFor(() => server.Sessions().All(s => s.Game == null), what: "the leave");
            Assert.Null(Alice_Join_Recv.Instance.dgSpinSettleAck);
            Assert.False(Alice_GameData.m_bJoinLobbyComplete);

            Enter();
            WaitFor(Ready, what: "the second join");
            Assert.Equal(2, Joins());
            // A second join must not add the settle handler twice, or each settle ack would be
            // handled twice.
            Assert.Single(Alice_Join_Recv.Instance.dgSpinSettleAck.GetInvocationList());
            SpinRound();
        }

        /// <summary>The connection drops three times, the scene staying: in the fever after round 2's watch (its
        /// rabbit jumps again) and in round 7 (a round that spins by itself) once its stage is shown, and after
        /// the fever.</summary>
        [Fact]
        public void MoneyPushesReachTheTopBarTheGameGoesOnAfterReconnectsInAndAfterTheFeverAndExitThemeLeaves()
        {
            Join();
            // Money pushed with false reaches the top bar at once. Money pushed with true is added
            // only after the player confirms its message.
            server.PushMoney("player1", 500, false);
            WaitFor(() => Money() == "100500", what: "the pushed money");
            server.PushMoney("player1", 7, true);
            WaitFor(() => host.Text("MessageBox/MessageText") == "LiveMoneyAdded : 7", what: "the live money's message");
            Assert.Equal("100500", Money());
            host.Click("MessageOK");
            WaitFor(() => Money() == "100507", what: "the confirmed live money");

            host.Click("DEF_FEVER_X2");
            host.Click("SpinBtn");
            WaitFor(() => Shown("WatchBtn"), 60, "the watch of round 1");
            host.Click("WatchBtn");
            WaitFor(() => Shown("WatchBtn"), 30, "the watch of round 2");
            server.Drop("player1");
            WaitFor(() => Shown("RabbitJump01"), what: "the rabbit's jump again");
            WaitFor(() => !Shown("RabbitJump01"), what: "its landing");
            // The fever shows the watch (still there from before the drop) once it has seen the landing.
            host.Wait(0.1f);
            ClickWatches(2);
            WaitFor(() => Shown("WildLoop05"), 60, "round 7's stage");
            Assert.Equal(7, Sent(P.ALICE_U2G_FEVER_SPIN_REQ).Count);
            // Slower frames: round 7 spins again only once its stage's "!" has played again.
            PlayerLoop.RealTimeScale = 1f;
            server.Drop("player1");
            // Eight spin requests: round 7 (index 6) is asked for again after the drop.
            WaitFor(() => Sent(P.ALICE_U2G_FEVER_SPIN_REQ).Count == 8, what: "round 7 again");
            PlayerLoop.RealTimeScale = Scale;
            WaitFor(() => Sent(P.ALICE_U2G_FEVER_SETTLE_REQ).Count == AliceGame.FEVER_ROUNDS - 1 && Ready(), 60, "the fever's end");
            Assert.Equal(Enumerable.Range(0, 8), Sent(P.ALICE_U2G_FEVER_SPIN_REQ).Select(b => BitConverter.ToInt32(b, 0)));
            WaitFor(() => Money() == server.GetMoney("player1").ToString(), what: "the money roll");

            // Once more in the main game (the main game and the fever each join again): the next fever
            // starts from its first round.
            int joins = Joins();
            server.Drop("player1");
            WaitFor(() => Joins() == joins + 2 && Alice_GameData.m_bJoinLobbyComplete && Ready(), what: "the joins after the reconnect");
            host.Wait(0.1f);
            host.Click("SpinBtn");
            WaitFor(() => Shown("WatchBtn"), 60, "the next fever's first watch");

            server.ExitTheme("player1");
            WaitFor(() => Application.loadedLevelName == "Lobby", what: "the return to the lobby");
            Assert.False(Alice_GameData.m_bJoinLobbyComplete);
        }

        [Fact]
        public void TheCheatPanelSendsItsCodeWhichForcesTheNextSpin()
        {
            Join();
            Assert.Equal(29, GameObject.Find("CheatPanel/Grid").transform.childCount);
            host.Click("DEF_FEVER_X3");
            WaitFor(() => Sent(P.ALICE_U2G_CHEAT_REQ).Count == 1, what: "the cheat request");
            // The DEF_FEVER_X3 button sends 8 as its cheat code.
            Assert.Equal(8, BitConverter.ToInt32(Sent(P.ALICE_U2G_CHEAT_REQ)[0], 0));
            host.Click("SpinBtn");
            WaitFor(() => Shown("WatchBtn"), 60, "the fever");
            host.Click("WatchBtn");
            WaitFor(() => Shown("Number02"), what: "the x3 number");
        }

        [Fact]
        public void ASpinOutsideTheMoneyGatesShowsTheGateMessageAndDoesNotSpin()
        {
            Join(600);
            host.Click("SpinBtn");
            // With 600 the spin is refused with the below-minimum message and no request is sent.
            Assert.Equal(GameErrorCode.instance.GetMsg(GameErrorCode.JOINGAME_MONEY_IS_BELOW_MINIMUM), host.Text("MessageBox/MessageText"));
            Assert.Equal("SpinBtn_Disable", Sprite("SpinBtn"));
            host.Click("MessageOK");
            Assert.True(Ready());

            server.ChangeMoney("player1", AliceGame.MAX_GATE);
            // Waits for the changed balance to reach the client before the next click.
            host.Wait(0.5f);
            host.Click("SpinBtn");
            Assert.Equal(GameErrorCode.instance.GetMsg(GameErrorCode.JOINGAME_MONEY_IS_ABOVE_MAXIMUM), host.Text("MessageBox/MessageText"));
            host.Click("MessageOK");
            host.Wait(0.5f);
            Assert.Empty(Sent(P.ALICE_U2G_MAIN_SPIN_REQ));
            Assert.True(Ready());

            // The refused spins leave the slot bar ready: auto spin starts.
            server.ChangeMoney("player1", 100000);
            host.Wait(0.5f);
            host.Click("AutoSpinBtn");
            WaitFor(() => Sent(P.ALICE_U2G_MAIN_SPIN_REQ).Count == 1, what: "the auto spin");
        }

        [Fact]
        public void AladdinsInfoPanelClosesOnAClickWithItsSound()
        {
            AladdinScene.Build(new string[0]);
            host.Wait(0.1f);
            Assert.True(Shown("InfoPanel"));
            host.Click("InfoPanel");
            Assert.False(Shown("InfoPanel"));
            // Closing Aladdin's panel leaves the click-info sound as the last played, while
            // Alice's close plays VOICE_CANCEL_INFO.
            Assert.Equal("VOICE_CLICK_INFO", LastSound());
        }
    }
}
