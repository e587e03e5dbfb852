// The 'show' command: what a player would see on the screen.
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Show
    {
        public static void Print(TextWriter output)
        {
            output.WriteLine("scene: " + Application.loadedLevelName);
            output.WriteLine("orientation: " + Screen.orientation);
        }
    }
}
