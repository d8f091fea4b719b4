/*
 * Drives the three-dice table end to end: each test builds the scene against an in-process game
 * server, forces dice through the server's command line and then checks the labels, sprites and
 * objects the scene shows, along with the messages the server received. Join, WaitForBetting and
 * WaitForResult set the timing, and most tests follow that order: join, wait for betting with time
 * left, force the dice, press spots, wait for the result. The server's Received list, its Log and
 * the game's own fields are read under server.Lock, which the server holds while it works. Send
 * pushes a message to the client as if the server had sent it, which lets tests inject messages
 * out of round order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Example;
using GameServer;
using Gt2.Common;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>The three-dice table played through its scene against the server stand-in.</summary>
    public class Sicbo3DTests : SceneTest
    {
        /// <summary>
        /// Resets the static join flag, starts the server with the given or a default game and
        /// gives player1 the stake before the scene is built, so the first balance the client reads
        /// is that stake. It returns only once the top bar shows that amount, which is how the
        /// tests know the join has finished. The game is returned so a test can read its fields
        /// later.
        /// </summary>
        Sicbo3DGame Join(Sicbo3DGame game = null, int money = 100000)
        {
            // A new run of the game: the static join flag starts unset, as in a fresh process.
            Sicbo3D_GameData.m_bJoinLobbyComplete = false;
            game = game ?? new Sicbo3DGame();
            StartServer(game);
            server.SetMoney("player1", money);
            Sicbo3DScene.Build(new string[0]);
            WaitFor(() => host.Text("TopBar/Money") == money.ToString(), what: "the join");
            return game;
        }

        /// <summary>Waits for a round's betting with at least 10 seconds left.</summary>
        void WaitForBetting()
        {
            // Ten seconds of betting left leaves room for the presses and the forced dice to land
            // before betting closes; the up-to-60-second wait covers joining in the middle of a
            // round.
            WaitFor(() => int.TryParse(host.Text("CountDown"), out int left) && left >= 10, 60f, "a round's betting");
        }

        /// <summary>
        /// Runs the server's own console command so the next draw is the given three dice, and
        /// fails the test if the command is rejected.
        /// </summary>
        void Dice(string dice) { Assert.True(GameServer.Program.Execute(server, ("3804 dice " + dice).Split(' '))); }

        /// <summary>
        /// Each spot name maps to a button named with the Bet_ prefix, so pressing BIG taps
        /// Bet_BIG; a name given twice is pressed twice.
        /// </summary>
        void Press(params string[] spots) { foreach (string spot in spots) host.Press("Bet_" + spot); }

        /// <summary>Waits until the result stage has run and handed on.</summary>
        void WaitForResult()
        {
            // The first wait sees stu reach 4, the result stage, and the second sees it move on,
            // so both the payout and the hand-off to the next stage have happened.
            WaitFor(() => Sicbo3D_MainGame.Instance.stu == 4, 60f, "the result stage");
            WaitFor(() => Sicbo3D_MainGame.Instance.stu != 4, 30f, "the end of the result");
        }

        /// <summary>
        /// Text of the message box; the tests take null to mean that no box is showing.
        /// </summary>
        string Shown { get { return host.Text("MessageBox/MessageText"); } }

        /// <summary>
        /// Counts the messages of one type that the server has received, reading the list under the
        /// server's lock because the server thread adds to it.
        /// </summary>
        int Sent(uint type) { lock (server.Lock) return server.Received.Count(r => r.type == type); }

        void Send(uint type, int value)
        {
            // Builds a message of the given type carrying one integer and sends it on every
            // session of player1, so the client takes it as a server message.
            Command c = new Command((byte)type);
            c.WriteInt32(value);
            foreach (Session s in server.Sessions("player1")) s.Send(c);
        }

        [Fact]
        public void JoiningShowsTheLimitsTheMoneyAndTheLastDice()
        {
            // MaxBet of 2500 is shown in short form as 2K, while the minimum bet and coin unit
            // show this game's defaults.
            Sicbo3DGame game = Join(new Sicbo3DGame { MaxBet = 2500, BetTime = 40 });
            Assert.Equal("100", host.Text("MinBet"));
            Assert.Equal("2K", host.Text("MaxBet"));
            Assert.Equal("100", host.Text("CoinUnit"));
            Assert.Equal(1, Sent(Sicbo3DProtocol.SICBO_U2G_JOIN_ROOM_REQ));
            // The server's last draw is the last roll shown.
            int last;
            // LastDice is read under the lock because the server thread owns the game object.
            lock (server.Lock) last = game.LastDice;
            // LastDice holds the three dice as decimal digits: 445 splits into 4, 4 and 5, their
            // sum of 13 is shown by its last digit as 3.
            int[] d = { last / 100, last / 10 % 10, last % 10 };
            Assert.Equal(new[] { d[0] + "", d[1] + "", d[2] + "" }, new[] { host.Text("LastRoll/Dice1"), host.Text("LastRoll/Dice2"), host.Text("LastRoll/Dice3") });
            Assert.Equal((d.Sum() % 10).ToString(), host.Text("LastRoll/Total2"));
            WaitForBetting();
            // Once betting is under way, the wait-for-next-round notice must be gone.
            Assert.Null(GameObject.Find("WaitNextRound"));
        }

        [Fact]
        public void ARoundTakesTheBetsShowsTheDiceLightsTheWinnersAndTakesTheLosingChips()
        {
            Join();
            // A join that lands in the middle of a round shows the wait notice, while one that
            // lands in betting shows a countdown; either counts as joined.
            WaitFor(() => GameObject.Find("WaitNextRound") != null || host.Text("CountDown") != null, what: "the wait or the betting");
            WaitForBetting();
            Dice("4 4 5");
            // BIG twice, the sum of 13 and any-triple, one 100 chip each, take 400 from 100000,
            // leaving 99600, and BIG holds two coins.
            Press("BIG", "BIG", "SUM_13", "TRIPLE_ALL");
            Assert.Equal("99600", host.Text("TopBar/Money"));
            Assert.Equal("400", host.Text("BetBar/TotalBet"));
            Assert.Equal(2, GameObject.Find("Bet_BIG/Coins").transform.childCount);
            Assert.Equal("Unit100_a", Find<UISprite>("Bet_BIG/Coins/BetCoin(Clone)/Coin").spriteName);
            Assert.Equal("Frame_Green_05", Find<UISprite>("Bet_SUM_13/Frame").spriteName);

            // The bets leave in a single roll request when betting closes, and the dice cup
            // appears once they have gone.
            WaitFor(() => Sent(Sicbo3DProtocol.SICBO_U2G_ROLL_REQ) == 1 && GameObject.Find("DiceCup") != null, 30f, "the bets and the dice cup");
            List<int> stakes;
            lock (server.Lock)
            {
                var req = server.Received.First(r => r.type == Sicbo3DProtocol.SICBO_U2G_ROLL_REQ);
                // The request body is a vector with one stake per spot; the test expects BIG at
                // index 0 with 200, the sum of 13 at 32 and any-triple at 49 with 100 each, adding
                // up to the 400 placed.
                stakes = new Command(req.type, req.body).ReadVector<int>();
            }
            Assert.Equal(50, stakes.Count);
            Assert.Equal(new[] { 200, 100, 100 }, new[] { stakes[0], stakes[32], stakes[49] });
            Assert.Equal(400, stakes.Sum());

            // Dice 1 and 3 showing 4 and 5 match the forced 4 4 5, and the cup must be gone once
            // they show.
            WaitFor(() => host.Text("LastRoll/Dice3") == "5" && host.Text("LastRoll/Dice1") == "4", 30f, "the dice");
            Assert.Null(GameObject.Find("DiceCup"));
            // A total of 13 that is not a triple wins BIG and the sum of 13 (red frames), while
            // any-triple loses and gets the NoWin mark.
            WaitFor(() => GameObject.Find("Bet_BIG/Frame") != null && Find<UISprite>("Bet_BIG/Frame").spriteName == "Frame_red_01", 30f, "the lit spots");
            Assert.Equal("Frame_red_05", Find<UISprite>("Bet_SUM_13/Frame").spriteName);
            Assert.NotNull(GameObject.Find("Bet_TRIPLE_ALL/NoWin"));
            Assert.Null(GameObject.Find("Bet_BIG/NoWin"));
            // After 1.2 seconds the losing spot's chips have moved to the lose target, and winning
            // chips have not.
            host.Wait(1.2f);
            Vector3 lose = GameObject.Find("CoinLoseTarget").transform.localPosition;
            Assert.Equal(lose, GameObject.Find("Bet_TRIPLE_ALL/Coins").transform.localPosition);
            Assert.NotEqual(lose, GameObject.Find("Bet_BIG/Coins").transform.localPosition);
            WaitForResult();
            // 200 on big and 100 on the sum 13 (8:1) win 400 + 900, stakes back included.
            Assert.Equal("1300", host.Text("SlotBar/WinMoney"));
            // The balance is 99600 plus the 1300 won, which gives 100900, and the server's own
            // record must agree.
            WaitFor(() => host.Text("TopBar/Money") == "100900", what: "the balance");
            Assert.Equal(100900, server.GetMoney("player1"));
            Assert.Equal(GameObject.Find("CoinWinTarget").transform.localPosition, GameObject.Find("Bet_BIG/Coins").transform.localPosition);
            Assert.Null(Shown);
        }

        [Fact]
        public void AWinShowsTheBannerOfItsTierAndRollsTheAmount()
        {
            Join();
            WaitForBetting();
            // A triple six on a 100 stake pays 18100, the stake back plus 180 times it, which is
            // enough to bring up the big-win tier and neither of the other two.
            Dice("6 6 6");
            Press("TRIPLE_6");
            WaitFor(() => GameObject.Find("WinBanner/BigWin") != null, 60f, "the big win banner");
            Assert.Null(GameObject.Find("WinBanner/YouWin"));
            Assert.Null(GameObject.Find("WinBanner/MegaWin"));
            // The banner counts the amount up: first a value greater than 0 but below the total,
            // then exactly 18100.
            WaitFor(() => host.Text("BigWinNum") != "0", what: "the roll");
            Assert.InRange(int.Parse(host.Text("BigWinNum")), 1, 18099);
            WaitFor(() => host.Text("BigWinNum") == "18100", what: "the rolled amount");
            Assert.Equal("18100", host.Text("SlotBar/WinMoney"));
            // The big-win banner shows all seven of its Money objects.
            Assert.Equal(7, Enumerable.Range(1, 7).Count(i => GameObject.Find("WinBanner/Money" + i) != null));
            WaitFor(() => GameObject.Find("WinBanner") == null, 10f, "the banner to close");
        }

        [Fact]
        public void TheHistoryPanelAndTheInfoPanelOpenAndClose()
        {
            Join();
            host.Click("HistoryBtn");
            // The first history row repeats the last roll on the table.
            Assert.Equal(host.Text("LastRoll/Dice1") + host.Text("LastRoll/Dice2") + host.Text("LastRoll/Dice3"),
                host.Text("Row1/Dice1") + host.Text("Row1/Dice2") + host.Text("Row1/Dice3"));
            // The history lists at least ten rows.
            Assert.NotNull(GameObject.Find("Row10"));
            int hot = int.Parse(host.Text("HotCount1")), cold = int.Parse(host.Text("ColdCount1"));
            // The first hot count must be at least the fourth and greater than the first cold
            // count.
            Assert.True(hot >= int.Parse(host.Text("HotCount4")) && hot > cold, "hot " + hot + ", cold " + cold);
            // The three percentages, their % signs trimmed, must add to between 97 and 100.
            int rates = new[] { "SmallRate", "TripleRate", "BigRate" }.Sum(n => int.Parse(host.Text(n).TrimEnd('%')));
            Assert.InRange(rates, 97, 100);
            // A second click on the same button closes the history.
            host.Click("HistoryBtn");
            Assert.Null(GameObject.Find("History"));

            host.Click("InfoBtn");
            Assert.NotNull(GameObject.Find("InfoPage"));
            // History and info panels close each other: opening one while the other is open leaves
            // only the one just opened.
            host.Click("HistoryBtn");
            Assert.Null(GameObject.Find("InfoPage"));
            host.Click("InfoBtn");
            Assert.NotNull(GameObject.Find("InfoPage"));
            Assert.Null(GameObject.Find("History"));
            host.Click("InfoBtn");
            Assert.Null(GameObject.Find("InfoPage"));
        }

        [Fact]
        public void TheHistoryPanelOpensBeforeTheServerAnswersTheJoin()
        {
            // A new run of the game: no record yet, as in a fresh process.
            Sicbo3D_GameData.m_bJoinLobbyComplete = false;
            // An empty roll count stands for a client that has no record yet.
            Sicbo3D_GameData.m_vecRollCount = new List<int>();
            StartServer(new Sicbo3DGame());
            // The server answers nothing while its lock is held.
            lock (server.Lock)
            {
                // Built while the lock is held, so the join is still unanswered when the history
                // button is clicked, and the panel must open anyway.
                Sicbo3DScene.Build(new string[0]);
                host.Wait(0.1f);
                host.Click("HistoryBtn");
                Assert.NotNull(GameObject.Find("History"));
            }
        }

        [Fact]
        public void PushedMoneyShowsAndALostConnectionJoinsTheTableAgain()
        {
            Join();
            // A pushed 500 lands on top of the 100000 stake, giving 100500.
            server.PushMoney("player1", 500, false);
            WaitFor(() => host.Text("TopBar/Money") == "100500", what: "the pushed money");
            WaitForBetting();
            Press("SMALL");
            // Dropping the connection mid-bet must make the client send a second join request.
            server.Drop("player1");
            WaitFor(() => Sent(Sicbo3DProtocol.SICBO_U2G_JOIN_ROOM_REQ) == 2, what: "the new join");
            // stu 2 marks the next betting, and the SMALL frame must be gone, so the bet from the
            // lost round is not carried over.
            WaitFor(() => Sicbo3D_MainGame.Instance.stu == 2 && GameObject.Find("Bet_SMALL/Frame") == null, 60f, "the next betting on a clear table");
            // 1 2 3 adds to 6, a small total, so SMALL must win with a red frame and no error box.
            Dice("1 2 3");
            Press("SMALL");
            WaitFor(() => host.Text("LastRoll/Dice3") == "3" && host.Text("LastRoll/Dice1") == "1", 60f, "the next round's dice");
            WaitFor(() => Find<UISprite>("Bet_SMALL/Frame").spriteName == "Frame_red_01", 30f, "the result");
            Assert.Null(Shown);
        }

        [Fact]
        public void ExitThemeReturnsToTheSelection()
        {
            Join();
            // The server ending the theme sends the client back to the lobby scene.
            server.ExitTheme("player1");
            WaitFor(() => Application.loadedLevelName == "Lobby", what: "the lobby");
        }

        [Fact]
        public void HomeLeavesTheTable()
        {
            Join();
            host.Click("HomeBtn");
            WaitFor(() => Application.loadedLevelName == "Lobby", what: "the lobby");
            // Home both loads the lobby and tells the server that the player left; the server log
            // line confirms the second part.
            WaitFor(() => server.Log.Contains("player1 left game 3804"), what: "the leave");
        }

        [Fact]
        public void AMessageOutOfRoundOrderIsReportedAndEndsTheGame()
        {
            Join();
            WaitForBetting();
            // A result message arrives during betting, out of round order.
            Send(Sicbo3DProtocol.SICBO_G2U_GAME_RESULTING, 0);
            WaitFor(() => Shown != null, what: "the error box");
            // The box ends with the code (200), and the client sends a log naming the state it got
            // and the one it was in.
            Assert.EndsWith("(200)", Shown);
            WaitFor(() => server.Log.Any(l => l.Contains("client log from player1: *** Recv state err!(GAME_RESULTING), pre:(BETTING)")), what: "the client log");
            // After the box is confirmed, the game leaves for the lobby within a tenth of a
            // second.
            host.Click("MessageOK");
            host.Wait(0.1f);
            Assert.Equal("Lobby", Application.loadedLevelName);
        }

        [Fact]
        public void TheIdleTimeOutClosesTheGame()
        {
            Join();
            // With RealTimeScale at zero the table is left alone; the wait allows 155 seconds for
            // a box naming a 150 time-out.
            PlayerLoop.RealTimeScale = 0f;
            WaitFor(() => Shown != null, 155f, "the time-out");
            Assert.Contains("(204) - TimeOut 150", Shown);
            host.Click("MessageOK");
            WaitFor(() => Application.loadedLevelName == "Lobby", what: "the lobby");
        }

        [Fact]
        public void ABetOverTheTableMaximumOrTheBalanceIsRefused()
        {
            // With 250 in hand and a 300 table maximum, BIG and SMALL take 200 and leave 50, so
            // the SUM_9 chip of 100 is refused for the balance and no frame appears.
            Join(new Sicbo3DGame { MaxBet = 300 }, 250);
            WaitForBetting();
            Press("BIG", "SMALL", "SUM_9");
            Assert.Equal("Not enough money.", Shown);
            Assert.Equal("200", host.Text("BetBar/TotalBet"));
            Assert.Equal("50", host.Text("TopBar/Money"));
            Assert.Null(GameObject.Find("Bet_SUM_9/Frame"));
            host.Click("MessageOK");
            server.ChangeMoney("player1", 1000);
            // The client's own balance is polled so the next presses are checked against 1000 and
            // not the old 50.
            WaitFor(() => Sicbo3D.Sicbo3DClient.Instance.m_userClient.money == 1000, what: "the new balance");
            // The first SUM_9 chip brings the total to 300; the second would make 400, so it is
            // refused for the table maximum and only one coin sits on the spot.
            Press("SUM_9", "SUM_9");
            Assert.Equal("The total bet may not be more than 300.", Shown);
            Assert.Equal("300", host.Text("BetBar/TotalBet"));
            Assert.Equal(1, GameObject.Find("Bet_SUM_9/Coins").transform.childCount);
        }

        [Fact]
        public void ABettingMessageWhileTheResultIsAwaitedIsDropped()
        {
            // DrawTime is set to 12 for this game; the betting message with 15 is pushed once stu
            // has reached the result stage.
            Join(new Sicbo3DGame { DrawTime = 12 });
            WaitForBetting();
            Dice("4 4 5");
            WaitFor(() => Sicbo3D_MainGame.Instance.stu == 4, 60f, "the result stage");
            Send(Sicbo3DProtocol.SICBO_G2U_GAME_BETTING, 15);
            // The pushed betting message must be dropped: the result still lights BIG red for 4 4
            // 5, and no error box appears.
            WaitFor(() => GameObject.Find("Bet_BIG/Frame") != null, 30f, "the result");
            Assert.Equal("Frame_red_01", Find<UISprite>("Bet_BIG/Frame").spriteName);
            Assert.Null(Shown);
        }

        [Fact]
        public void AStopThatComesWithTheBettingCountsNoBetOfTheLastRound()
        {
            // StopTime is set to 20 for this game; after a round with a BIG bet has ended, its
            // Stopped flag is waited on.
            Sicbo3DGame game = Join(new Sicbo3DGame { StopTime = 20 });
            WaitForBetting();
            Press("BIG");
            WaitForResult();
            Dice("2 2 2");
            // No frame runs while the next round's betting and stop come in; the drawing follows
            // once the table has moved on from waiting.
            Assert.True(SpinWait.SpinUntil(() => { lock (server.Lock) return game.Stopped; }, 10000), "timed out waiting for the stop");
            // The wait also ends on an error box so that a failure shows up at once; the assertion
            // after it requires that no box appeared.
            WaitFor(() => host.Text("LastRoll/Dice1") == "2" && host.Text("LastRoll/Dice3") == "2" || Shown != null, 60f, "the next dice");
            Assert.Null(Shown);
        }
    }
}
