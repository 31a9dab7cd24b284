/*
 * Starts a named scene from a prefs file built from the given lines, then sends all console output
 * to the shared Output writer. Input runs commands against the started scene and returns only the
 * text they printed. Scene must run before Input, and each Scene call clears Output and resets the
 * host.
 */
using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the game as examples/Play does, from empty prefs, and feeds it input commands.</summary>
    public static class Start
    {
        public static readonly StringWriter Output = new StringWriter();

        public static void Scene(string name, params string[] prefs)
        {
            // Naming the file by process id keeps each test process on its own prefs file. The
            // path goes into PLAYERPREFS_FILE before the host is reset and started.
            string file = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".txt");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
            File.WriteAllLines(file, prefs);
            Console.SetOut(Output);
            Output.GetStringBuilder().Clear();
            Host.Reset();
            Scenes.Register();
            Host.Start(name);
        }

        public static string Input(params string[] lines)
        {
            // The offset marks where this call's output begins, so the Substring below leaves out
            // text printed by Scene or by earlier Input calls.
            int from = Output.GetStringBuilder().Length;
            foreach (string line in lines) Commands.Execute(line, Output);
            return Output.ToString().Substring(from);
        }

        public static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
    }
}
