/*
 * Tests the shared client platform through small scenes that do not need a full game: joining a
 * test table, losing a connection with reconnect off, the slot bar's bet steps and auto-spin, the
 * top bar's money roll, queued message boxes and the command sender's local mode. Each test builds
 * only the widgets it needs through Kit, drives them with host clicks and waits, and then reads
 * labels back by path. JoinGame and TestClient form a minimal server and client pair. Join starts
 * that pair and returns only once the first answer has arrived.
 */
using System.Collections.Generic;
using Example;
using GameServer;
using Gt2.Common;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>The shared platform's rules and branches that the games' scenes do not take.</summary>
    public class PlatformTests : SceneTest
    {
        /// <summary>
        /// The same id is returned by JoinGame on the server and passed to RegistGameClient on the
        /// client, so both sides meet at one table.
        /// </summary>
        const int TestGameId = 9001;

        /// <summary>Answers a join with the player's money.</summary>
        class JoinGame : Game
        {
            public override int GameId { get { return TestGameId; } }
            public override void OnJoin(Session s)
            {
                // Type 1 carrying a single Int32 is the only command this game sends, which
                // matches TestClient reading exactly one Int32 from every command.
                Command c = new Command(1);
                c.WriteInt32(s.Money);
                s.Send(c);
            }
            public override void OnCommand(Session s, Command cmd) { }
        }

        /// <summary>
        /// Records each command as its type and its first Int32, so assertions compare (type,
        /// value) pairs.
        /// </summary>
        class TestClient : GameClient
        {
            public readonly List<(byte, int)> Got = new List<(byte, int)>();
            public override void OnCommand(Command cmd) { Got.Add((cmd.type, cmd.ReadInt32())); }
        }

        /// <summary>
        /// Returns only after the first command has been recorded, so a caller gets a client that
        /// is joined and already holds (1, money).
        /// </summary>
        TestClient Join()
        {
            StartServer(new JoinGame());
            TestClient client = new TestClient();
            ClientNetwork.Instance.RegistGameClient(client, TestGameId, "IG_Test");
            WaitFor(() => client.Got.Count == 1, what: "the join answer");
            return client;
        }

        [Fact]
        public void WithReconnectSwitchedOffALostConnectionStaysLost()
        {
            TestClient client = Join();
            int notices = 0;
            client.dgOnReconnectNotify += () => notices++;
            // Reconnect is switched off on the ClientNetwork singleton before the drop, so after 3
            // s the client must be disconnected and the notify handler must never have run.
            ClientNetwork.Instance.m_bEnableReconnect = false;
            server.Drop("player1");
            host.Wait(3f);
            Assert.True(client.m_userClient.IsDisconnected());
            Assert.Equal(0, notices);
        }

        /// <summary>
        /// Every spin the bar reports is appended to spins; the asserts below show that the total
        /// is the bet times nine, e.g. bet 10 gives 90.
        /// </summary>
        IG_SlotBar SlotBar(List<int> spins)
        {
            GameObject root = Kit.Root("Scene");
            IG_SlotBar bar = Kit.SlotBar(root, 9);
            Kit.Load(root);
            bar.SetBetLevel(new[] { 1, 5, 10 });
            bar.SetSpinBtnClickedCB(total => spins.Add(total));
            return bar;
        }

        [Fact]
        public void SlotBarStepsTheBetWithinItsLevelsAndSpinsWithTheTotal()
        {
            List<int> spins = new List<int>();
            IG_SlotBar bar = SlotBar(spins);
            bar.SetMoney(1000, out bool canSpin, false);
            Assert.True(canSpin);
            // Minus at the lowest level stays at 1; three Pluses then step 1 → 5 → 10 and stop at
            // the top level.
            host.Click("MinusBtn");
            Assert.Equal("1", host.Text("SlotBar/Bet"));
            host.Click("PlusBtn");
            host.Click("PlusBtn");
            host.Click("PlusBtn");
            Assert.Equal("10", host.Text("SlotBar/Bet"));
            Assert.Equal("90", host.Text("SlotBar/TotalBet"));
            host.Click("SpinBtn");
            Assert.Equal(new[] { 90 }, spins);

            // With 50 money the 90 total is unaffordable, so Spin does nothing; Minus drops the
            // bet to 5 (total 45 ≤ 50) and that spin goes through, then Plus back to 10 makes it
            // unaffordable again.
            bar.SetMoney(50, out canSpin, false);
            Assert.False(canSpin);
            host.Click("SpinBtn");
            Assert.Single(spins);
            host.Click("MinusBtn");
            host.Click("SpinBtn");
            Assert.Equal(new[] { 90, 45 }, spins);
            host.Click("PlusBtn");
            host.Click("SpinBtn");
            Assert.Equal(2, spins.Count);
            // Once the buttons are disabled, Minus leaves the bet at 10.
            bar.SetPositiveNegativeBtnsDisable(true);
            host.Click("MinusBtn");
            Assert.Equal("10", host.Text("SlotBar/Bet"));
        }

        [Fact]
        public void SlotBarAutoSpinRepeatsAfterEachSpinUntilSwitchedOffOrUnaffordable()
        {
            List<int> spins = new List<int>();
            IG_SlotBar bar = SlotBar(spins);
            List<bool> autoStates = new List<bool>();
            // Records each auto-spin switch and shows it on the button.
            bar.SetChangeAutoSpinStateCB(on => { autoStates.Add(on); bar.SetAutoSpinBtnActive(on); });
            // Money 20 covers two spins of 1 × 9 = 9; after it is set to 8, which is below 9, the
            // next finish starts no spin and auto-spin switches itself off.
            bar.SetMoney(20, out bool _, false);
            host.Click("AutoSpinBtn");
            host.Wait(0.1f);
            Assert.Equal(new[] { 9 }, spins);
            bar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
            host.Wait(0.6f);
            Assert.Equal(2, spins.Count);
            bar.SetMoney(8, out bool canSpin, true);
            Assert.False(canSpin);
            bar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
            host.Wait(0.6f);
            Assert.Equal(2, spins.Count);
            // Auto-spin was switched on once by the click and off once when money ran short.
            Assert.Equal(new[] { true, false }, autoStates);

            bar.SetMoney(100, out canSpin, false);
            host.Click("AutoSpinBtn");
            host.Wait(0.1f);
            Assert.Equal(3, spins.Count);
            bar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
            // Stop is clicked after the spin finishes but before the 0.6 s wait, so no fourth spin
            // is started.
            host.Click("AutoStopBtn");
            host.Wait(0.6f);
            Assert.Equal(3, spins.Count);
        }

        [Fact]
        public void TopBarMoneyRollsToItsTargetAndCallsBack()
        {
            GameObject root = Kit.Root("Scene");
            IG_TopBar bar = Kit.TopBar(root);
            Kit.Load(root);
            int done = 0;
            bar.SetFinishRollingCB(() => done++);
            // Rolling from 100 to 400 over 1.0 s: at 0.5 s the label lies between 200 and 300, and
            // after 1.1 s it reads 400 with the callback run once.
            bar.SetMoneyRollingTime(1.0);
            bar.SetMoneyNow(100);
            bar.AddMoney(300);
            host.Wait(0.5f);
            Assert.InRange(int.Parse(host.Text("TopBar/Money")), 200, 300);
            Assert.Equal(0, done);
            host.Wait(0.6f);
            Assert.Equal("400", host.Text("TopBar/Money"));
            Assert.Equal(1, done);
            // Setting the value already shown still runs a roll and calls back again.
            bar.SetMoney(400);
            host.Wait(1.1f);
            Assert.Equal(2, done);
        }

        [Fact]
        public void MessageBoxShowsItsTextAndOkRunsTheCallback()
        {
            int confirmed = 0;
            // Normal messages are shown in order, while a Critical one goes ahead of queued Normal
            // ones but not ahead of the one on screen: first (+1), urgent (+10), then later with
            // no callback, giving 11 and the box removed.
            TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Normal, TopViewModel.MessageUI_BtnType.OnlyConfirm, "first", () => confirmed += 1);
            TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Normal, TopViewModel.MessageUI_BtnType.OnlyConfirm, "later");
            TopViewModel.Instance().ShowMessageUI(TopViewModel.MessageUI_Priority.Critical, TopViewModel.MessageUI_BtnType.OnlyConfirm, "urgent", () => confirmed += 10);
            Assert.Equal("first", host.Text("MessageBox/MessageText"));
            host.Click("MessageOK");
            Assert.Equal(1, confirmed);
            Assert.Equal("urgent", host.Text("MessageBox/MessageText"));
            host.Click("MessageOK");
            host.Click("MessageOK");
            Assert.Equal(11, confirmed);
            Assert.Null(GameObject.Find("MessageBox"));
        }

        [Fact]
        public void CmdSenderInLocalModeHandsTheCommandToTheLocalServer()
        {
            List<Command> sent = new List<Command>(), local = new List<Command>();
            // The first function takes network sends and the second the local server's; the
            // finally restores isLocalMode because the sender is a singleton shared by every test.
            iG_cmdSender.Instance.setSendFunc(sent.Add, local.Add);
            Command cmd = new Command(3);
            try
            {
                iG_cmdSender.Instance.isLocalMode = true;
                iG_cmdSender.Instance.SendToServerCommand(cmd);
            }
            finally { iG_cmdSender.Instance.isLocalMode = false; }
            Assert.Same(cmd, Assert.Single(local));
            Assert.Empty(sent);
        }
    }
}
