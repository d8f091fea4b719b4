/*
 * Plays the FaFaFa slot scene against a game server started by each test. Start sets the player's
 * money, speeds frames up, builds the scene, and waits until the join shows that money and the top
 * bar opens. Spin clicks an optional cheat and then the spin button, and RoundEnd waits for the
 * top bar to open again, so a round is Spin followed by RoundEnd. Checks read sprite names and
 * label texts from the scene, the server's balance, and the command bodies the server recorded,
 * counted by type. Because the game keeps its data in static fields, the constructor resets them
 * before each test.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using GameServer;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>The FaFaFa slot game played through its scene against the server stand-in. The cheat
    /// panel forces the faces: on its ground face (no win) Fux3 lays three God Fu on the middle line
    /// (20 line bets), Drumx4_Caix3 four drums on the top line (30) and three Cai on the bottom line
    /// (20), Featurex2 a gold Fa on top of reels 1 and 3 (no win), Featurex4 on reels 0, 1, 3 and 4
    /// (every line five of reel 2's symbol, from both sides: 1200), AllSame_Boy_2 boys with
    /// gold Fa on reels 1 and 3 (3600), FreeSpins_1x10 three scatters and FreeSpins_2x10 three with
    /// one under a gold Fa (10 free games).</summary>
    public class FaFaFaTests : SceneTest
    {
        /// <summary>
        /// Indexed by the symbol ids in FaFaFa_GameData.mMainReelFace, so the order has to match
        /// the game's ids; id 3, for example, gives Symbol_GodFu.
        /// </summary>
        static readonly string[] Symbols = { "Symbol_FaGold", "Symbol_FaSilver", "Symbol_GodTsai", "Symbol_GodFu", "Symbol_Boy",
            "Symbol_Girl", "Symbol_Drum", "Symbol_Jade", "Symbol_Cracker", "Symbol_Coin", "Symbol_Scatter" };

        public FaFaFaTests()
        {
            // The game's data is static, as in the game: a new scene starts before any join.
            FaFaFa_GameData.m_bJoinLobbyComplete = false;
            // A free game flagged by an earlier test would otherwise carry over into this test's
            // join.
            FaFaFa_GameData.m_bFreeGameStart = false;
        }

        void Start(int money = 100000)
        {
            // StartMoney is the balance the player joins with; the wait below compares the top bar
            // to it as text, which is "100000" with the default.
            StartServer(new FaFaFaGame()).StartMoney = money;
            // Nothing in this game times out: frames run as fast as they may.
            PlayerLoop.RealTimeScale = 100f;
            FaFaFaScene.Build(new string[0]);
            WaitFor(() => Money == money.ToString() && Ready, what: "the join");
        }

        /// <summary>The top bar's buttons are open only while the game waits for a spin.</summary>
        static bool Ready { get { return Find<UIButton>("HomeBtn").isEnabled; } }
        string Money { get { return host.Text("TopBar/Money"); } }
        static bool Shown(string name) { return GameObject.Find(name) != null; }
        static bool Open(string button) { return Shown(button) && Find<UIButton>(button).isEnabled; }
        static string Sprite(string name) { return Find<UISprite>(name).spriteName; }
        /// <summary>
        /// Cells are numbered reel by reel with three rows each, so cell = reel * 3 + row. Reel(4)
        /// is "Reel04", the middle of reel 1, and cells 1, 4 and 7 form the middle line.
        /// </summary>
        static string Reel(int cell) { return Sprite("Reel" + cell.ToString("00")); }
        /// <summary>
        /// Returns all 15 cells in cell order, which is the order the tests compare against
        /// mMainReelFace.
        /// </summary>
        static string[] Reels() { return Enumerable.Range(0, 15).Select(Reel).ToArray(); }

        /// <summary>Clicks the cheat (if any) and the spin button, and waits for the spin to start.</summary>
        void Spin(string cheat = null)
        {
            // The cheat is clicked first so that the forced face applies to this spin. The wait
            // ends as soon as the top bar closes, not at the server's answer; tests wait for that
            // through the money.
            if (cheat != null) host.Click(cheat);
            host.Click("SpinBtn");
            WaitFor(() => !Ready, what: "the spin");
        }

        /// <summary>
        /// Waits 60 seconds by default; after the free game's Take, the tests allow only 20.
        /// </summary>
        void RoundEnd(float maxSeconds = 60f) { WaitFor(() => Ready, maxSeconds, "the end of the round"); }

        /// <summary>The bodies of the commands of this type the server received.</summary>
        List<byte[]> Received(int type)
        {
            // ToList runs inside the lock, so the caller gets a copy made while server.Lock is
            // held.
            lock (server.Lock) return server.Received.Where(r => r.type == type).Select(r => r.body).ToList();
        }

        [Fact]
        public void JoinShowsTheServersFaceTheLowestBetAndTheMoney()
        {
            Start();
            // Each id in the server's face maps through Symbols to the sprite name its cell shows.
            Assert.Equal(FaFaFa_GameData.mMainReelFace.Select(id => Symbols[id]), Reels());
            Assert.Equal("1", host.Text("SlotBar/Bet"));
            // Nine lines at line bet 1 make the total bet 9.
            Assert.Equal("9", host.Text("SlotBar/TotalBet"));
            Assert.Equal("100000", Money);
            Assert.Equal("BGM_Main", igamingslib.SoundManager.Instance().Music.name);
        }

        [Fact]
        public void SpinTakesTheBetStopsOnTheServersFaceSettlesAndAddsTheWin()
        {
            Start();
            Spin("Fux3");
            // The balance is 100000 - 9, because the total bet comes off when the spin's answer
            // arrives, before the reels stop.
            WaitFor(() => Money == "99991", what: "the bet taken at the spin's answer");
            RoundEnd();
            // Cells 1, 4 and 7 are the middle row of reels 0 to 2.
            Assert.Equal(new[] { "Symbol_GodFu", "Symbol_GodFu", "Symbol_GodFu" }, new[] { Reel(1), Reel(4), Reel(7) });
            Assert.Equal(FaFaFa_GameData.mMainReelFace.Select(id => Symbols[id]), Reels());
            Assert.Equal("20", host.Text("SlotBar/WinMoney"));
            // The balance is 99991 plus the 20 won by the three God Fu.
            Assert.Equal("100011", Money);
            // The cheat click and the spin each send exactly one command, and the spin's body
            // carries the line bet 1.
            Assert.Equal(new byte[] { 37, 0 }, Received(251).Single());
            Assert.Equal(new byte[] { 1, 0 }, Received(201).Single());
            Assert.Single(Received(211));
        }

        [Fact]
        public void SpinClickedWhileTheReelsStopSnapsThemToTheFace()
        {
            Start();
            Spin();
            WaitFor(() => Money == "99991", what: "the spin's answer");
            // Reel 14 still shows a spinning sprite once the answer is in, so the click below
            // lands while the reels are still turning.
            Assert.StartsWith("FakeSpin_", Reel(14));
            host.Click("SpinBtn");
            host.Wait(0.1f);
            // The second click snaps every cell to the face within a tenth of a second and sends
            // no new spin, as the single record after the round shows.
            Assert.Equal(FaFaFa_GameData.mMainReelFace.Select(id => Symbols[id]), Reels());
            RoundEnd();
            Assert.Single(Received(201));
        }

        [Fact]
        public void AutoSpinSpinsAgainByItselfUntilSwitchedOff()
        {
            Start();
            host.Click("AutoSpinBtn");
            Assert.True(Shown("AutoStopBtn"));
            // Spins are counted from the server's records, and PlusBtn stays closed while auto
            // spin runs.
            WaitFor(() => Received(201).Count >= 2, 60, "a second spin by itself");
            Assert.False(Open("PlusBtn"));
            host.Click("AutoStopBtn");
            RoundEnd();
            int spins = Received(201).Count;
            // After the stop, the current round ends, and ten more seconds with no new record show
            // that no spin follows.
            host.Wait(10f);
            Assert.Equal(spins, Received(201).Count);
            Assert.True(Shown("AutoSpinBtn"));
        }

        [Fact]
        public void PlusAndMinusStepTheBetWithinItsLevelsAndTheSpinSendsTheLineBet()
        {
            Start();
            // Minus at the lowest level leaves the bet at 1.
            host.Click("MinusBtn");
            Assert.Equal("1", host.Text("SlotBar/Bet"));
            host.Click("PlusBtn");
            host.Click("PlusBtn");
            // Two steps up reach line bet 5, which is 45 in total; one step down gives 2, which is
            // 18.
            Assert.Equal("45", host.Text("SlotBar/TotalBet"));
            host.Click("MinusBtn");
            Assert.Equal("2", host.Text("SlotBar/Bet"));
            Assert.Equal("18", host.Text("SlotBar/TotalBet"));
            Spin();
            host.Click("PlusBtn");
            // The Plus clicked during the spin is ignored: 100000 - 18 = 99982, the bet stays 2,
            // and the body carries 2.
            WaitFor(() => Money == "99982", what: "the spin's answer");
            Assert.Equal("2", host.Text("SlotBar/Bet"));
            Assert.Equal(new byte[] { 2, 0 }, Received(201).Single());
        }

        [Fact]
        public void LineWinsAreShownOneByOneWithTheirAmountsLampsAndBoxes()
        {
            Start();
            Spin("Drumx4_Caix3");
            // Lines are shown one after another. The top line comes first (cells 0, 3, 6 and 9,
            // the four drums) with 30, then the bottom line (cells 2, 5 and 8) with 20, and each
            // line hides the previous line's boxes.
            WaitFor(() => Shown("Line1"), 30, "the top line");
            Assert.Equal("30", host.Text("Line1/LineWin"));
            Assert.Equal(new[] { "Lamp_Light_2", "Lamp_Light_2", "Lamp_Normal_3" }, new[] { Sprite("Lamp01"), Sprite("Lamp10"), Sprite("Lamp02") });
            Assert.True(new[] { "Box00", "Box03", "Box06", "Box09" }.All(Shown));
            Assert.False(Shown("Box12") || Shown("Line2"));
            WaitFor(() => Shown("Line2"), 5, "the bottom line");
            Assert.Equal("20", host.Text("Line2/LineWin"));
            Assert.True(new[] { "Box02", "Box05", "Box08" }.All(Shown));
            Assert.False(Shown("Box00") || Shown("Box11"));
            RoundEnd();
            Assert.Equal("50", host.Text("SlotBar/WinMoney"));
            // The win is 30 + 20 = 50, and the balance is 100000 - 9 + 50 = 100041.
            Assert.Equal("100041", Money);
        }

        [Fact]
        public void GoldFaSpreadsDownItsReelWithOrWithoutAWinAndABigWinShowsItsBanner()
        {
            Start();
            Spin("Featurex2");
            WaitFor(() => Shown("GoldFaSpread1") && Shown("GoldFaSpread3"), 30, "the spread");
            RoundEnd();
            // Gold Fa on reels 1 and 3 spreads to all three cells of each reel (cells 3 to 5 and 9
            // to 11) even though no line pays, so only the bet leaves the balance: 99991.
            Assert.Equal(Enumerable.Repeat("Symbol_FaGold", 6), new[] { 3, 4, 5, 9, 10, 11 }.Select(Reel));
            Assert.Equal("99991", Money);

            Spin("Featurex4");
            WaitFor(() => Shown("WinBig"), 60, "the big win banner");
            Assert.False(Shown("WinMiddle") || Shown("WinSmall"));
            RoundEnd();
            Assert.Equal("1200", host.Text("WinNumber"));
            // A 1200 win shows the big banner alone, and the balance is 99991 - 9 + 1200 = 101182.
            Assert.Equal("101182", Money);
        }

        [Fact]
        public void AllSameFaceShowsItsWordsAndRollsItsWin()
        {
            Start();
            Spin("AllSame_Boy_2");
            WaitFor(() => Shown("AllSameWord0"), 30, "the all-same words");
            Assert.Equal(new[] { "AllSameWord_Shi", "AllSameWord_Wa" }, new[] { Sprite("AllSameWord0"), Sprite("AllSameWord1") });
            // Boys with gold Fa make every cell part of the win, so all 15 boxes show.
            Assert.All(Enumerable.Range(0, 15), cell => Assert.True(Shown("Box" + cell.ToString("00"))));
            RoundEnd();
            Assert.All(Reels(), s => Assert.Matches("^Symbol_(Boy|FaGold)", s));
            Assert.Equal("3600", host.Text("WinNumber"));
            Assert.Equal("3600", host.Text("SlotBar/WinMoney"));
            // The balance is 100000 - 9 + 3600 = 103591.
            Assert.Equal("103591", Money);
        }

        [Fact]
        public void FreeGameStartsCountsItsSpinsAddsARetriggerAndEndsWithTheSummaryAndTake()
        {
            Start();
            Spin("FreeSpins_2x10");
            // Three scatters, one of them under a gold Fa, stop at the Start button with a count
            // of 0 of 10, the free reel background and the free music.
            WaitFor(() => Open("StartBtn"), 60, "the free game's Start");
            Assert.Equal("Symbol_Scatter", Reel(4));
            Assert.Equal("ReelBack_Free", Find<UITexture>("ReelBack").mainTexture.name);
            Assert.Equal(new[] { "0", "10" }, new[] { host.Text("FGCountNow"), host.Text("FGCountAll") });
            Assert.Equal("BGM_Free", igamingslib.SoundManager.Instance().Music.name);
            host.Click("StartBtn");
            WaitFor(() => host.Text("FGCountNow") == "1", 30, "the first free spin");
            // The retrigger cheat clicked during the free game adds 10 spins: FGCountAll becomes
            // 20, FGPlus10 shows, and the count goes on from 2.
            host.Click("FreeSpins_1x10");
            WaitFor(() => host.Text("FGCountAll") == "20", 30, "the retrigger");
            Assert.Equal("FGPlus10", Sprite("FGPlus"));
            Assert.Equal("2", host.Text("FGCountNow"));
            host.Click("Featurex2");
            WaitFor(() => Shown("GoldFaSpread1") && Shown("GoldFaSpread3"), 30, "a free spin's spread with no win");

            // The 300 seconds covers all 20 free spins.
            WaitFor(() => Open("TakeBtn"), 300, "the summary");
            Assert.Equal("20", host.Text("FGCountNow"));
            int freeWin = int.Parse(host.Text("WinNumber"));
            // Only the first spin's 9 left the balance; the free spins cost nothing, and their win
            // is already on the server at the summary.
            Assert.Equal(100000 - 9 + freeWin, server.GetMoney("player1"));
            Assert.Equal(server.GetMoney("player1").ToString(), Money);
            host.Click("TakeBtn");
            RoundEnd(20);
            Assert.Equal("ReelBack", Find<UITexture>("ReelBack").mainTexture.name);
            Assert.Equal("BGM_Main", igamingslib.SoundManager.Instance().Music.name);
            // Each of the 20 free spins sends one 202 and one 212 but no 201, so the next normal
            // spin brings the 201 count to 2.
            Assert.Equal(20, Received(202).Count);
            Assert.Equal(20, Received(212).Count);
            Spin();
            RoundEnd();
            Assert.Equal(2, Received(201).Count);
        }

        [Fact]
        public void FreeSpinShowsItsAllSameWinAfterItsLinesAndItsExtraGamesAfterItsAllSame()
        {
            Start();
            Spin("FreeSpins_1x10");
            WaitFor(() => Open("StartBtn"), 60, "the free game's Start");
            host.Click("Fux3");
            Assert.True(GameServer.Program.Execute(server, new[] { "3213", "allsame", "100" }));
            host.Click("StartBtn");
            WaitFor(() => host.Text("FGCountNow") == "2", 60, "the second free spin");
            // The first free spin wins 120: 20 from the three God Fu plus the 100 given to the
            // server command. The top bar already matches the server's balance.
            Assert.Equal("120", host.Text("SlotBar/WinMoney"));
            Assert.Equal(server.GetMoney("player1").ToString(), Money);
            // The second spin is drawn already: these go to the third, shown whole once the fourth starts.
            host.Click("FreeSpins_1x10");
            Assert.True(GameServer.Program.Execute(server, new[] { "3213", "allsame", "100" }));
            WaitFor(() => host.Text("FGCountNow") == "4", 60, "the fourth free spin");
            // The retrigger takes the total to 20, and the money still matches the server after
            // the all-same spin.
            Assert.Equal("20", host.Text("FGCountAll"));
            Assert.Equal(server.GetMoney("player1").ToString(), Money);
        }

        [Fact]
        public void InfoButtonOpensAndClosesTheInfoAndASpinClosesIt()
        {
            Start();
            host.Click("InfoBtn");
            Assert.True(Shown("GameInfoText"));
            host.Click("InfoBtn");
            // Closing hides the whole GameInfo, not only its text.
            Assert.False(Shown("GameInfo"));
            host.Click("InfoBtn");
            Spin();
            // Opened again, the info closes as soon as a spin starts.
            Assert.False(Shown("GameInfo"));
        }

        [Fact]
        public void HomeLeavesTheGame()
        {
            Start();
            host.Click("HomeBtn");
            // The leave is seen on the server, where no session keeps a game.
            WaitFor(() => server.Sessions().All(s => s.Game == null), what: "the leave");
        }

        [Fact]
        public void MoneyPushedByTheServerReachesTheTopBarAndLiveMoneyAfterItsConfirm()
        {
            Start();
            server.PushMoney("player1", 500, false);
            // A push without a confirm lands at once.
            WaitFor(() => Money == "100500", what: "the pushed money");
            server.PushMoney("player1", 7, true);
            WaitFor(() => host.Text("MessageBox/MessageText") == "LiveMoneyAdded : 7", what: "the confirm box");
            // A push with a confirm waits in a message box and adds the 7 only after OK.
            Assert.Equal("100500", Money);
            host.Click("MessageOK");
            WaitFor(() => Money == "100507", what: "the confirmed money");
        }

        [Fact]
        public void ReconnectInASpinJoinsAgainWithTheSpinSettledAndExitThemeLeavesTheScene()
        {
            Start();
            Spin("Fux3");
            WaitFor(() => Money == "99991", what: "the spin's answer");
            // The spin's answer is in and the reels have stopped, but the settle has not run when
            // the connection drops.
            WaitFor(() => !Open("SpinBtn"), 10, "the reels' stop");
            // Slower frames: the game joins again before its settle was due.
            PlayerLoop.RealTimeScale = 5f;
            server.Drop("player1");
            // The join again shows the win settled: 99991 + 20.
            WaitFor(() => Ready && Money == "100011", 10, "the join again, with the spin settled");
            PlayerLoop.RealTimeScale = 100f;
            host.Wait(1f);
            Spin();
            RoundEnd();
            // There are two spin records, the one before the drop and this one, so the reconnect
            // itself sent no spin.
            Assert.Equal(2, Received(201).Count);

            server.ExitTheme("player1");
            WaitFor(() => !Shown("FaFaFa"), what: "the scene's unloading");
            // ExitTheme unloads the scene and clears the static join flag that the constructor
            // also resets.
            Assert.False(FaFaFa_GameData.m_bJoinLobbyComplete);
        }

        [Fact]
        public void ReconnectInTheFreeGameStartsItAgainWithItsWinCountAndTextures()
        {
            Start();
            // A scatter under a gold Fa: the free game waits for the join, whose face shows the scatter itself.
            Spin("FreeSpins_2x10");
            WaitFor(() => Open("StartBtn"), 60, "the free game's Start");
            server.Drop("player1");
            // The reconnect first shows the normal reel background, then the join's face enters
            // the free game again.
            WaitFor(() => Find<UITexture>("ReelBack").mainTexture.name == "ReelBack", 10, "the reconnect");
            WaitFor(() => Find<UITexture>("ReelBack").mainTexture.name == "ReelBack_Free", 30, "the free game's entry again");
            Assert.Equal("Symbol_Scatter", Reel(4));
            // The gold bats land before the Start is taken.
            host.Wait(5f);
            host.Click("Fux3");
            host.Click("StartBtn");
            WaitFor(() => host.Text("SlotBar/WinMoney") == "20", 30, "the first free win");
            server.Drop("player1");
            WaitFor(() => Open("StartBtn"), 60, "the free game's Start again");
            // Dropped after the first free win, the game comes back to Start with that win, a
            // count of 1 of 10 and the free reel background.
            Assert.Equal("20", host.Text("SlotBar/WinMoney"));
            Assert.Equal(new[] { "1", "10" }, new[] { host.Text("FGCountNow"), host.Text("FGCountAll") });
            Assert.Equal("ReelBack_Free", Find<UITexture>("ReelBack").mainTexture.name);
            host.Click("StartBtn");
            WaitFor(() => Open("TakeBtn"), 300, "the summary");
            // The summary's win equals everything above the starting money, less the one bet.
            Assert.Equal(server.GetMoney("player1") - 100000 + 9, int.Parse(host.Text("WinNumber")));
            host.Click("TakeBtn");
            RoundEnd(20);
            Assert.Equal("ReelBack", Find<UITexture>("ReelBack").mainTexture.name);
            // Ten free spins with no retrigger send ten 212s in all, across both drops.
            Assert.Equal(10, Received(212).Count);
        }

        [Fact]
        public void CheatPanelSendsTheCodesOfItsItems()
        {
            Start();
            host.Click("YouWin_1");
            host.Click("Drumx4_Caix3");
            WaitFor(() => Received(251).Count == 2, what: "the cheat requests");
            // Each cheat click sends its own request and no spin, so the top bar stays open.
            Assert.Equal(new[] { new byte[] { 1, 0 }, new byte[] { 39, 0 } }, Received(251));
            Assert.True(Ready);
        }

        [Fact]
        public void CheatPanelIsHiddenInAReleaseBuild()
        {
            igamingslib.VersionEx.IS_RELEASE_VERSION = true;
            try
            {
                Start();
                Assert.False(Shown("CheatPanel"));
            }
            finally { igamingslib.VersionEx.IS_RELEASE_VERSION = false; }
        }

        [Fact]
        public void SpinIsRefusedBelowTheBetAndWithAMessageBelowTheGamesMinimum()
        {
            Start(5);
            host.Click("SpinBtn");
            // A balance of 5 is below the total bet of 9, so the click does nothing.
            host.Wait(0.5f);
            Assert.True(Ready);
            server.PushMoney("player1", 45, false);
            WaitFor(() => Money == "50", what: "the pushed money");
            host.Click("SpinBtn");
            // A balance of 50 pays the bet but is under the game's minimum, which brings a message
            // instead of a spin.
            Assert.Equal("Your money is below the minimum of this game.", host.Text("MessageBox/MessageText"));
            host.Click("MessageOK");
            host.Wait(0.5f);
            Assert.True(Ready);
            Assert.Empty(Received(201));
        }

        [Fact]
        public void ABetLoweredToWhatTheBalancePaysSpinsAndOneRaisedPastItDoesNot()
        {
            Start();
            for (int i = 0; i < 5; i++) host.Click("PlusBtn");
            server.PushMoney("player1", -99700, false);
            // Five steps up give a total bet of 450, and the pushed -99700 leaves 300, so the spin
            // button closes.
            WaitFor(() => Money == "300" && !Open("SpinBtn"), what: "the pushed money at total bet 450");
            host.Click("MinusBtn");
            host.Click("MinusBtn");
            Spin();
            RoundEnd();
            // Two steps down make line bet 10, a total of 90, which 300 pays; the body carries 10,
            // and the balance becomes 300 - 90 + win.
            Assert.Equal(new byte[] { 10, 0 }, Received(201).Single());
            Assert.Equal(300 - 90 + int.Parse(host.Text("SlotBar/WinMoney")), server.GetMoney("player1"));
            Assert.Equal(server.GetMoney("player1").ToString(), Money);
            host.Click("PlusBtn");
            host.Click("PlusBtn");
            // Raised past what the balance pays, the spin button closes, and a click on it sends
            // nothing.
            Assert.False(Open("SpinBtn"));
            host.Click("SpinBtn");
            host.Wait(0.5f);
            Assert.True(Ready);
            Assert.Single(Received(201));
        }
    }
}
