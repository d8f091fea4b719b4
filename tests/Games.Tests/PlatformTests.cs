using System.Collections.Generic;
using System.Linq;
using Example;
using GameServer;
using Gt2.Common;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>The shared platform driven directly, through a test game on the server stand-in.</summary>
    public class PlatformTests : SceneTest
    {
        const int TestGameId = 9001;

        /// <summary>Answers a join with the player's money, and echoes each command with one added.</summary>
        class EchoGame : Game
        {
            public override int GameId { get { return TestGameId; } }
            public override void OnJoin(Session s)
            {
                Command c = new Command(1);
                c.WriteInt32(s.Money);
                s.Send(c);
            }
            public override void OnCommand(Session s, Command cmd)
            {
                Command c = new Command((byte)(cmd.type + 1));
                c.WriteInt32(cmd.ReadInt32() + 1);
                s.Send(c);
            }
        }

        class TestClient : GameClient
        {
            public readonly List<(byte, int)> Got = new List<(byte, int)>();
            public override void OnCommand(Command cmd) { Got.Add((cmd.type, cmd.ReadInt32())); }
        }

        TestClient Join()
        {
            StartServer(new EchoGame());
            TestClient client = new TestClient();
            ClientNetwork.Instance.RegistGameClient(client, TestGameId, "IG_Test");
            WaitFor(() => client.Got.Count == 1, what: "the join answer");
            return client;
        }

        [Fact]
        public void AClientJoinsThroughTheNetworkReceivesItsAnswerAndLeaves()
        {
            TestClient client = Join();
            Assert.Equal(((byte)1, 100000), client.Got[0]);
            Assert.Equal(100000, client.m_userClient.money);
            Command cmd = new Command(5);
            cmd.WriteInt32(41);
            client.SendCommand(cmd);
            WaitFor(() => client.Got.Count == 2);
            Assert.Equal(((byte)6, 42), client.Got[1]);

            client.Leave();
            WaitFor(() => server.Sessions().All(s => s.Game == null), what: "the leave");
            client.SendCommand(cmd);
            host.Wait(0.5f);
            Assert.Single(server.Received);
        }

        [Fact]
        public void ALostConnectionReconnectsAndTellsTheClient()
        {
            TestClient client = Join();
            int notices = 0;
            client.dgOnReconnectNotify += () => notices++;
            server.Drop("player1");
            WaitFor(() => notices == 1, what: "the reconnect notice");
            Assert.False(client.m_userClient.IsDisconnected());

            ClientNetwork.Instance.m_bEnableReconnect = false;
            server.Drop("player1");
            host.Wait(3f);
            Assert.True(client.m_userClient.IsDisconnected());
            Assert.Equal(1, notices);
        }

        [Fact]
        public void MoneyPushedByTheServerReachesTheDelegateAndTheTopBar()
        {
            GameObject root = Kit.Root("Scene");
            IG_TopBar bar = Kit.TopBar(root);
            Kit.Load(root);
            TestClient client = Join();
            bar.SetMoneyNow(client.m_userClient.money);
            client.dgOnMoneyAdded += (money, add) => bar.AddMoney(add);
            List<int> live = new List<int>();
            client.dgOnLiveMoneyAdded += (money, add) => live.Add(add);

            server.PushMoney("player1", 500, false);
            WaitFor(() => host.Text("TopBar/Money") == "100500", what: "the pushed money on the top bar");
            Assert.Equal(100500, client.m_userClient.money);
            server.PushMoney("player1", 7, true);
            WaitFor(() => live.Count == 1);
            Assert.Equal(100507, client.m_userClient.money);
        }

        [Fact]
        public void ExitThemeTellsTheGameAndReturnsToTheSelection()
        {
            TestClient client = Join();
            int exits = 0;
            client.m_dgExitThemeCB += () => exits++;
            server.ExitTheme("player1");
            WaitFor(() => exits == 1);
            host.Wait(0.1f);
            Assert.Equal("Lobby", Application.loadedLevelName);
        }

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
            host.Click("MinusBtn");
            Assert.Equal("1", host.Text("SlotBar/Bet"));
            host.Click("PlusBtn");
            host.Click("PlusBtn");
            host.Click("PlusBtn");
            Assert.Equal("10", host.Text("SlotBar/Bet"));
            Assert.Equal("90", host.Text("SlotBar/TotalBet"));
            host.Click("SpinBtn");
            Assert.Equal(new[] { 90 }, spins);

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
            bar.SetChangeAutoSpinStateCB(on => { autoStates.Add(on); bar.SetAutoSpinBtnActive(on); });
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
            Assert.Equal(new[] { true, false }, autoStates);

            bar.SetMoney(100, out canSpin, false);
            host.Click("AutoSpinBtn");
            host.Wait(0.1f);
            Assert.Equal(3, spins.Count);
            bar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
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
            bar.SetMoneyRollingTime(1.0);
            bar.SetMoneyNow(100);
            bar.AddMoney(300);
            host.Wait(0.5f);
            Assert.InRange(int.Parse(host.Text("TopBar/Money")), 200, 300);
            Assert.Equal(0, done);
            host.Wait(0.6f);
            Assert.Equal("400", host.Text("TopBar/Money"));
            Assert.Equal(1, done);
            bar.SetMoney(400);
            host.Wait(1.1f);
            Assert.Equal(2, done);
        }

        [Fact]
        public void MessageBoxShowsItsTextAndOkRunsTheCallback()
        {
            int confirmed = 0;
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
        public void CmdSenderSendsToTheServerOrInLocalModeToTheLocalServer()
        {
            TestClient client = Join();
            List<Command> local = new List<Command>();
            iG_cmdSender.Instance.setSendFunc(client.SendCommand, local.Add);
            Command cmd = new Command(3);
            cmd.WriteInt32(1);
            iG_cmdSender.Instance.SendToServerCommand(cmd);
            WaitFor(() => client.Got.Count == 2);
            try
            {
                iG_cmdSender.Instance.isLocalMode = true;
                iG_cmdSender.Instance.SendToServerCommand(cmd);
            }
            finally { iG_cmdSender.Instance.isLocalMode = false; }
            Assert.Same(cmd, Assert.Single(local));
            Assert.Single(server.Received);
        }
    }
}
