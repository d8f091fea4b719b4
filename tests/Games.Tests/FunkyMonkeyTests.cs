/*
 * Drives the Funky Monkey scene through its UI against an in-process game server. Join starts a
 * FunkyMonkeyGame and the scene, then waits for a betting window. The tests press cells and
 * buttons through host and queue each round's result on the server with Next before betting
 * closes. Bets and Clears read the requests the server has received, so each test can check both
 * what the board shows and what was sent. Stu reads the phase of the client's main controller, and
 * most waits poll it or a label, with limits sized from BetTime and ShowTime. Every test starts
 * from 100000 credits, which is what the money checks count down from.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Example;
using GameServer;
using Gt2.Common;
using igamingslib;
using UnityEngine;
using Xunit;
using State = FunkyMonkey_BetMainGameCtrl.ChkNowState;

namespace Games.Tests
{
    public class FunkyMonkeyTests : SceneTest
    {
        /// <summary>
        /// Set by Join, or directly where a test needs other timings, and read by Betting to size
        /// its wait.
        /// </summary>
        FunkyMonkeyGame game;

        /// <summary>
        /// Current phase of the client's main controller; the tests poll it to tell betting, no
        /// more bet, show and win apart.
        /// </summary>
        static State Stu { get { return FunkyMonkey_BetMainGameCtrl.Instance.m_ChkStu; } }

        /// <summary>Starts the table's server part and the scene, and waits for the betting. The
        /// client's show takes about 14 s: a long ShowTime keeps the next result out of it, however
        /// far a loaded machine lets the frames fall behind the server's clock.</summary>
        void Join(double betTime = 6, double showTime = 40, int minLeft = 4)
        {
            // KingRate is 0; the Monkey King test gets its show from a result passed to Next with
            // free monkeys and a bonus instead.
            game = new FunkyMonkeyGame { BetTime = betTime, ShowTime = showTime, KingRate = 0 };
            StartServer(game);
            FunkyMonkeyScene.Build(new string[0]);
            Betting(minLeft);
        }

        /// <summary>Waits for a betting with at least minLeft seconds to go (a late start may miss one).</summary>
        void Betting(int minLeft = 4)
        {
            // The limit is two whole rounds, because the first window may already have too few
            // seconds left; with the defaults 6 and 40 that is 92 s.
            WaitFor(() => Stu == State.BET_WAIT && int.Parse(host.Text("CountNum")) >= minLeft, (float)(game.BetTime + game.ShowTime) * 2, "the betting");
        }

        /// <summary>
        /// Queues a result by running the server's console command and asserts the command was
        /// accepted. As the tests read them, the fields are the first and second ranked monkeys,
        /// the bank/tie/player code (15, 16, 17), the two free monkeys and the bonus.
        /// </summary>
        void Next(string result) { Assert.True(GameServer.Program.Execute(server, ("3710 next " + result).Split(' '))); }

        /// <summary>
        /// Each bet request body holds the cell as an Int32 at offset 0 and the amount at offset 4;
        /// the list keeps the order the server received them in.
        /// </summary>
        List<(int cell, int amount)> Bets()
        {
            lock (server.Lock)
                return server.Received.Where(r => r.type == (byte)FunkyMonkey_PkCmdType.FKM_PK_BET_REQ)
                    .Select(r => (System.BitConverter.ToInt32(r.body, 0), System.BitConverter.ToInt32(r.body, 4))).ToList();
        }

        int Clears() { lock (server.Lock) return server.Received.Count(r => r.type == (byte)FunkyMonkey_PkCmdType.FKM_PK_CLEAR_REQ); }

        static string Sprite(string name) { return Find<UISprite>(name).spriteName; }
        /// <summary>
        /// True when GameObject.Find returns the object at that path; the tests treat this as the
        /// object being on screen.
        /// </summary>
        static bool Shown(string name) { return GameObject.Find(name) != null; }
        string Money { get { return host.Text("TopBar/Money"); } }

        [Fact]
        public void TheCountdownTurnsRedUnderElevenSoundsItsAlarmsAndTimesOut()
        {
            // A 14 s betting with at least 11 s left makes sure the countdown is seen above ten
            // before it turns red.
            Join(betTime: 14, minLeft: 11);
            FunkyMonkey_BetCountDown count = FunkyMonkey_BetMainGameCtrl.Instance.m_BetCountDown;
            Assert.True(int.Parse(host.Text("CountNum")) > 10);
            Assert.Equal("CountDown_G_Bottom", Sprite("CountBG"));
            Assert.Same(count.m_uifCountDown_Y, Find<UILabel>("CountNum").bitmapFont);
            // Sounds played before this point are skipped when the alarms are checked.
            int played = SoundManager.Instance().Played.Count;

            // At ten, the background sprite, the font and the scale tween all switch to the red
            // warning.
            WaitFor(() => host.Text("CountNum") == "10", what: "ten seconds");
            Assert.Equal("CountDown_R_Bottom", Sprite("CountBG"));
            Assert.Same(count.m_uifCountDown_R, Find<UILabel>("CountNum").bitmapFont);
            Assert.True(count.m_tsCountNum.enabled);

            WaitFor(() => host.Text("NoBet") == "No More Bet", 15f, "the time-out");
            Assert.False(Shown("CountNum"));
            // Only keys starting with Wait are compared: three WaitAlarm entries and then
            // WaitTimeOut.
            Assert.Equal(new[] { "WaitAlarm", "WaitAlarm", "WaitAlarm", "WaitTimeOut" },
                SoundManager.Instance().Played.Skip(played).Select(p => p.Key).Where(k => k.StartsWith("Wait")));
        }

        [Fact]
        public void BetsOnPairAndBankCellsAreSentShownAndLockedWhenBettingCloses()
        {
            Join();
            // Each press is its own 100 request, so two presses on Pair12 show 200 and send two
            // bets.
            host.Press("Pair12");
            host.Press("Pair12");
            host.Press("Bank");
            // The wait is on the last pressed cell; the three stakes of 100 leave 100000 − 300 =
            // 99700.
            WaitFor(() => host.Text("Bank/UserBet") == "100", what: "the bet answers");
            Assert.Equal("200", host.Text("Pair12/UserBet"));
            Assert.Equal("300", host.Text("BetNum"));
            Assert.Equal("99700", Money);
            Assert.Equal("Bet_Chose", Sprite("Pair12/BG"));
            // Pair12 goes out as cell 0 and Bank as cell 15.
            Assert.Equal(new[] { (0, 100), (0, 100), (15, 100) }, Bets());

            WaitFor(() => Stu == State.BET_END, what: "no more bet");
            // After the close the buttons are disabled; chosen cells keep Bet_Chose and cells
            // without a stake show Bet_Dis.
            Assert.False(Find<UIButton>("Pair12/BG").isEnabled);
            Assert.Equal("Bet_Chose", Sprite("Pair12/BG"));
            Assert.Equal("Bet_Dis", Sprite("Tie/BG"));
        }

        [Fact]
        public void APressOnTheBoardAfterBettingClosedPlacesNothing()
        {
            Join();
            WaitFor(() => Stu == State.BET_END, what: "no more bet");
            host.Press("Pair13");
            host.Press("Player");
            // A second's wait leaves room for any late answer before checking that nothing was
            // placed or sent.
            host.Wait(1f);
            Assert.Equal("0", host.Text("Pair13/UserBet"));
            Assert.Equal("0", host.Text("BetNum"));
            Assert.Empty(Bets());
        }

        [Fact]
        public void ClearTakesTheStakesBackAndRebetPlacesTheLastRoundsStakesAgain()
        {
            // ShowTime 24 brings the second betting sooner than the default 40.
            Join(showTime: 24);
            host.Press("Pair13");
            host.Press("Tie");
            WaitFor(() => Money == "99800", what: "the bets");
            // Clearing refunds both stakes (99800 back to 100000) and sends exactly one clear
            // request.
            host.Click("ClearBtn");
            WaitFor(() => Money == "100000" && host.Text("Tie/UserBet") == "0" && host.Text("BetNum") == "0", what: "the clear");
            Assert.Equal(1, Clears());

            host.Press("Pair13");
            WaitFor(() => host.Text("Pair13/UserBet") == "100", what: "the bet");
            // Pair13 alone is staked this round, so it is what Rebet repeats in the next one.
            WaitFor(() => Stu == State.SHOW_GAME, what: "the show");
            Betting(3);
            Assert.Equal("0", host.Text("Pair13/UserBet"));
            // Read after the new betting opens, because the previous round may have changed the
            // balance; Rebet must take exactly 100 from it.
            int money = int.Parse(Money);
            host.Click("RebetBtn");
            WaitFor(() => Money == (money - 100).ToString() && host.Text("Pair13/UserBet") == "100" && host.Text("BetNum") == "100", what: "the rebet");
            // Tie was cleared earlier, so it is not staked again. Rebet also sends a clear
            // request, making two, and then bets 100 on cell 1, which is Pair13.
            Assert.Equal("0", host.Text("Tie/UserBet"));
            Assert.Equal(2, Clears());
            Assert.Equal((1, 100), Bets().Last());
        }

        [Fact]
        public void OtherPlayersStakesShowAsCoinStacks()
        {
            Join(betTime: 12, minLeft: 8);
            // A raw bet request from a second connection: 250 on cell 1, which is Pair13.
            Command bet = new Command((byte)FunkyMonkey_PkCmdType.FKM_PK_BET_REQ);
            bet.WriteInt32(1);
            bet.WriteInt32(250);
            TcpClient other = OtherPlayer("player2", FunkyMonkeyGame.Id, FunkyMonkey_Client.GAME_NAME, bet);
            // This player's own stake on Pair12, which the asserts show gets no coin stack.
            host.Press("Pair12");

            WaitFor(() => Shown("Pair13/Coins/Coin0"), what: "the other player's coins");
            // The 250 shows as exactly three coins, Coin0 to Coin2. Pair13's own-bet label stays
            // at 0 because the other player's stake does not count there.
            Assert.True(Shown("Pair13/Coins/Coin2"));
            Assert.False(Shown("Pair13/Coins/Coin3"));
            Assert.False(Shown("Pair12/Coins/Coin0"));
            Assert.Equal("0", host.Text("Pair13/UserBet"));
            other.Close();
        }

        [Fact]
        public void NoMoreBetCloudsTheRaceTheRankedMonkeysWinAndTheReelStopsOnTheResult()
        {
            Join();
            Assert.Equal("Please place your bet.", host.Text("PressBet"));
            host.Press("Tie");
            // Monkeys 5 and 2 rank first and second and 16 is the tie code, queued while betting
            // is still open.
            Next("5 2 16 0 0 0");
            WaitFor(() => host.Text("NoBet") == "No More Bet", what: "no more bet");
            Animation cloud = Find<Animation>("Cloud");
            // The clouds close and then open again, and the NoBet label is gone by the time they
            // have opened.
            WaitFor(() => cloud.IsPlaying("In"), what: "the clouds closing");
            WaitFor(() => cloud.IsPlaying("Out"), what: "the clouds opening");
            Assert.False(Shown("NoBet"));

            WaitFor(() => Shown("Rank1"), what: "the ranked monkeys");
            Assert.Equal("Monkey05", Sprite("Rank1"));
            Assert.Equal("Monkey02", Sprite("Rank2"));
            Assert.True(Find<Animation>("Monkey5").IsPlaying("Win"));
            Assert.True(Find<Animation>("Monkey2").IsPlaying("Win"));
            Assert.False(Find<Animation>("Monkey1").IsPlaying("Win"));
            // The tie stake placed before the result is marked on the bottom Tie cell.
            Assert.Equal("BotTie_Chose", Sprite("BotTie/BG"));

            // Sounds from here on belong to the reel, which the asserts show plays Climb_00 ten
            // times and ends on Climb_04.
            int played = SoundManager.Instance().Played.Count;
            TweenScale word = FunkyMonkey_MonkeyGameCtrl.Instance.m_BTP_ReelCtrl.m_twsBTP_Word;
            WaitFor(() => word.enabled, what: "the reel's word");
            Assert.Equal("History_tie", Sprite("Word/Face"));
            Assert.True(Shown("BotTie/WinBG"));
            Assert.False(Shown("BotBank/WinBG"));
            Assert.Equal("Climb_04", SoundManager.Instance().Played.Last().Key);
            Assert.Equal(10, SoundManager.Instance().Played.Skip(played).Count(p => p.Key == "Climb_00"));
        }

        [Fact]
        public void TheMonkeyKingShowsFreeMonkeysAndBonusAndTheirPairsWinTimesTheBonus()
        {
            Join();
            host.Press("Pair13");
            host.Press("Pair15");
            WaitFor(() => Money == "99800", what: "the bets");
            // Ranks 1 and 2, code 17 (player), free monkeys 3 and 4, and bonus 5.
            Next("1 2 17 3 4 5");
            FunkyMonkey_MonkeyKingCtrl king = FunkyMonkey_MonkeyGameCtrl.Instance.m_MonkeyKingCtrl;
            // The king's show runs long, so these waits allow 20 s and 30 s.
            WaitFor(() => Shown("WuKong"), 20f, "the Monkey King");
            WaitFor(() => Shown("FreeWord"), 20f, "the free monkey panel");
            WaitFor(() => king.m_bWuKongShowEnd, 30f, "the end of his show");
            Assert.Equal("3", host.Text("FreeNum1"));
            Assert.Equal("4", host.Text("FreeNum2"));
            Assert.Equal("x5", host.Text("BonusOdds"));
            Assert.True(Shown("FreeSmall"));
            Assert.True(Shown("BonusSmall"));

            WaitFor(() => Stu == State.SHOW_WIN, what: "the win");
            Assert.Equal("History_player", Sprite("Word/Face"));
            // Pair13 is marked won while Pair15 is only chosen, and the free monkeys' pair 3-4 is
            // framed.
            Assert.Equal("Bet_Win", Sprite("Pair13/BG"));
            Assert.Equal("Bet_Chose", Sprite("Pair15/BG"));
            Assert.True(Shown("Pair34/OutFrame"));
            // The stake on Pair13 is expected back as 100 × 6 × 5 on top of 99800, giving 102800.
            WaitFor(() => Money == (99800 + 100 * 6 * 5).ToString(), what: "the win on the top bar");
            Assert.Equal("34", host.Text("Row0/FreeMonkey/FM"));
            Assert.Equal("x5", host.Text("Row0/Bonus/BonusNum"));
        }

        [Fact]
        public void TheWinIsHighlightedOnTheBoardAndTheRoundIsANewHistoryRow()
        {
            Join();
            host.Press("Pair12");
            host.Press("Pair34");
            host.Press("Bank");
            WaitFor(() => Money == "99700", what: "the bets");
            // Monkeys 2 and 1 with code 15 (bank), and no free monkeys or bonus.
            Next("2 1 15 0 0 0");
            WaitFor(() => Stu == State.SHOW_WIN, 30f, "the win");
            Assert.True(Shown("Pair12/OutFrame"));
            Assert.Equal("Bet_Win", Sprite("Pair12/BG"));
            Assert.True(Shown("Bank/OutFrame"));
            Assert.False(Shown("Pair34/OutFrame"));
            Assert.Equal("Bet_Chose", Sprite("Pair34/BG"));
            Assert.Equal("Bet_Dis", Sprite("Pair56/BG"));
            Assert.True(Find<TweenScale>("Pair12/OutFrame/Glow").enabled);
            Assert.Equal("History_bank", Sprite("Word/Face"));
            Assert.True(Shown("BotBank/WinBG"));

            // History lists the pair lowest first, so 2 and 1 show as 1-2 with odds 5; the zero
            // free and bonus fields leave those rows hidden.
            Assert.Equal("1-2", host.Text("Row0/Pair"));
            Assert.Equal("5", host.Text("Row0/Odds"));
            Assert.Equal("BANK", host.Text("Row0/BTP"));
            Assert.False(Shown("Row0/FreeMonkey"));
            Assert.False(Shown("Row0/Bonus"));
            // Pair12 pays 100 × 5 and Bank 100 × 2 on top of 99700, giving 100400; the Pair34
            // stake adds nothing.
            WaitFor(() => Money == (99700 + 100 * 5 + 100 * 2).ToString(), what: "the win on the top bar");
        }

        [Fact]
        public void ALocalRoundComesFromTheFakeServerAndKeyAJumpsTheClock()
        {
            // A fixed seed makes the fake server's round repeatable, though the result is still
            // read back from its static fields.
            UnityEngine.Random.seed = 7;
            FunkyMonkeyScene.Build(new[] { "local" });
            host.Wait(0.1f);
            Assert.Equal("Wait for next game", host.Text("WaitNextText"));
            // The fake server supplies six history rows before any betting, and Row5 matches its
            // sixth entry.
            Assert.Equal(6, FunkyMonkey_fakeServer.m_fakeHistoryPanel.Count);
            Assert.Equal(FunkyMonkey_fakeServer.m_fakeHistoryPanel[5].m_iHisOdds.ToString(), host.Text("Row5/Odds"));
            WaitFor(() => Stu == State.BET_WAIT, what: "the betting");
            Assert.Equal("30", host.Text("CountNum"));
            host.Press("Pair26");
            // In local mode the bet shows at once, with no server answer to wait for.
            Assert.Equal("100", host.Text("Pair26/UserBet"));
            Assert.Equal("100", host.Text("BetNum"));
            // Key A jumps the countdown to its last second, so the round runs without waiting out
            // the 30 s.
            host.Key("A");
            host.Wait(0.1f);
            Assert.Equal("1", host.Text("CountNum"));

            WaitFor(() => Stu == State.SHOW_WIN, 40f, "the local round");
            int a = FunkyMonkey_fakeServer.winMonkey1, b = FunkyMonkey_fakeServer.winMonkey2;
            // The history pair is shown as min-max whatever the ranking, while Rank1 shows
            // winMonkey1.
            Assert.Equal(Mathf.Min(a, b) + "-" + Mathf.Max(a, b), host.Text("Row0/Pair"));
            Assert.Equal("Monkey0" + a, Sprite("Rank1"));
            string[] words = { "BANK", "TIE", "PLAYER" };
            // winBTP is 15, 16 or 17 for bank, tie and player, so subtracting 15 indexes words.
            Assert.Equal(words[FunkyMonkey_fakeServer.winBTP - 15], host.Text("Row0/BTP"));
            Assert.Equal("History_" + words[FunkyMonkey_fakeServer.winBTP - 15].ToLower(), Sprite("Word/Face"));
        }

        [Fact]
        public void JoiningWhileTheMonkeysRunWaitsForTheNextGame()
        {
            // A 1 s betting and a 30 s show leave nearly the whole round to the race, and the
            // client joins while it runs.
            game = new FunkyMonkeyGame { BetTime = 1, ShowTime = 30, KingRate = 0 };
            StartServer(game);
            System.Threading.Thread.Sleep(300);
            FunkyMonkeyScene.Build(new string[0]);
            WaitFor(() => Shown("WaitNextNum") && host.Text("WaitNextNum") != "0", what: "the wait hint");
            int wait = int.Parse(host.Text("WaitNextNum"));
            // The hint counts down to the next game, and the value must fall inside the 30 s show.
            Assert.InRange(wait, 5, 29);
            Assert.Equal("Bet_Dis", Sprite("Pair12/BG"));
            // A press while waiting sends no bet and stakes nothing, as the checks after the next
            // betting opens show.
            host.Press("Pair12");
            WaitFor(() => Stu == State.BET_WAIT, 35f, "the next round");
            Assert.False(Shown("WaitNextNum"));
            Assert.Empty(Bets());
            Assert.Equal("0", host.Text("Pair12/UserBet"));
        }

        [Fact]
        public void EachRoundsResultWordStaysWithItsHistoryRow()
        {
            Join(showTime: 24);
            // A bank round (monkeys 1 and 6) comes first, then a tie round (2 and 6); the newest
            // round takes Row0 and pushes the older one to Row1.
            Next("1 6 15 0 0 0");
            WaitFor(() => Stu == State.SHOW_WIN, 30f, "the first round");
            Assert.Equal("BANK", host.Text("Row0/BTP"));
            Betting();
            Next("2 6 16 0 0 0");
            WaitFor(() => Stu == State.SHOW_WIN, 30f, "the second round");
            // The word and the framed cell follow the second result, while Row1 keeps the first
            // round's BANK.
            Assert.Equal("History_tie", Sprite("Word/Face"));
            Assert.True(Shown("Tie/OutFrame"));
            Assert.Equal("2-6", host.Text("Row0/Pair"));
            Assert.Equal("TIE", host.Text("Row0/BTP"));
            Assert.Equal("1-6", host.Text("Row1/Pair"));
            Assert.Equal("BANK", host.Text("Row1/BTP"));
        }
    }
}
