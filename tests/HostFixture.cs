// Each test starts from an empty engine: no objects, time at zero, its own save folder.
using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class HostTest : IDisposable
    {
        protected readonly StringWriter Log = new StringWriter();
        static readonly string GameResources = Resources.Folder;
        protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "obs-tests-" + Guid.NewGuid().ToString("N"));

        protected HostTest()
        {
            Host.Reset();
            Host.Out = Log;
            Application.persistentDataPath = SaveFolder;
            UnityEngine.Random.seed = 1;
        }

        protected static void Frames(int count, float dt = Game.FrameTime)
        {
            for (int i = 0; i < count; i++) Host.Step(dt);
        }

        /// <summary>Starts the game at its first scene, as the player does.</summary>
        protected void Boot()
        {
            Game.Boot();
        }

        /// <summary>Starts a new profile and collects the daily reward: the main menu.</summary>
        protected void ToMainMenu()
        {
            Boot();
            Play("wait 6", "click Day1", "wait 0.5", "click Button", "wait 1");
            Assert.IsType<MainMenuScreen>(ApplicationManager.Instance.CurrentScreen);
        }

        /// <summary>Plays script lines through the player; returns what they printed.</summary>
        protected string Play(params string[] lines)
        {
            StringWriter output = new StringWriter();
            ScriptRunner runner = new ScriptRunner(output);
            foreach (string line in lines) runner.Execute(line);
            return output.ToString();
        }

        public void Dispose()
        {
            Host.Reset();
            Host.Out = Console.Out;
            Resources.Folder = GameResources;
            if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
        }
    }
}
