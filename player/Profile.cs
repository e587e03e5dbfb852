// The profile's part of the host: the first scene's player managers with the athletes' visual table and the perks'
// data, the rank-up popup, and the prefabs of the screens and popups built on the profile.
using UnityEngine;

namespace Player
{
    public static class Profile
    {
        public const string AthleteModel = "Characters/Athlete";
        static readonly string[] s_Names = { "Alex", "Ben", "Chris", "Dan", "Emma", "Fiona", "Grace", "Holly",
            "Ivan", "Jack", "Karl", "Leo", "Max", "Nina", "Olga", "Pia", "Rita", "Sara" };

        public static void Register()
        {
            Host.RegisterPrefab(AthleteModel, AthleteModelPrefab);
            Build.RegisterScreen(ApplicationConfig.SCREEN.DailyRewardsScreen, DailyRewards);
            Build.RegisterScreen(ApplicationConfig.SCREEN.SportsCenterScreen, SportsCenter);
            Build.RegisterScreen(ApplicationConfig.SCREEN.TrainningScreen, Training);
            Build.RegisterScreen(ApplicationConfig.SCREEN.AthleteStatsScreen, Stats);
            Build.RegisterPopup(ApplicationConfig.POPUP.AthleteSelectionPopup, AthleteSelection);
            Build.RegisterPopup(ApplicationConfig.POPUP.AthleteNamePopup, AthleteName);
            Build.RegisterPopup(ApplicationConfig.POPUP.HelpPopup, Help);
        }

        // The managers of the profile and the rank-up popup, on the first scene's persistent object.
        public static PlayerManager AddToBoot(GameObject managers)
        {
            managers.AddComponent<ProfileManager>();
            PlayerManager players = managers.AddComponent<PlayerManager>();
            GameObject model = (GameObject)Resources.Load(AthleteModel);
            int count = (int)Character.CharacterVisual.count;
            players.m_VisualPrefab = new PlayerManager.PlayableCharacter[count];
            for (int i = 0; i < count; i++)
            {
                bool opponent = i >= (int)Character.CharacterVisual.OppBoy1;
                players.m_VisualPrefab[i] = new PlayerManager.PlayableCharacter
                {
                    m_Name = s_Names[i], m_Prefab = model,
                    m_MinStrength = opponent ? 1 : 2, m_MaxStrength = 8 + i % 5,
                    m_MinDexterity = opponent ? 1 : 2, m_MaxDexterity = 12 - i % 5,
                    m_MinSpeed = opponent ? 1 : 2, m_MaxSpeed = 10 + i % 3
                };
            }
            System.Array perks = System.Enum.GetValues(typeof(PlayerManager.Perks));
            players.m_PerkData = new PlayerManager.PerkData[perks.Length];
            foreach (PlayerManager.Perks perk in perks)
                players.m_PerkData[(int)perk] = new PlayerManager.PerkData
                {
                    m_Cost = 50 * (1 + (int)perk / 2), m_NameId = "id_Perk_" + perk + "_Name", m_ShortDescriptionId = "id_Perk_" + perk + "_Desc"
                };
            managers.AddComponent<GameplayManager>();
            managers.AddComponent<ProgressionManager>();
            RankUp(managers);
            return players;
        }

        static void RankUp(GameObject managers)
        {
            RankUpPopup popup = Build.Add<RankUpPopup>(managers, "RankUpPopup");
            GameObject root = popup.gameObject;
            popup.m_Camera = Build.Add<Camera>(root, "Camera");
            popup.m_Panel = Build.Child(root, "Panel");
            popup.m_Player = Build.Add<PackedSprite>(root, "Panel/Portrait");
            popup.m_Text = Build.Text(root, "Panel/Text");
            Build.Button(root, "Panel/Skip", popup, "OnClick_Skip");
            Build.Button(root, "Panel/Facebook", popup, "OnClick_Facebook");
            popup.m_Animation = root.AddComponent<Animation>();
            Clip(popup.m_Animation, "RankUpPopup_IN", 0.5f, "AnimEnd");
            Clip(popup.m_Animation, "RankUpPopup_OUT", 0.5f, "AnimEnd");
        }

        // A clip of that length whose end sends the method to its object, as the animation files did.
        public static void Clip(Animation animation, string name, float length, string endMethod = null)
        {
            AnimationClip clip = new AnimationClip { length = length };
            if (endMethod != null) clip.AddEvent(new AnimationEvent { time = length, functionName = endMethod });
            animation.AddClip(clip, name);
        }

        static GameObject AthleteModelPrefab()
        {
            GameObject model = new GameObject("Athlete");
            Tennis.AddClips(model.AddComponent<Animation>());
            return model;
        }

        /// <summary>The bottom bar the menu screens show: the athlete, its skills, the coins and the menu's buttons.</summary>
        public static BottomBar BottomBar(GameObject screen)
        {
            GameObject root = Build.Child(screen, "BottomBar");
            BottomBar bar = root.AddComponent<BottomBar>();
            bar.m_Camera = Build.Add<Camera>(root, "Camera");
            bar.m_Button = Build.Button(root, "Athlete", bar, "OnPlayerClick");
            Build.Add<PackedSprite>(root, "Athlete/Portrait");
            bar.m_Trophy = Build.Button(root, "Stats", bar, "OnStatsClick");
            bar.m_Help = Build.Button(root, "Help", bar, "Help_OnClick");
            bar.m_BuyCoins = Build.Button(root, "BuyCoins", bar, "BuyCoins");
            foreach (UIButton button in new[] { bar.m_Button, bar.m_Trophy, bar.m_Help, bar.m_BuyCoins }) button.gameObject.AddComponent<BoxCollider>();
            bar.m_Coins = Build.Text(root, "Coins");
            bar.m_CharacterSpot = Build.Child(root, "CharacterSpot");
            bar.m_StatsSpot = Build.Child(root, "StatsSpot");
            bar.m_Stats = Build.Child(root, "StatsSpot/Stats");
            bar.m_CharacterName = Build.Text(bar.m_Stats, "Name");
            bar.m_CharacterCategory = Build.Text(bar.m_Stats, "Category");
            bar.m_Strength = Dots(bar.m_Stats, "Strength");
            bar.m_Speed = Dots(bar.m_Stats, "Speed");
            bar.m_Dexterity = Dots(bar.m_Stats, "Dexterity");
            bar.m_MomentumBar = Build.Add<PackedSprite>(bar.m_Stats, "MomentumBar");
            bar.m_RankUpCurrentBadge = Build.Add<PackedSprite>(bar.m_Stats, "Badge");
            GameObject rankUp = Build.Child(root, "RankUp");
            bar.m_RankUpAnim = rankUp.AddComponent<Animation>();
            AnimEventNotifier notifier = rankUp.AddComponent<AnimEventNotifier>();
            notifier.m_NotifyGameObj = root;
            notifier.m_MethodName = "RankUpEnd";
            Clip(bar.m_RankUpAnim, "UI_BtmBar_RankUp", 3f, "AnimEventNotify");
            bar.m_RankUpOldBadge = Build.Add<PackedSprite>(rankUp, "OldBadge");
            bar.m_RankUpNewBadge = Build.Add<PackedSprite>(rankUp, "NewBadge");
            return bar;
        }

        static GameObject Dots(GameObject parent, string name)
        {
            GameObject dots = Build.Child(parent, name);
            for (int i = 1; i <= 12; i++) Build.Add<PackedSprite>(dots, i.ToString());
            return dots;
        }

        static GameObject DailyRewards()
        {
            DailyRewardsScreen screen = Build.Screen<DailyRewardsScreen>("DailyRewardsScreen");
            GameObject root = screen.gameObject;
            screen.m_TextDay = new SpriteText[5];
            screen.m_TextCollect = new SpriteText[5];
            screen.m_TextCoins = new SpriteText[5];
            screen.m_QtyCoins = new SpriteText[5];
            screen.m_BtnReward = new UIButton[5];
            screen.m_Selected = new GameObject[5];
            screen.m_Locks = new GameObject[5];
            screen.m_CheckMarks = new GameObject[5];
            screen.m_Shadows = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                string day = "Content/Day" + (i + 1);
                screen.m_BtnReward[i] = Build.Button(root, day, screen, "Reward");
                screen.m_TextDay[i] = Build.Text(root, day + "/Day");
                screen.m_QtyCoins[i] = Build.Text(root, day + "/Qty");
                screen.m_TextCoins[i] = Build.Text(root, day + "/Coins");
                screen.m_TextCollect[i] = Build.Text(root, day + "/Collect");
                screen.m_Selected[i] = Build.Child(root, day + "/Selected");
                screen.m_Locks[i] = Build.Child(root, day + "/Lock");
                screen.m_CheckMarks[i] = Build.Child(root, day + "/Check");
                screen.m_Shadows[i] = Build.Child(root, day + "/Shadow");
            }
            screen.m_TextNextReward = Build.Text(root, "Content/NextReward");
            screen.m_NextReward = Build.Text(root, "Content/NextRewardTime");
            BottomBar(root);
            return root;
        }

        static GameObject SportsCenter()
        {
            SportsCenterScreen screen = Build.Screen<SportsCenterScreen>("SportsCenterScreen");
            Build.Button(screen.gameObject, "Content/Training", screen, "OnClick_Training");
            Build.Button(screen.gameObject, "Content/Back", screen, "OnClick_Back");
            BottomBar(screen.gameObject);
            return screen.gameObject;
        }

        static GameObject Training()
        {
            TrainningScreen screen = Build.Screen<TrainningScreen>("TrainningScreen");
            GameObject root = screen.gameObject;
            screen.m_Packs = new TrainingPack[6];
            for (int i = 0; i < screen.m_Packs.Length; i++)
            {
                Character.CharacterSkills skill = (Character.CharacterSkills)(i % 3);
                int size = 1 + i / 3;
                UIButton button = Build.Add<UIButton>(root, "Content/Pack" + i);
                button.actionInfo = new[] { new UIButton.ActionInfo { script = screen, method = "SelectPack", sArgument = i.ToString() } };
                screen.m_Packs[i] = new TrainingPack
                {
                    m_Session = new TrainingSession(skill, size, 50 * size, 0, 5 * size, 0, 25 * size),
                    m_Text = Build.Text(button.gameObject, "Text")
                };
            }
            screen.m_Skills = Build.Text(root, "Content/Skills");
            screen.m_Status = Build.Text(root, "Content/Status");
            Build.Button(root, "Content/Start", screen, "OnClick_Start");
            Build.Button(root, "Content/Skip", screen, "OnClick_Skip");
            Build.Button(root, "Content/Back", screen, "OnClick_Back");
            BottomBar(root);
            return root;
        }

        static GameObject Stats()
        {
            AthleteStatsScreen screen = Build.Screen<AthleteStatsScreen>("AthleteStatsScreen");
            screen.m_Name = Build.Text(screen.gameObject, "Content/Name");
            screen.m_Tennis = Build.Text(screen.gameObject, "Content/Tennis");
            screen.m_JetSki = Build.Text(screen.gameObject, "Content/JetSki");
            Build.Button(screen.gameObject, "Content/Back", screen, "OnClick_Back");
            return screen.gameObject;
        }

        static GameObject AthleteSelection()
        {
            AthleteSelectionPopup popup = Build.Screen<AthleteSelectionPopup>("AthleteSelectionPopup");
            GameObject root = popup.gameObject;
            popup.m_Title = Build.Text(root, "Content/Title");
            popup.m_Names = new SpriteText[(int)Character.CharacterVisual.OppBoy1];
            for (int i = 0; i < popup.m_Names.Length; i++)
            {
                UIButton button = Build.Add<UIButton>(root, "Content/Athlete" + i);
                button.actionInfo = new[] { new UIButton.ActionInfo { script = popup, method = "OnClick_Athlete", sArgument = i.ToString() } };
                popup.m_Names[i] = Build.Text(button.gameObject, "Name");
            }
            Build.Button(root, "Content/Cancel", popup, "Cancel");
            return root;
        }

        static GameObject AthleteName()
        {
            AthleteNamePopup popup = Build.Screen<AthleteNamePopup>("AthleteNamePopup");
            popup.m_Title = Build.Text(popup.gameObject, "Content/Title");
            popup.m_Name = Build.Add<UITextField>(popup.gameObject, "Content/Name");
            Build.Button(popup.gameObject, "Content/Create", popup, "Create");
            Build.Button(popup.gameObject, "Content/Cancel", popup, "Cancel");
            return popup.gameObject;
        }

        static GameObject Help()
        {
            HelpPopup popup = Build.Screen<HelpPopup>("HelpPopup");
            popup.m_Panels = new HelpPanel[3];
            for (int i = 0; i < popup.m_Panels.Length; i++)
            {
                HelpPanel panel = Build.Add<HelpPanel>(popup.gameObject, "Content/Panel" + (i + 1));
                foreach (System.Reflection.FieldInfo field in typeof(HelpPanel).GetFields())
                    field.SetValue(panel, Build.Text(panel.gameObject, field.Name.Substring(2)));
                popup.m_Panels[i] = panel;
            }
            Build.Button(popup.gameObject, "Content/Previous", popup, "OnClick_Previous");
            Build.Button(popup.gameObject, "Content/Next", popup, "OnClick_Next");
            Build.Button(popup.gameObject, "Content/Close", popup, "OnClick_Close");
            return popup.gameObject;
        }
    }
}
