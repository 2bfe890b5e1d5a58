using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test gets its own save folder and a fresh engine; commands go through the Player's host.</summary>
    public abstract class PlayerTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected PlayerTest()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            EngineHost.Reset();
            UnityEngine.Random.InitState(1);
        }

        /// <summary>Starts the Player in that scene and carries out the commands; returns what they printed.</summary>
        protected string Start(string scene, params string[] commands)
        {
            return Capture(() => Host.Start(scene)) + Run(commands);
        }

        /// <summary>Carries out the commands, one a line as typed; returns what they printed.</summary>
        protected string Run(params string[] commands)
        {
            return Capture(() => { foreach (var command in commands) Host.Execute(command); });
        }

        static string Capture(Action action)
        {
            var old = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try { action(); }
            finally { Console.SetOut(old); }
            return writer.ToString();
        }

        /// <summary>The first live component of that type.</summary>
        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        }
    }
}
