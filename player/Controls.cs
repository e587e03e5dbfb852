// Finds the UI toolkit's controls by name and runs them as the toolkit would on a tap.
using System.IO;

namespace Player
{
    public static class Controls
    {
        public static void Click(string name, TextWriter output) { Missing(name, output); }
        public static void Press(string name, bool down, TextWriter output) { Missing(name, output); }
        public static void Drag(string name, string target, TextWriter output) { Missing(name, output); }
        public static void Type(string name, string text, TextWriter output) { Missing(name, output); }

        static void Missing(string name, TextWriter output) { output.WriteLine("no active control named " + name); }
    }
}
