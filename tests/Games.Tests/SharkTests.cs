/*
 * Plays the fish-and-shark table through its scene, with rounds read from the server's log and
 * received commands. Join sets short betting and result times and the start money, builds the
 * scene and waits for round 1's betting. Drawn parses the round's fish and shark from the log, Got
 * returns the stake and cheat commands the client sent, and History maps the visible result cells
 * by x position. Tests then click bet items, range, clear, rebet and debug buttons. They check
 * labels, gate and death sprites, the order of the shark show, the winnings reaching the balance
 * on both sides, and rejoining after a lost connection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Example;
using GameServer;
using Gt2.Common;
using UnityEngine;
using Xunit;
using Cmd = Shark_PkCmdType;

namespace Games.Tests
{
    /// <summary>The fish-and-shark table played through its scene against the server stand-in.</summary>
    public class SharkTests : SceneTest
    {
        SharkGame game;

        /// <summary>Starts the table with short rounds, builds the scene and waits for the first betting.</summary>
        void Join(int money = 100000)
        {
            // StartMoney is set after StartServer but before the scene is built and joins.
            game = new SharkGame { BetTime = 10, ResultTime = 13 };
            StartServer(game);
            server.StartMoney = money;
            SharkScene.Build(new string[0]);
            WaitBetting(1);
        }

        void WaitBetting(int round)
        {
            // Betting counts as open only when the round label matches and TimeBG exists; up to
            // 150 s is allowed.
            WaitFor(() => host.Text("RoundNo") == "RoundNo. " + round && GameObject.Find("TimeBG") != null, 150, "betting of round " + round);
        }

        string Money { get { return host.Text("TopBar/Money"); } }
        /// <summary>
        /// An item is eaten while its Dead child exists; Gate reads the gate's sprite name.
        /// </summary>
        bool Dead(int item) { return GameObject.Find("BetItem" + item + "/Dead") != null; }
        string Gate(int item) { return GameObject.Find("BetItem" + item + "/Gate").GetComponent<UISprite>().spriteName; }

        /// <summary>Every command of this type the server received, each read from its start.</summary>
        List<Command> Got(Cmd type)
        {
            // The list is built inside server.Lock and returned as a copy, so callers read it
            // after the lock is released.
            lock (server.Lock) return server.Received.Where(r => r.type == (byte)type).Select(r => new Command(r.type, r.body)).ToList();
        }

        /// <summary>The server's draw of this round: (fish, shark).</summary>
        (int fish, int shark) Drawn(int round)
        {
            // Each capture is one digit; the log is scanned under its lock for up to 40 s.
            Regex re = new Regex("round " + round + " draws fish (\\d), shark (\\d)");
            Match m = null;
            WaitFor(() => { lock (server.Log) m = server.Log.Select(l => re.Match(l)).FirstOrDefault(x => x.Success); return m != null; }, 40, "the draw");
            return (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
        }

        /// <summary>The active history cells, keyed by their x: slot 0 sits at -20, slot n at 66 n.</summary>
        Dictionary<float, Shark_HistoryItem> History()
        {
            // Keys run −20 for slot 0, 66 for slot 1, up to 66 × 19 = 1254 for slot 19.
            return Object.FindObjectsOfType<Shark_HistoryItem>().Where(h => h.gameObject.activeInHierarchy).ToDictionary(h => h.transform.localPosition.x);
        }

        void WaitShowEnd()
        {
            // The client sends FINISH_EATING_REQ once, at the end of the show; up to 120 s is
            // allowed.
            WaitFor(() => Got(Cmd.SHARK_PK_FINISH_EATING_REQ).Count == 1, 120, "the end of the shark show");
        }

        [Fact]
        public void JoiningShowsTheHistoryTheMoneyAndSwimmingFish()
        {
            Join();
            Assert.Equal("100000", Money);
            Dictionary<float, Shark_HistoryItem> history = History();
            Assert.Equal(20, history.Count);
            Assert.StartsWith("CircleFirst_", history[-20f].MainBoard.spriteName);
            int fish = Shark_GameData.mHsTableFish[0], shark = Shark_GameData.mHsTableShark[0];
            // Symbol rule: shark 0 shows the fish number, shark 1–3 shows shark + 9, and any other
            // shark shows shark + 7; e.g. shark 1 → HistoryBig_10 and shark 5 → HistoryBig_12.
            Assert.Equal("HistoryBig_" + (shark == 0 ? fish : shark < 4 ? shark + 9 : shark + 7), history[-20f].MainSymbol.spriteName);
            Assert.Equal("Board_", history[66f * 19].MainBoard.spriteName.Substring(0, 6));

            Shark_FoodInstance[] swimmers = Object.FindObjectsOfType<Shark_FoodInstance>();
            // Eight fish are alive, and each must move more than 5 units in one second.
            Assert.Equal(8, swimmers.Count(f => f.isAlive));
            Vector3[] before = swimmers.Select(f => f.transform.localPosition).ToArray();
            host.Wait(1f);
            Assert.All(swimmers.Select((f, i) => (f.transform.localPosition - before[i]).magnitude), d => Assert.True(d > 5f));
        }

        [Fact]
        public void ARoundStartsWithTheTimerTheOddsAndTheRecords()
        {
            Join();
            Assert.Equal("Min Bet 100 for each column.", host.Text("MinBetInfo"));
            Assert.Equal("Room: 1 - 1", host.Text("RoomInfo"));
            Assert.Equal(new[] { "x6", "x8", "x8", "x12", "x12", "x8", "x8", "x6", "x2", "x2", "x24", "x40", "x100" },
                Enumerable.Range(0, 13).Select(i => host.Text("BetItem" + i + "/Odds")));
            // The record counts the rounds since the item last won: 0 for the last result's fish.
            Assert.Equal("0", host.Text("BetItem" + Shark_GameData.mHsTableFish[0] + "/Record"));
            // Over a 3 s wait the timer must drop by 2 to 4, which allows for a tick at either
            // edge.
            int shown = int.Parse(host.Text("Time"));
            host.Wait(3f);
            Assert.InRange(int.Parse(host.Text("Time")), shown - 4, shown - 2);
            Assert.Equal("[b]BET  x10", host.Text("BetRange"));
            Assert.True(Find<UIButton>("BetItem0").isEnabled);
        }

        [Fact]
        public void BetsClearChipStepsAndOtherPlayersStakesShow()
        {
            Join();
            // The first click places the 100 minimum even at x10, and the second adds 10 (110); at
            // x100, two clicks on item 5 give 200, so the total is 310 and the balance 99690. Home
            // is disabled while stakes are on the table.
            host.Click("BetItem0");
            Assert.Equal("100", host.Text("BetItem0/Bet"));
            host.Click("BetItem0");
            host.Click("RangeBtn");
            Assert.Equal("[b]BET  x100", host.Text("BetRange"));
            host.Click("BetItem5");
            host.Click("BetItem5");
            Assert.Equal(("110", "200", "310", "99690"), (host.Text("BetItem0/Bet"), host.Text("BetItem5/Bet"), host.Text("BetTotal"), Money));
            Assert.False(Find<UIButton>("HomeBtn").isEnabled);
            host.Click("ClearBtn");
            Assert.Equal(("", "0", "100000"), (host.Text("BetItem0/Bet"), host.Text("BetTotal"), Money));
            Assert.True(Find<UIButton>("HomeBtn").isEnabled);

            // Layout: final flag, total, item indices 0–12, then per-item amounts, here the other
            // player's 500 on item 5. Common shows the sum and the number of players.
            Command roll = new Command((byte)Cmd.SHARK_PK_ROLL_REQ);
            roll.WriteBool(false);
            roll.WriteInt32(500);
            roll.WriteVector(Enumerable.Range(0, 13).Select(i => (uint)i).ToList());
            roll.WriteVector(Enumerable.Range(0, 13).Select(i => i == 5 ? 500u : 0u).ToList());
            using TcpClient other = OtherPlayer("player2", 3703, "IG_CrazyShark", roll);
            WaitFor(() => host.Text("BetItem5/Common") == "500 (1)", what: "the other player's stake");

            // Our 100 on item 5 makes 600 from 2 players; our last request is non-final with a
            // total of 100.
            host.Click("BetItem5");
            WaitFor(() => host.Text("BetItem5/Common") == "600 (2)", what: "both stakes");
            Command mine = Got(Cmd.SHARK_PK_ROLL_REQ).Last();
            Assert.False(mine.ReadBool());
            Assert.Equal(100, mine.ReadInt32());
        }

        [Fact]
        public void BettingClosesAndTheServerConfirmsTheStake()
        {
            Join();
            host.Click("BetItem3");
            WaitFor(() => host.Text("BetSentMsg") == "[b]Bet Sent Successfully.", 20, "the confirmation");
            // At the close the final request has flag true and total 100, with 100 at index 3 once
            // the index vector is skipped; the server debits it.
            Command final = Got(Cmd.SHARK_PK_ROLL_REQ).Last();
            Assert.True(final.ReadBool());
            Assert.Equal(100, final.ReadInt32());
            final.ReadVector<uint>();
            Assert.Equal(100u, final.ReadVector<uint>()[3]);
            Assert.Equal(99900, server.GetMoney("player1"));
            Assert.Equal("99900", Money);
            Assert.False(Find<UIButton>("BetItem3").isEnabled);
            Assert.False(Find<UIButton>("HomeBtn").isEnabled);
        }

        [Fact]
        public void ARefusedStakeIsGivenBackOnTheTopBar()
        {
            Join();
            host.Click("BetItem3");
            Assert.Equal("99900", Money);
            // The server's money changes to 50 while the stake is pending, so the confirmation
            // fails: the top bar shows 100000 again while the server keeps 50.
            server.SetMoney("player1", 50);
            WaitFor(() => host.Text("BetSentMsg") == "[b]Confirm Failure!!", 20, "the refusal");
            Assert.Equal("Your money does not agree with the server's.", host.Text("MessageBox/MessageText"));
            Assert.Equal(("100000", "", "0"), (Money, host.Text("BetItem3/Bet"), host.Text("BetTotal")));
            Assert.Equal(50, server.GetMoney("player1"));
        }

        [Fact]
        public void TheSharksEatAndAGoldSharkSpitsTheFishOutThroughItsOpenGate()
        {
            Join();
            // SharkGoldPlus makes round 1's shark 4: gate 11 opens with a flash, gates 10 and 12
            // stay closed, every item 0–9 is eaten, and then gate 10 opens.
            host.Click("SharkGoldPlus");
            (int fish, int shark) = Drawn(1);
            Assert.Equal(4, shark);
            WaitFor(() => Gate(11) == "Gate_Open" && GameObject.Find("BetItem11/Flash") != null, 20, "the gold gate");
            Assert.Equal(("Gate_Close", "Gate_Close"), (Gate(10), Gate(12)));
            WaitFor(() => Enumerable.Range(0, 10).All(Dead), 60, "every fish eaten");
            WaitFor(() => Gate(10) == "Gate_Open", 30, "the silver shark let out");
            WaitShowEnd();
            // After the show, the result fish and item 8 (fish < 4) or item 9 (otherwise) come
            // back; e.g. fish 2 revives 2 and 8, leaving one fish of eight alive.
            WaitFor(() => !Dead(fish) && !Dead(fish < 4 ? 8 : 9), 5, "the fish spat out");
            Assert.Equal(7, Enumerable.Range(0, 8).Count(Dead));
            Assert.Equal(1, Object.FindObjectsOfType<Shark_FoodInstance>().Count(f => f.isAlive));
        }

        [Fact]
        public void OnlyTheResultFishPaysAndItsWinRollsIntoTheBalanceThenRebetRepeatsTheStakes()
        {
            Join();
            // SharkNormal makes shark 0; eight bets of 100 bring the balance to 99200.
            host.Click("SharkNormal");
            for (int i = 0; i < 8; i++) host.Click("BetItem" + i);
            Assert.Equal("99200", Money);
            (int fish, int shark) = Drawn(1);
            Assert.Equal(0, shark);
            WaitShowEnd();
            Assert.Equal(Enumerable.Range(0, 8).Select(i => i != fish), Enumerable.Range(0, 8).Select(Dead));
            // Win is 100 × the fish's odds; e.g. x6 gives 600 and a balance of 99800.
            int win = 100 * (int)game.Odds[fish];
            WaitFor(() => host.Text("YouWin/YouWinNum") == win.ToString(), 20, "You Win");
            Assert.Equal(win.ToString(), host.Text("WinTotal"));
            Assert.Equal("Result_Fish" + fish, Find<UISprite>("ResultFish").spriteName);
            Assert.Null(GameObject.Find("ResultShark"));
            WaitFor(() => Money == (99200 + win).ToString(), 20, "the win in the balance");
            Assert.Equal(99200 + win, server.GetMoney("player1"));

            WaitBetting(2);
            // Rebet puts 100 on items 0–7 again and debits 800; the third ROLL_REQ is the rebet,
            // non-final, with a total of 800.
            host.Click("RebetBtn");
            Assert.Equal(Enumerable.Repeat("100", 8), Enumerable.Range(0, 8).Select(i => host.Text("BetItem" + i + "/Bet")));
            Assert.Equal((99200 + win - 800).ToString(), Money);
            WaitFor(() => Got(Cmd.SHARK_PK_ROLL_REQ).Count == 3, 10, "the rebet sent while betting");
            Command rebet = Got(Cmd.SHARK_PK_ROLL_REQ)[2];
            Assert.False(rebet.ReadBool());
            Assert.Equal(800, rebet.ReadInt32());
        }

        [Fact]
        public void MoneyPushesInfoAndHome()
        {
            Join();
            // A push with false adds at once; a push with true shows a message and is added only
            // after OK and a 1.1 s roll: 100500 + 7 = 100507.
            server.PushMoney("player1", 500, false);
            WaitFor(() => Money == "100500", what: "the pushed money");
            server.PushMoney("player1", 7, true);
            WaitFor(() => host.Text("MessageBox/MessageText") == "LiveMoneyAdded : 7", what: "the live push");
            Assert.Equal("100500", Money);
            host.Click("MessageOK");
            host.Wait(1.1f);
            Assert.Equal("100507", Money);

            host.Click("InfoBtn");
            Assert.NotNull(GameObject.Find("InfoPage/PayTable"));
            host.Click("InfoBtn");
            Assert.Null(GameObject.Find("InfoPage"));

            // Home leaves the table, so no session has a game.
            host.Click("HomeBtn");
            WaitFor(() => server.Sessions().All(s => s.Game == null), what: "the leave");
        }

        [Fact]
        public void AfterALostConnectionTheTableJoinsAgainAndAnExitThemeReturnsToTheLobby()
        {
            Join();
            // A stake is placed before the drop; after the rejoin the balance shows 100000 with
            // the 100 no longer deducted, and the history keeps 20 cells, growing to 21 after the
            // next round.
            host.Click("BetItem2");
            server.Drop("player1");
            WaitFor(() => server.Sessions().Any(s => s.Game == game), 20, "the new join");
            WaitFor(() => Money == "100000", what: "the money shown again");
            Assert.Equal(20, History().Count);
            WaitBetting(2);
            host.Wait(1f);
            Assert.Equal(21, History().Count);

            // ExitTheme makes the client load Lobby and removes MainGame.
            server.ExitTheme("player1");
            WaitFor(() => Application.loadedLevelName == "Lobby", what: "the lobby");
            Assert.Null(GameObject.Find("MainGame"));
        }

        [Fact]
        public void TheHistoryMovesOnEachRound()
        {
            Join();
            host.Click("SharkNormal");
            // The head cell moves to slot 1 (x 66) and turns to a Board_ sprite, while a new head
            // at −20 shows round 1's result.
            Shark_HistoryItem first = History()[-20f];
            (int fish, int shark) = Drawn(1);
            WaitBetting(2);
            host.Wait(1.5f);
            Dictionary<float, Shark_HistoryItem> history = History();
            Assert.Equal(21, history.Count);
            Assert.Same(first, history[66f]);
            Assert.StartsWith("Board_", first.MainBoard.spriteName);
            Assert.Equal("HistoryBig_" + (shark == 0 ? fish : shark < 4 ? shark + 9 : shark + 7), history[-20f].MainSymbol.spriteName);
            Assert.StartsWith("CircleFirst_", history[-20f].MainBoard.spriteName);
        }

        [Fact]
        public void TheDebugPanelForcesASharkAndTogglesInfoRankAndAutoRebet()
        {
            Join();
            // The debug buttons are toggled before the bet. One cheat request carrying 3 goes out
            // and the draw gives shark 3. Auto rebet places 100 on item 12 in round 2 without a
            // click, and no second cheat request is sent.
            host.Click("SharkKing");
            host.Click("ShowInfo");
            host.Click("ShowRank");
            host.Click("AutoRebet");
            host.Click("BetItem12");
            WaitFor(() => Got(Cmd.SHARK_PK_CHEAT_REQ).Count == 1, 20, "the cheat request");
            Assert.Equal(3, Got(Cmd.SHARK_PK_CHEAT_REQ)[0].ReadInt32());
            Assert.Equal(3, Drawn(1).shark);
            WaitFor(() => host.Text("ResultSharkInfo") == "ResultShark: 3", 20, "the draw info");
            WaitFor(() => host.Text("Rank").StartsWith("====== Rank ======\n0. player1 - "), 120, "the rank");
            WaitBetting(2);
            Assert.StartsWith("BGPicNo.", host.Text("BGNo"));
            Assert.Equal("100", host.Text("BetItem12/Bet"));
            Assert.Single(Got(Cmd.SHARK_PK_CHEAT_REQ));
        }

        [Fact]
        public void ABetBeyondTheItemsMaximumOrTheBalanceIsRefusedWithItsMessage()
        {
            // With 3500 money, four range steps reach x1000. Item 10 takes 1000 and 2000, and a
            // third click is refused at the 2000 maximum, leaving 1500. Item 11 takes 1000 (500
            // left), and its second click is refused, for a total of 3000.
            Join(3500);
            for (int i = 0; i < 4; i++) host.Click("RangeBtn");
            Assert.Equal("[b]BET  x1000", host.Text("BetRange"));
            host.Click("BetItem10");
            host.Click("BetItem10");
            host.Click("BetItem10");
            Assert.Equal(("2000", "The Maximum allowed bet is 2000.", "1500"), (host.Text("BetItem10/Bet"), host.Text("BetMsg"), Money));
            host.Click("BetItem11");
            host.Click("BetItem11");
            Assert.Equal("Not enough money for this bet.", host.Text("MessageBox/MessageText"));
            Assert.Equal(("1000", "3000", "500"), (host.Text("BetItem11/Bet"), host.Text("BetTotal"), Money));
            host.Click("MessageOK");
            // One more range step gives a step at which a click on item 0 shows 100; BetMsg then
            // fades to alpha 0 within 5 s.
            host.Click("RangeBtn");
            host.Click("BetItem0");
            Assert.Equal("100", host.Text("BetItem0/Bet"));
            WaitFor(() => Find<UILabel>("BetMsg").alpha == 0f, 5, "the message faded");
        }
    }
}
