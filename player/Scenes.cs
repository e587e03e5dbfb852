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
            Menus.Register();
            Profile.Register();
            Multi.Register();
            Play.Register();
            Results.Register();
            Racing.Register();
            Tennis.Register();
        }

        // The first scene: the managers that live through every scene change, and the splash screen.
        static void BuildBoot()
        {
            GameObject managers = new GameObject("Managers");
            GameObject camera = Build.Child(managers, "MainCamera");
            camera.tag = "MainCamera";
            Camera mainCamera = camera.AddComponent<Camera>();
            AudioListener listener = camera.AddComponent<AudioListener>();
            managers.AddComponent<PersistenceManager>();
            managers.AddComponent<OrientationManager>();
            managers.AddComponent<FabricManagerExt>().m_AudioListener = listener;
            managers.AddComponent<NMAManager>();
            managers.AddComponent<FlurryManager>();
            managers.AddComponent<PurchaseManager>();
            managers.AddComponent<LoginManager>();
            managers.AddComponent<UIManager>().m_ListCameraSettings.Add(new EZCameraSettings { camera = mainCamera, mask = mainCamera.cullingMask });
            managers.AddComponent<OptionsManager>();
            managers.AddComponent<LocalizationManager>();
            managers.AddComponent<ApplicationManager>();
            managers.AddComponent<TransitionManager>();
            managers.AddComponent<PopupManager>();
            PlayerManager players = Profile.AddToBoot(managers);
            Divisions.AddToBoot(managers);
            Online.AddToBoot(managers);

            // After the splash: the daily reward, or the main menu.
            SplashScreenGaldavo splash = Build.Screen<SplashScreenGaldavo>("SplashScreen");
            splash.m_WhenDone = SplashScreen.NextActionType.ExecuteNextAction;
            splash.m_ObjectToInvoke = players;
            splash.m_MethodToInvoke = "ShowFirstScreen";
            Build.Text(splash.gameObject, "Content/Logo", "Galdavo");
        }
    }
}
