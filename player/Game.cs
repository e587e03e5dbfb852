// Registers every scene and prefab builder and starts the first scene, as Unity's player did with the
// build settings and the scene files.
using UnityEngine;

namespace Player
{
    public static class Game
    {
        public const string FirstScene = "Boot";
        public const float FrameTime = 1f / 30f;

        public static void Boot()
        {
            Scenes.Register();
            Host.LoadFirstScene(FirstScene);
        }
    }
}
