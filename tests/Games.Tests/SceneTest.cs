using System;
using System.Net;
using System.Net.Sockets;
using Example;
using GameServer;
using Gt2.Common;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    /// <summary>Each test starts from an empty scene and a clock at zero; scripts' exceptions fail it.</summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly Host host = new Host();

        protected SceneTest()
        {
            PlayerLoop.Reset();
            PlayerLoop.RealTimeScale = 0f;
        }

        /// <summary>Game seconds per real second while a test talks to the server stand-in.</summary>
        protected const float Scale = 10f;
        protected Server server;

        /// <summary>Starts the server stand-in with these games on a free port, points the client
        /// at it and paces the frames to its clock.</summary>
        protected Server StartServer(params Game[] games)
        {
            server = new Server(games) { Speed = Scale };
            server.Seed = 1;
            server.Start(0);
            ClientNetwork.Instance.m_iServerPort = server.Port;
            PlayerLoop.RealTimeScale = Scale;
            return server;
        }

        /// <summary>Another player at the table: logs in on a connection of its own, joins the game and
        /// sends these game commands.</summary>
        protected TcpClient OtherPlayer(string name, int gameId, string gameName, params Command[] commands)
        {
            TcpClient other = new TcpClient();
            other.Connect(IPAddress.Loopback, server.Port);
            Command login = new Command((byte)ClientNetwork.LobbyCmd.LOGIN);
            login.WriteString(name);
            Command join = new Command((byte)ClientNetwork.LobbyCmd.JOIN_GAME);
            join.WriteInt32(gameId);
            join.WriteString(gameName);
            ClientNetwork.WriteFrame(other.GetStream(), ClientNetwork.CHANNEL_LOBBY, login);
            ClientNetwork.WriteFrame(other.GetStream(), ClientNetwork.CHANNEL_LOBBY, join);
            foreach (Command cmd in commands) ClientNetwork.WriteFrame(other.GetStream(), ClientNetwork.CHANNEL_GAME, cmd);
            return other;
        }

        /// <summary>Runs frames until the condition holds; fails after maxSeconds of game time.</summary>
        protected void WaitFor(Func<bool> condition, float maxSeconds = 10f, string what = "condition")
        {
            Assert.True(PlayerLoop.WaitUntil(condition, maxSeconds), "timed out waiting for " + what);
        }

        public virtual void Dispose()
        {
            server?.Stop();
            Exception first = PlayerLoop.Exceptions.Count > 0 ? PlayerLoop.Exceptions[0] : null;
            PlayerLoop.Reset();
            if (first != null) throw new Exception("a script threw", first);
        }

        protected static T Find<T>(string name) where T : Component
        {
            GameObject go = GameObject.Find(name);
            Assert.True(go != null, "no active object " + name);
            return go.GetComponent<T>();
        }
    }
}
