/*
 * Runs the OK2 client scene against an OK2Game on the test server and checks joining, shooting,
 * blasting, room pushes and the ways a session ends. The constructor clears the game data and both
 * join singletons, because they outlive a single test. Join builds the scene and waits for the
 * room info. Shoot waits for a shot's acknowledgement by its bullet number, and Count tallies the
 * requests of one kind the server has received. Message reads the message box text, which the
 * asserts show is null while no box is up.
 */
using System.Linq;
using System.Net.Sockets;
using Example;
using GameServer;
using Gt2.Common;
using iG06;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    public class OK2Tests : SceneTest
    {
        public OK2Tests()
        {
            OK2_GameData.Instance.clear();
            OK2_Join_Recv.Instance.clear();
            OK2_Join_Send.Instance.clear();
        }

        OK2Game Join(int playerMax = 4)
        {
            // With PlayerMax 0 the room has no seat, so Join does not wait for room info.
            OK2Game game = new OK2Game { PlayerMax = playerMax };
            StartServer(game);
            OK2Scene.Build(new string[0]);
            if (playerMax > 0)
                WaitFor(() => host.Text("Info/Room") != "", what: "the game info");
            return game;
        }

        int Count(OK2_PkCmdType type) { lock (server.Lock) return server.Received.Count(r => r.type == (byte)type); }
        string Message { get { return host.Text("MessageBox/MessageText"); } }

        void Shoot(string bullet)
        {
            host.Click("ShootBtn");
            // The shot counts as done once the shoot info ends with the expected bullet number.
            WaitFor(() => host.Text("Info/Shoot").EndsWith("Bullet " + bullet), what: "the shoot ack");
        }

        [Fact]
        public void JoinSeatsThePlayerAndShowsTheGameInfo()
        {
            Join();
            // The first player gets room 1 and seat 0 of the four seats, and exactly one game-info
            // request was sent.
            Assert.Equal("Room 1  Seat 0 of 4  Dead ", host.Text("Info/Room"));
            Assert.Equal("[0] player1 100000", host.Text("Info/Players"));
            Assert.StartsWith("Script 1 at ", host.Text("Info/Scripts"));
            OK2_GameData data = OK2_GameData.Instance;
            Assert.Equal(1, data.m_iRoomID);
            Assert.Equal(1000, data.m_sThemeSetting.m_iMaxBet);
            Assert.Equal(1, Count(OK2_PkCmdType.OK2_PK_REQ_GAME_INFO));
            Assert.Equal("100000", host.Text("TopBar/Money"));
        }

        [Fact]
        public void AFullRoomShowsItsMessageAndGoesHome()
        {
            Join(playerMax: 0);
            // The box shows code 402, and the client returns to the Lobby scene on its own.
            WaitFor(() => Message == "This room is full.\n(402)", what: "the room-full message");
            host.Wait(0.1f);
            Assert.Equal("Lobby", Application.loadedLevelName);
        }

        [Fact]
        public void AShotIsChargedOrRefusedWhenTheCreditIsShort()
        {
            Join();
            Shoot("1");
            Assert.Equal("Bet 10  Credit 99990  Bullet 1", host.Text("Info/Shoot"));
            Assert.Equal("99990", host.Text("TopBar/Money"));
            WaitFor(() => host.Text("Info/Bullets") == "Bullets 0:1", what: "the bullet push");
            byte[] body = server.Received.Last().body;
            // The last received request carries the bet of 10 as an Int32 at offset 2 of its body.
            Assert.Equal(10, System.BitConverter.ToInt32(body, 2));

            // A bet of 1000 against 500 credits on the server makes the charge fail with 304; the
            // shoot info keeps the previous shot and the server's money is untouched.
            Find<OK2_FortCtrl>("MyFort").m_iBet = 1000;
            server.SetMoney("player1", 500);
            host.Click("ShootBtn");
            WaitFor(() => Message == "Not enough money.\n(304)", what: "the charge-failed box");
            Assert.Equal("Bet 10  Credit 99990  Bullet 1", host.Text("Info/Shoot"));
            Assert.Equal(500, server.GetMoney("player1"));
        }

        [Fact]
        public void ABlastIsSentAndPaidAndBadDataIsRefusedBeforeSending()
        {
            Join();
            Shoot("1");
            host.Click("BlastBtn");
            WaitFor(() => host.Text("Info/Blast").StartsWith("0:1 won"), what: "the blast ack");
            // The ack, the room's blast push and the now empty bullet list all arrive, and the top
            // bar then matches the server's money.
            WaitFor(() => host.Text("Info/Blasts") == "Blasts " + host.Text("Info/Blast"), what: "the room's blast push");
            WaitFor(() => host.Text("Info/Bullets") == "Bullets ", what: "the bullet list replaced");
            Assert.Equal(server.GetMoney("player1").ToString(), host.Text("TopBar/Money"));

            // The same bullet again: answered with -2, which is not shown but ends its wait.
            host.Click("BlastBtn");
            WaitFor(() => Count(OK2_PkCmdType.OK2_PK_BLAST_REQ) == 2);
            // The wait outlasts the 9–11 s request time-out seen in the mute test, so no time-out
            // box appears either.
            host.Wait(11f);
            Assert.Null(Message);

            // A blast whose hit list holds fish index 27 is refused by the client: the 203 box is
            // up at once, the client leaves the game, and no third blast request reaches the
            // server.
            iG06_BlastInfo bad = new iG06_BlastInfo();
            bad.m_vecHitFishInfo.Add(new iG06_HitFishInfo { m_iFishIndexID = 27 });
            OK2_Join_Send.Instance.Send_Blast_Req(1, 0, bad);
            Assert.Equal("The game had to close.\n(203)", Message);
            WaitFor(() => server.Sessions("player1").All(s => s.Game == null), what: "the leave");
            host.Wait(11f);
            Assert.Equal(2, Count(OK2_PkCmdType.OK2_PK_BLAST_REQ));
            // Closing the box hides it and goes back to the Lobby.
            host.Click("MessageOK");
            Assert.Null(Message);
            host.Wait(0.1f);
            Assert.Equal("Lobby", Application.loadedLevelName);
        }

        [Fact]
        public void RoomPushesReplaceThePlayerAndScriptLists()
        {
            Join();
            // A second connection joins with a game-info request, so the room pushes a two-player
            // list, and a one-player list again once that connection closes.
            TcpClient other = OtherPlayer("player2", OK2Game.Id, "IG_OK2", new Command((byte)OK2_PkCmdType.OK2_PK_REQ_GAME_INFO));
            WaitFor(() => host.Text("Info/Players") == "[0] player1 100000, [1] player2 100000", what: "the player push");
            other.Close();
            WaitFor(() => host.Text("Info/Players") == "[0] player1 100000", what: "the player push after the leave");

            // After the server's script command the push replaces the script list, leaving a
            // single script numbered 2.
            Assert.True(GameServer.Program.Execute(server, new[] { "3606", "script" }));
            WaitFor(() => host.Text("Info/Scripts").StartsWith("Script 2 at "), what: "the script push");
            Assert.Single(OK2_GameData.Instance.m_vecMainScript);
        }

        [Fact]
        public void TheCheatRequestIsSentAndMakesTheNextBlastKill()
        {
            Join();
            host.Click("CheatBtn");
            WaitFor(() => Count(OK2_PkCmdType.OK2_PK_CHEAT_REQ) == 1, what: "the cheat request");
            // The cheat request body holds 1 as an Int32 at offset 0.
            Assert.Equal(1, System.BitConverter.ToInt32(server.Received.Last().body, 0));
            Shoot("1");
            host.Click("BlastBtn");
            WaitFor(() => OK2_GameData.Instance.m_sBlastResult != null, what: "the blast ack");
            iG06_BlastResultInfo r = OK2_GameData.Instance.m_sBlastResult;
            // After the cheat the blast kills at least one fish, the credit in the result equals
            // the server's money, and the win shows in the blast info.
            Assert.NotEmpty(r.m_vecDieFishInfo);
            Assert.Equal(server.GetMoney("player1"), r.m_iCredit);
            Assert.Equal("0:1 won " + r.m_iWin, host.Text("Info/Blast"));
        }

        [Fact]
        public void AnUnansweredRequestTimesOutAndGoesHome()
        {
            Join();
            // After the mute command the shot gets no answer: no box appears by 9 s, and the 200
            // box appears within the next 2 s.
            GameServer.Program.Execute(server, new[] { "3606", "mute" });
            host.Click("ShootBtn");
            host.Wait(9f);
            Assert.Null(Message);
            WaitFor(() => Message == "The server did not answer as expected.\n(200)", 2f, "the time-out");
            host.Click("MessageOK");
            host.Wait(0.1f);
            Assert.Equal("Lobby", Application.loadedLevelName);
        }

        [Fact]
        public void HomeLeavesAndClearDropsTheSessionObjects()
        {
            Join();
            OK2_Join_Recv recv = OK2_Join_Recv.Instance;
            host.Click("HomeBtn");
            WaitFor(() => server.Sessions("player1").All(s => s.Game == null), what: "the leave");
            // Home replaces the receive singleton with a fresh one whose shoot handler is unset,
            // and resets the room ID and player list before the Lobby loads.
            Assert.NotSame(recv, OK2_Join_Recv.Instance);
            Assert.Null(OK2_Join_Recv.Instance.dgShootAck);
            Assert.Equal(0, OK2_GameData.Instance.m_iRoomID);
            Assert.Empty(OK2_GameData.Instance.m_vecPlayerInfo);
            host.Wait(0.1f);
            Assert.Equal("Lobby", Application.loadedLevelName);
        }
    }
}
