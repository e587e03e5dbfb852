// Reads a script, one command a line ('#' starts a comment), and turns it into frames and input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
    public class ScriptRunner
    {
        readonly TextWriter m_Out;
        public bool Stopped { get; private set; }

        public ScriptRunner(TextWriter output) { m_Out = output; }

        public void Run(TextReader script)
        {
            string line;
            while (!Stopped && (line = script.ReadLine()) != null) Execute(line);
        }

        public void Execute(string line)
        {
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            m_Out.WriteLine("> " + string.Join(" ", words));
            switch (words[0])
            {
                case "wait": Wait(Number(words, 1)); break;
                case "tap": Host.SetMouse(true); Frame(); Host.SetMouse(false); Frame(); break;
                case "hold": Host.SetMouse(true); Wait(Number(words, 1)); Host.SetMouse(false); Frame(); break;
                case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Word(words, 1), true)); Frame(); break;
                case "tilt": Input.acceleration = new Vector3(Number(words, 1), Number(words, 2), Number(words, 3)); break;
                case "click": Controls.Click(Word(words, 1), m_Out); Frame(); break;
                case "press": Controls.Press(Word(words, 1), true, m_Out); Frame(); break;
                case "release": Controls.Press(Word(words, 1), false, m_Out); Frame(); break;
                case "drag": Controls.Drag(Word(words, 1), Word(words, 2), m_Out); Frame(); break;
                case "type": Controls.Type(Word(words, 1), string.Join(" ", words, 2, words.Length - 2), m_Out); Frame(); break;
                case "show": Show.Print(m_Out); break;
                case "quit": Host.Quit(); Stopped = true; break;
                default: m_Out.WriteLine("unknown command: " + words[0]); break;
            }
        }

        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Game.FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame() { Host.Step(Game.FrameTime); }

        static string Word(string[] words, int i) { return i < words.Length ? words[i] : ""; }
        static float Number(string[] words, int i) { return float.Parse(Word(words, i), CultureInfo.InvariantCulture); }
    }
}
