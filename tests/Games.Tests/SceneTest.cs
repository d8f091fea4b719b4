using System;
using Example;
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

        public virtual void Dispose()
        {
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
