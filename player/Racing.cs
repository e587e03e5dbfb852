// The jet-ski race's scene as its file held it: a closed track (an oval of two straights and two curves) with a ramp,
// four cars (the human car, and the second player's in a two-player race, then AI cars), the race manager, the race
// camera and the HUD (a button with its power bar in each corner, the pause button, the countdown, each human's
// position and lap, the race time); and the "who's who" marker prefab.
using UnityEngine;

namespace Player
{
    public static class Racing
    {
        public const string WhosWho = "JetSki_WhosWho";
        const float Straight = 120f, Radius = 25f, RampDistance = 30f, TrackSize = 6f;

        public static void Register()
        {
            Host.RegisterScene(ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonRacing.ToString(), BuildLevel);
            Host.RegisterPrefab(WhosWho, WhosWhoPrefab);
        }

        static void BuildLevel()
        {
            GameObject level = new GameObject("Race");
            TurboTimeRefManager refs = level.AddComponent<TurboTimeRefManager>();
            TurboTimeLevelManager race = level.AddComponent<TurboTimeLevelManager>();
            level.AddComponent<InputManager>();
            refs.m_Spline = Track(level);

            int humans = (int)GameplayManager.Instance.Mode;
            refs.m_CarArray = new TurboTimeBaseCar[4];
            for (int i = 0; i < humans; i++) refs.m_CarArray[i] = Car<TurboTimePlayerCar>(level, "JetSkiP" + (i + 1));
            for (int i = humans; i < refs.m_CarArray.Length; i++) refs.m_CarArray[i] = Car<TurboTimeAICar>(level, "JetSkiAI" + i);
            refs.m_Hud = Hud(race, refs.m_CarArray, humans);

            GameObject camera = new GameObject("RaceCamera");
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraFollowMultipleTarget>();
        }

        // Points every ten metres or so: up the first straight (the start line at its foot), round to the left, down
        // the other straight and round again.
        static TurboTimeSpline Track(GameObject level)
        {
            System.Collections.Generic.List<Vector3> points = new System.Collections.Generic.List<Vector3>();
            for (float z = 0; z < Straight; z += 10f) points.Add(new Vector3(0, 0, z));
            for (float a = 0; a < 180f; a += 22.5f) points.Add(new Vector3(Radius * (Mathf.Cos(a * Mathf.Deg2Rad) - 1f), 0, Straight + Radius * Mathf.Sin(a * Mathf.Deg2Rad)));
            for (float z = Straight; z > 0; z -= 10f) points.Add(new Vector3(-2f * Radius, 0, z));
            for (float a = 180f; a < 360f; a += 22.5f) points.Add(new Vector3(Radius * (Mathf.Cos(a * Mathf.Deg2Rad) - 1f), 0, Radius * Mathf.Sin(a * Mathf.Deg2Rad)));

            TurboTimeSpline spline = Build.Add<TurboTimeSpline>(level, "Track");
            spline.m_Points = points.ToArray();
            spline.m_TrackSize = TrackSize;

            GameObject ramp = Build.Child(level, "Track/Ramp");
            ramp.tag = "Ramp";
            ramp.transform.position = new Vector3(0, 0, RampDistance);
            BoxCollider box = ramp.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(2f * TrackSize + 4f, 2f, 2f);
            return spline;
        }

        static T Car<T>(GameObject level, string name) where T : TurboTimeBaseCar
        {
            GameObject car = Build.Child(level, "JetSkis/" + name);
            car.AddComponent<Rigidbody>();
            car.AddComponent<SphereCollider>().radius = 1f;
            T script = car.AddComponent<T>();
            script.m_DriverAnimation = Build.Add<Animation>(car, "Driver");
            Profile.Clip(script.m_DriverAnimation, "JetSki_Trick", 1f);
            Profile.Clip(script.m_DriverAnimation, "JetSki_Fall", 1f);
            Profile.Clip(script.m_DriverAnimation, "JetSki_Win", 2f);
            Profile.Clip(script.m_DriverAnimation, "JetSki_Lose", 2f);
            script.m_JetSkiFXs = Build.Child(car, "FXs");
            return script;
        }

        static HUDOneButtonRacing Hud(TurboTimeLevelManager race, TurboTimeBaseCar[] cars, int humans)
        {
            HUDOneButtonRacing hud = Build.Screen<HUDOneButtonRacing>("HUDOneButtonRacing");
            GameObject root = hud.gameObject;
            race.m_CountdownText = Build.Text(root, "Content/Countdown");
            hud.m_FXAnimCountdown = race.m_CountdownText.gameObject.AddComponent<Animation>();
            Profile.Clip(hud.m_FXAnimCountdown, "FX_Jetski_Countdown", 3f);
            hud.m_FXAnimResult = Build.Add<Animation>(root, "Content/Result");
            foreach (string clip in new[] { "WIN", "LOSE", "FinalLap" }) Profile.Clip(hud.m_FXAnimResult, "Jetski_HUD_FinishResult_" + clip, 2f);

            for (int i = 0; i < humans; i++)
            {
                HUDPosAndLap posAndLap = Build.Add<HUDPosAndLap>(root, "Content/PosAndLapP" + (i + 1));
                posAndLap.m_Position = Build.Text(posAndLap.gameObject, "Position");
                posAndLap.m_Lap = Build.Text(posAndLap.gameObject, "Lap");
                posAndLap.m_LapTime = Build.Text(posAndLap.gameObject, "LapTime");
                cars[i].m_HUDPosAndLap = posAndLap;
            }
            hud.m_Timer = Build.Text(root, "Content/Timer");
            hud.m_AccelerationDisplay = Build.Text(root, "Content/Acceleration");

            hud.m_ButtonLowerRight = Corner(hud, "ButtonLowerRight", HUDGenericGame.Corner.LowerRight);
            hud.m_ButtonUpperLeft = Corner(hud, "ButtonUpperLeft", HUDGenericGame.Corner.UpperLeft);
            hud.m_Button1 = hud.m_ButtonLowerRight.GetComponent<UIButton>();
            hud.m_Button2 = hud.m_ButtonUpperLeft.GetComponent<UIButton>();
            hud.m_PauseBtn = Build.Button(root, "Content/Pause", hud, "OnPauseClick");
            return hud;
        }

        // A corner's button runs the HUD's press, release and click with the corner's number; its power bar is on it.
        static GameObject Corner(HUDOneButtonRacing hud, string name, HUDGenericGame.Corner corner)
        {
            UIButton button = Build.Add<UIButton>(hud.gameObject, "Content/" + name);
            string argument = ((int)corner).ToString();
            button.actionInfo = new[]
            {
                new UIButton.ActionInfo { script = hud, method = "OnButtonPress", sArgument = argument, whenToInvoke = AutoSpriteControlBase.INPUT_EVENT.PRESS },
                new UIButton.ActionInfo { script = hud, method = "OnButtonRelease", sArgument = argument, whenToInvoke = AutoSpriteControlBase.INPUT_EVENT.RELEASE },
                new UIButton.ActionInfo { script = hud, method = "OnButtonClick", sArgument = argument, whenToInvoke = AutoSpriteControlBase.INPUT_EVENT.TAP }
            };
            button.gameObject.AddComponent<PowerBarController>().m_Bar = Build.Add<PackedSprite>(button.gameObject, "Bar");
            return button.gameObject;
        }

        static GameObject WhosWhoPrefab()
        {
            GameObject marker = new GameObject(WhosWho);
            Animation animation = Build.Add<Animation>(marker, "Arrow");
            Profile.Clip(animation, "JetSki_WhosWho", 2f);
            Profile.Clip(animation, "JetSki_WhosWhoP2", 2f);
            return marker;
        }
    }
}
