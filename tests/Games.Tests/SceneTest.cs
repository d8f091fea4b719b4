using System;
using Example;
using GameServer;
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
        protected const float Scale = 20f;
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
