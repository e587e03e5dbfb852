// Each test starts from an empty engine: no objects, time at zero, its own save folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class HostTest : IDisposable
    {
        protected readonly StringWriter Log = new StringWriter();
        protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "obs-tests-" + Guid.NewGuid().ToString("N"));

        protected HostTest()
        {
            Host.Reset();
            Host.Out = Log;
            Application.persistentDataPath = SaveFolder;
            UnityEngine.Random.seed = 1;
        }

        protected static void Frames(int count, float dt = 1f / 30f)
        {
            for (int i = 0; i < count; i++) Host.Step(dt);
        }

        public void Dispose()
        {
            Host.Reset();
            Host.Out = Console.Out;
            if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
        }
    }
}
