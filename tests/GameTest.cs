using System;
using System.IO;
using System.Reflection;
using Example;
using Pet;
using Pet.Data;
using Pet.State;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pet.Tests
{
    /// <summary>
    /// Each test starts as a fresh run of the app: the game's static state as a new process has
    /// it, a new data folder, a fixed random seed, then LOGO and the Main scene.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected string dataPath = NewFolder();

        static string NewFolder() { return Path.Combine(Path.GetTempPath(), "pet-tests", Guid.NewGuid().ToString("N")); }

        protected GameTest()
        {
            Restart();
        }

        /// <summary>A new start of the app on the same data folder.</summary>
        protected void Restart()
        {
            StaticDataLoader.IsLoadDone = false;
            DynamicDataLoader.IsLoadDone = false;
            GameState._State = GameState.State.Default;
            typeof(Monster).GetField("OldPosition", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Vector3(-10000f, -10000f, -10000f));
            UnityEngine.Random.InitState(7);
            Game.Start(dataPath);
            Game.Wait(1.5f);
        }

        /// <summary>A first start of the app by a new player (an empty data folder).</summary>
        protected void NewPlayer()
        {
            UnityHost.Reset();
            if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
            dataPath = NewFolder();
            Restart();
        }

        /// <summary>Menu Play: the play UI, the gameplay scene and the egg.</summary>
        protected static void Play()
        {
            Assert.True(Game.Click("Play"));
            Game.Wait(1.5f);
        }

        /// <summary>Ten taps on the egg hatch it; the start money lands with the coin.</summary>
        protected static void Hatch()
        {
            // The countdown reads the real clock in whole seconds: nine taps may already do it.
            for (int i = 0; i < 10 && Game.Tap("EggHit_1"); i++) { }
            Game.Wait(3f);
            Assert.NotNull(Monster.Instance);
        }

        protected static int Money { get { return PlayerDataDynamic.Instance.money; } }

        protected static long Now { get { return DateTime.Now.TotalSeconds(); } }

        /// <summary>The first live component of that type, or null.</summary>
        protected static T Live<T>() where T : Component
        {
            foreach (GameObject go in UnityHost.Objects)
            {
                T c = go != null ? go.GetComponent<T>() : null;
                if (c != null) return c;
            }
            return null;
        }

        protected static MonsterDataDynamic Data { get { return MonsterDataDynamic.Instance; } }

        public void Dispose()
        {
            var errors = UnityHost.Errors.ToArray();
            UnityHost.Reset();
            if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
            Assert.Empty(errors);
        }
    }
}
