using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.norriria.gameworks;
using Player;
using UnityEngine;
using Xunit;

// The engine stand-in is single-threaded and static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // One run of the Player in this process, on its own data folder. Restart() is a new launch, on
    // the platform given (as the Player's --platform option): the process-wide state a real restart
    // would drop (the save store's cache, the shop's init flag) is dropped too.
    public sealed class GameRun : IDisposable
    {
        public readonly string Data;
        public readonly List<string> Log = new List<string>();
        public Host Host { get; private set; }

        public GameRun(string data = null)
        {
            Data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Restart();
        }

        public void Restart(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
        {
            foreach (string field in new[] { "isLoaded", "saveModel" })
            {
                FieldInfo f = typeof(XPlayerPrefs).GetField(field, BindingFlags.Static | BindingFlags.NonPublic);
                f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : null);
            }
            typeof(GameIAPManager).GetField("IsInitialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            TapDB.Calls.Clear();
            Log.Clear();
            Engine.Verbose = true;
            Host = new Host(Data, Log.Add, platform);
        }

        public void Do(params string[] commands)
        {
            foreach (string c in commands)
            {
                Host.Execute(c);
            }
        }

        public void Wait(float seconds)
        {
            Engine.Run(seconds);
        }

        public string Screen()
        {
            return Engine.Dump();
        }

        public static GameManager Manager
        {
            get { return GameManager.Instance; }
        }

        // The time of the first log line holding text, or -1.
        public float TimeOf(string text)
        {
            string line = Log.FirstOrDefault(l => l.Contains(text));
            return line == null ? -1 : float.Parse(line.Substring(1, line.IndexOf(']') - 1), System.Globalization.CultureInfo.InvariantCulture);
        }

        public void NoErrors()
        {
            Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
        }

        public void Dispose()
        {
            Engine.Reset();
            if (Directory.Exists(Data))
            {
                Directory.Delete(Data, true);
            }
        }
    }
}
