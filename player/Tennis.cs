// The tennis level as its scene held it: the court's collider boxes (sizes in metres, in their scale, as
// TennisManager reads them), the serve and target spots, the ball and its FX, the managers, the camera with its
// spots, the HUD with a button and a power bar per corner, and the player prefab with both player scripts.
using UnityEngine;

namespace Player
{
    public static class Tennis
    {
        const string PlayerPrefab = "Tennis/TennisPlayer";
        const string BounceFx = "Tennis/FX_BallBounce";
        const string WrongBounceFx = "Tennis/FX_WrongBounce";
        const float HalfLength = 11.885f, HalfWidth = 4.115f, AlleyWidth = 1.37f, ServiceLine = 6.4f, NetHeight = 0.914f;
        const float Far = 1000f;     // the ground reaches far: a flat shot can fly a long way before its second bounce

        public static void Register()
        {
            Host.RegisterScene(ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonTennis.ToString(), BuildLevel);
            Host.RegisterPrefab(PlayerPrefab, TennisPlayerPrefab);
            Host.RegisterPrefab(BounceFx, () => Fx("FX_BallBounce"));
            Host.RegisterPrefab(WrongBounceFx, WrongBounce);
            Build.RegisterPopup(ApplicationConfig.POPUP.TutorialInGame, Tutorial);
        }

        // The athlete model's clips that the players play, with their lengths in TennisPlayer.ANIM's order.
        public static void AddClips(Animation animation)
        {
            float[] lengths = { 2f, 0.6f, 0.5f, 1.5f, 2f, 2f, 0.5f, 0.8f, 0.3f, 0.5f, 0.3f, 0.5f };
            foreach (TennisPlayer.ANIM anim in System.Enum.GetValues(typeof(TennisPlayer.ANIM)))
                Profile.Clip(animation, anim.ToString(), lengths[(int)anim]);
        }

        static void BuildLevel()
        {
            // The court first: TennisManager's Awake asks RefManager for its layout
            GameObject court = new GameObject("Court");
            court.AddComponent<RefManager>().m_LayoutParent = court.transform;
            Court(Build.Child(court, "CourtCollider"));
            Lightmaps.AddToCourt(court);

            Ball ball = BallObject();
            GameGUIButton hud = Hud();
            TennisManager manager = new GameObject("TennisManager").AddComponent<TennisManager>();
            manager.m_HUD = hud;
            manager.m_TennisCamera = CameraRig();
            manager.mBallRef = ball;
            manager.m_TennisPlayerPrefabRef = (GameObject)Resources.Load(PlayerPrefab);
            manager.m_LateHitParams = new TennisManager.LateHitParams();
            manager.m_ServingParams = new TennisManager.ServingParams();
            manager.m_PlayerGameSkills = new TennisManager.GameSkills();
            manager.m_AIGameSkills = new TennisManager.GameSkills();
            manager.m_MomentunBarSpeed = 0.8f;
            manager.gameObject.AddComponent<ScoreManager>();
            TennisFXManager fx = manager.gameObject.AddComponent<TennisFXManager>();
            fx.mBallBounceFXRef = (GameObject)Resources.Load(BounceFx);
            fx.mWrongBounceFXRef = (GameObject)Resources.Load(WrongBounceFx);
        }

        // The court's zones are trigger boxes 5 cm over the solid ground, so that a bounce tells where the ball fell.
        static void Court(GameObject colliders)
        {
            GameObject up = Build.Child(colliders, "_up"), down = Build.Child(colliders, "_down");
            // The ball leaves the ground at 0.6 of the speed it falls on it: livelier, it rises higher where a player waits
            // (GetOptimalRunSpot) than TennisManager's shots are played from; deader, a smash's second bounce is lost in
            // Ball's 0.2 s guard after the first and the point never ends.
            Box(colliders, "Ground", 0f, 0f, 2 * Far, 2 * Far, false).material = new PhysicMaterial { bounciness = 0.6f };
            Box(up, "ServeLeftUp", -HalfWidth / 2, ServiceLine / 2, HalfWidth, ServiceLine, true);
            Box(up, "ServeRightUp", HalfWidth / 2, ServiceLine / 2, HalfWidth, ServiceLine, true);
            Box(up, "BackUp", 0f, (ServiceLine + HalfLength) / 2, 2 * HalfWidth, HalfLength - ServiceLine, true);
            Box(up, "CorridorUpLeft", -HalfWidth - AlleyWidth / 2, HalfLength / 2, AlleyWidth, HalfLength, true);
            Box(down, "ServeLeftDown", -HalfWidth / 2, -ServiceLine / 2, HalfWidth, ServiceLine, true);
            Box(down, "ServeRightDown", HalfWidth / 2, -ServiceLine / 2, HalfWidth, ServiceLine, true);
            Box(down, "BackDown", 0f, -(ServiceLine + HalfLength) / 2, 2 * HalfWidth, HalfLength - ServiceLine, true);
            // Out: either side of the singles court, and behind each baseline
            foreach (float side in new[] { -1f, 1f })
            {
                Box(colliders, "Outside", side * (HalfWidth + Far) / 2, 0f, Far - HalfWidth, 2 * Far, true);
                Box(colliders, "Outside", 0f, side * (HalfLength + Far) / 2, 2 * HalfWidth, Far - HalfLength, true);
            }

            // The net stops the ball; a slightly larger trigger tells that the ball touched it.
            GameObject net = Build.Child(colliders, "Net");
            net.transform.position = new Vector3(0f, NetHeight / 2, 0f);
            net.transform.localScale = new Vector3(2 * (HalfWidth + AlleyWidth) + 1f, NetHeight, 0.5f);
            net.AddComponent<BoxCollider>().material = new PhysicMaterial { bounciness = 0.2f };
            BoxCollider touch = net.AddComponent<BoxCollider>();
            touch.isTrigger = true;
            touch.size = new Vector3(1f, 1.1f, 1.2f);

            Spot(colliders, "_up/ServeSpotTopLeft", -2.5f, HalfLength + 0.6f);
            Spot(colliders, "_up/ServeSpotTopRight", 2.5f, HalfLength + 0.6f);
            Spot(colliders, "_up/NetSpotTopLeft", -2.5f, 2.5f);
            Spot(colliders, "_up/NetSpotTopRight", 2.5f, 2.5f);
            Spot(colliders, "_down/ServeSpotDownLeft", -2.5f, -HalfLength - 0.6f);
            Spot(colliders, "_down/ServeSpotDownRight", 2.5f, -HalfLength - 0.6f);
            Spot(colliders, "_down/NetSpotDownLeft", -2.5f, -2.5f);
            Spot(colliders, "_down/NetSpotDownRight", 2.5f, -2.5f);
            // Serve targets, mirrored to the receiver's box by TennisManager
            Spot(colliders, "ServeTargetSpot", 2f, 4.5f);
            Spot(colliders, "ServeTargetSpotHumanMin", 1.5f, 3.5f);
            Spot(colliders, "ServeTargetSpotHumanMax", 3f, 5.5f);
            Spot(colliders, "PerfectServeTargetSpotHuman", 3.5f, 6f);
        }

        static BoxCollider Box(GameObject parent, string name, float x, float z, float sizeX, float sizeZ, bool trigger)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            go.transform.position = new Vector3(x, trigger ? -0.475f : -0.5f, z);
            go.transform.localScale = new Vector3(sizeX, trigger ? 1.05f : 1f, sizeZ);
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.isTrigger = trigger;
            return box;
        }

        static void Spot(GameObject parent, string path, float x, float z)
        {
            Build.Child(parent, path).transform.position = new Vector3(x, 0f, z);
        }

        static Ball BallObject()
        {
            GameObject go = new GameObject("Ball");
            go.transform.localScale = Vector3.one * 0.2f;
            go.AddComponent<Rigidbody>();
            go.AddComponent<SphereCollider>();
            Ball ball = go.AddComponent<Ball>();
            ball.ShadowProjector = new GameObject("BallShadow");
            ball.m_FxHitAnimations = new GameObject("FX_BallHit").AddComponent<Animation>();
            ball.m_FxTrailAnimations = new GameObject("FX_BallTrail").AddComponent<Animation>();
            return ball;
        }

        static TennisCamera CameraRig()
        {
            GameObject go = new GameObject("TennisCamera");
            go.AddComponent<Camera>();
            Build.Add<Camera>(go, "CameraFX");
            Build.Add<Camera>(go, "CameraCharacters");
            TennisCamera camera = go.AddComponent<TennisCamera>();
            camera.SinglePlayerCamFoV = 40f;
            camera.HeadToHeadCamFoV = 50f;
            GameObject spots = new GameObject("CameraSpots");
            camera.mBackLimit = At(spots, "BackLimit", new Vector3(0f, 0f, -HalfLength - 1f));
            camera.mLeftLimit = At(spots, "LeftLimit", new Vector3(-HalfWidth, 0f, 0f));
            camera.mRightLimit = At(spots, "RightLimit", new Vector3(HalfWidth, 0f, 0f));
            camera.SinglePlayerCamSpot = At(spots, "SinglePlayerCamSpot", new Vector3(0f, 7f, -HalfLength - 9f));
            camera.SinglePlayerCamLookTarget = At(spots, "SinglePlayerCamLookTarget", Vector3.zero);
            camera.HeadToHeadCamSpot = At(spots, "HeadToHeadCamSpot", new Vector3(-20f, 15f, 0f));
            camera.HeadToHeadCamLookTarget = At(spots, "HeadToHeadCamLookTarget", Vector3.zero);
            camera.mCamSpotInGame = camera.mCamSpotForServe = camera.SinglePlayerCamSpot;
            camera.mCamLookTarget = camera.SinglePlayerCamLookTarget;
            return camera;
        }

        static GameObject At(GameObject parent, string name, Vector3 position)
        {
            GameObject go = Build.Child(parent, name);
            go.transform.position = position;
            return go;
        }

        static GameGUIButton Hud()
        {
            GameGUIButton hud = Build.Screen<GameGUIButton>("HUD");
            GameObject root = hud.gameObject;
            hud.m_Button1 = Corner(hud, "ButtonLowerRight", HUDGenericGame.Corner.LowerRight);
            hud.m_Button2 = Corner(hud, "ButtonUpperLeft", HUDGenericGame.Corner.UpperLeft);
            hud.m_ButtonLowerRight = hud.m_Button1.gameObject;
            hud.m_ButtonUpperLeft = hud.m_Button2.gameObject;
            hud.m_PauseBtn = Build.Button(root, "Pause", hud, "OnPauseClick");
            hud.m_ScoreText = Build.Text(root, "Score");
            hud.m_GamesText = Build.Text(root, "Games");
            hud.m_ResultText = Build.Text(root, "Result");
            hud.m_ScoreAnim = hud.m_ScoreText.gameObject.AddComponent<Animation>();
            Profile.Clip(hud.m_ScoreAnim, "Tennis_HUD_Score", 1.5f);
            hud.m_ResultAnim = hud.m_ResultText.gameObject.AddComponent<Animation>();
            Profile.Clip(hud.m_ResultAnim, "Tennis_HUD_Game", 2f);
            Profile.Clip(hud.m_ResultAnim, "Tennis_HUD_Match", 2f);
            return hud;
        }

        // A corner's button sends its corner number on press and release; its power bar is on it.
        static UIButton Corner(GameGUIButton hud, string name, HUDGenericGame.Corner corner)
        {
            UIButton button = Build.Add<UIButton>(hud.gameObject, name);
            string arg = ((int)corner).ToString();
            button.actionInfo = new[]
            {
                new UIButton.ActionInfo { script = hud, method = "OnButtonPress", sArgument = arg, whenToInvoke = AutoSpriteControlBase.INPUT_EVENT.PRESS },
                new UIButton.ActionInfo { script = hud, method = "OnButtonRelease", sArgument = arg, whenToInvoke = AutoSpriteControlBase.INPUT_EVENT.RELEASE }
            };
            button.gameObject.AddComponent<PowerBarController>().m_Bar = Build.Add<PackedSprite>(button.gameObject, "Bar");
            return button;
        }

        static GameObject TennisPlayerPrefab()
        {
            GameObject root = new GameObject("TennisPlayer");
            BoxCollider body = root.AddComponent<BoxCollider>();
            body.isTrigger = true;
            body.center = new Vector3(0f, 1f, 0f);
            body.size = new Vector3(1f, 2f, 1f);
            Animation smash = Build.Add<Animation>(root, "FX_PerfectSmash");
            Profile.Clip(smash, "FX_Tennis_PerfectSmash", 1f);
            root.AddComponent<AITennisPlayer>().m_FxPerfectSmash = smash;
            HumanTennisPlayer human = root.AddComponent<HumanTennisPlayer>();
            human.m_FxPerfectSmash = smash;
            human.m_PerkArrow = Build.Child(root, "PerkArrow");
            human.m_PerkArrow.SetActive(false);
            return root;
        }

        static GameObject Fx(string name)
        {
            GameObject fx = new GameObject(name);
            fx.AddComponent<Animation>();
            return fx;
        }

        // Its text shows while its animation plays.
        static GameObject WrongBounce()
        {
            GameObject fx = Fx("FX_WrongBounce");
            GameObjActivator activator = fx.AddComponent<GameObjActivator>();
            activator.m_GameObjs = new[] { Build.Add<SpriteTextLocalizator.LocalizedSpriteText>(fx, "Txt_Out").gameObject };
            AnimationClip clip = new AnimationClip { length = 1f };
            clip.AddEvent(new AnimationEvent { time = 0f, functionName = "Enable" });
            clip.AddEvent(new AnimationEvent { time = 1f, functionName = "Disable" });
            fx.animation.AddClip(clip, "FX_Tennis_BallOut");
            return fx;
        }

        static GameObject Tutorial()
        {
            TutorialInGame popup = Build.Screen<TutorialInGame>("TutorialInGame");
            popup.m_Text = Build.Text(popup.gameObject, "Content/Text");
            Build.Button(popup.gameObject, "Content/Ok", popup, "OnClick_Ok");
            return popup.gameObject;
        }
    }
}
