// The scenes of the game, built in code: only the objects, named children, components and inspector
// values that the scripts look up or read.
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public static void Register()
        {
            Host.RegisterScene(Game.FirstScene, BuildBoot);
        }

        // The first scene: the managers that live through every scene change.
        static void BuildBoot()
        {
            GameObject managers = new GameObject("Managers");
            managers.AddComponent<PersistenceManager>();
            managers.AddComponent<OrientationManager>();
        }
    }
}
