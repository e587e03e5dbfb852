// The end of a match or a race: the pause and rewards popups and the four result screens, with a row per
// player or racer (name, portrait, games or time), each player's name, winner/loser text and model spot, and
// the bottom bar with its division text.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class Results
    {
        public static void Register()
        {
            Build.RegisterPopup(ApplicationConfig.POPUP.PausePopup, Pause);
            Build.RegisterPopup(ApplicationConfig.POPUP.RewardsPopup, Rewards);
            Build.RegisterScreen(ApplicationConfig.SCREEN.ResultTennisScreen, Tennis);
            // TennisManager loads this one after a two-player match.
            Build.RegisterScreen(ApplicationConfig.SCREEN.ResultTennisScreenMultiPlayer, TennisMulti);
            Build.RegisterScreen(ApplicationConfig.SCREEN.ResultJetskiScreen, Jetski);
            Build.RegisterScreen(ApplicationConfig.SCREEN.ResultJetskiScreenMultiPlayer, JetskiMulti);
        }

        static GameObject Pause()
        {
            PausePopup popup = Build.Screen<PausePopup>("PausePopup");
            Build.Button(popup.gameObject, "Content/Resume", popup, "OnClick_Resume");
            Build.Button(popup.gameObject, "Content/Restart", popup, "OnClick_Restart");
            Build.Button(popup.gameObject, "Content/Quit", popup, "OnClick_Quit");
            return popup.gameObject;
        }

        static GameObject Rewards()
        {
            RewardsPopup popup = Build.Screen<RewardsPopup>("RewardsPopup");
            popup.m_Title = Build.Text(popup.gameObject, "Content/Title");
            popup.m_Coins = Build.Text(popup.gameObject, "Content/Coins");
            Build.Button(popup.gameObject, "Content/Continue", popup, "OnClick_Continue");
            return popup.gameObject;
        }

        static GameObject Tennis()
        {
            ResultTennisScreen screen = Build.Screen<ResultTennisScreen>("ResultTennisScreen");
            screen.m_TitleText = Build.Text(screen.gameObject, "Content/Title");
            screen.mSetPtsText = new List<SpriteText>();
            Rows(screen, 2, i => screen.mSetPtsText.Add(Build.Text(screen.gameObject, "Content/Row" + i + "/Games")));
            Players(screen, false);
            screen.m_Facebook = Build.Button(screen.gameObject, "Content/Facebook", screen, "FacebookWriteOnWall").gameObject;
            return screen.gameObject;
        }

        static GameObject TennisMulti()
        {
            ResultTennisScreenMultiPlayer screen = Build.Screen<ResultTennisScreenMultiPlayer>("ResultTennisScreenMultiPlayer");
            Rows(screen, 2, i => { });
            Players(screen, true);
            // Its own Rematch and Next handlers are empty: the buttons go to the result screens' common ones.
            screen.transform.Find("Content/Rematch").GetComponent<UIButton>().methodToInvoke = "IntegrationButton_Retry_OnClick";
            screen.transform.Find("Content/Next").GetComponent<UIButton>().methodToInvoke = "IntegrationButton_NextQuit_OnClick";
            return screen.gameObject;
        }

        static GameObject Jetski()
        {
            ResultJetskiScreen screen = Build.Screen<ResultJetskiScreen>("ResultJetskiScreen");
            screen.m_TitleText = Build.Text(screen.gameObject, "Content/Title");
            screen.mRaceTimeText = new List<SpriteText>();
            Rows(screen, 4, i => screen.mRaceTimeText.Add(Build.Text(screen.gameObject, "Content/Row" + i + "/Time")));
            Players(screen, false);
            screen.m_Facebook = Build.Button(screen.gameObject, "Content/Facebook", screen, "FacebookWriteOnWall").gameObject;
            return screen.gameObject;
        }

        // The two players' race: a row per racer (the AI cars race too); its own name and winner/loser fields are
        // player 1's.
        static GameObject JetskiMulti()
        {
            ResultJetskiScreenMultiPlayer screen = Build.Screen<ResultJetskiScreenMultiPlayer>("ResultJetskiScreenMultiPlayer");
            screen.mRaceTimeText = new List<SpriteText>();
            Rows(screen, 4, i => screen.mRaceTimeText.Add(Build.Text(screen.gameObject, "Content/Row" + i + "/Time")));
            Players(screen, true);
            screen.mPlayerNameText = screen.mPlayer1NameText;
            screen.mWinLoseText = screen.mWinLoseP1Text;
            return screen.gameObject;
        }

        // A row per player or racer in result order: name, portrait and what the sport adds.
        static void Rows(BaseResultScreen screen, int count, System.Action<int> addToRow)
        {
            screen.mNameText = new List<SpriteText>();
            screen.mPortraitRenderer = new List<MeshRenderer>();
            for (int i = 1; i <= count; i++)
            {
                screen.mNameText.Add(Build.Text(screen.gameObject, "Content/Row" + i + "/Name"));
                screen.mPortraitRenderer.Add(Build.Add<MeshRenderer>(screen.gameObject, "Content/Row" + i + "/Portrait"));
                addToRow(i);
            }
        }

        // Each player's name, winner/loser text and model spot; the advice, division texts, buttons and bottom bar.
        static void Players(BaseResultScreen screen, bool twoPlayers)
        {
            GameObject root = screen.gameObject;
            screen.mPlayer1NameText = Build.Text(root, "Content/P1/Name");
            screen.mWinLoseP1Text = new List<SpriteText> { Build.Text(root, "Content/P1/WinLose") };
            screen.m_CharacterP1Spot = Build.Child(root, "Content/P1/Spot").transform;
            if (twoPlayers)
            {
                screen.mPlayer2NameText = Build.Text(root, "Content/P2/Name");
                screen.mWinLoseP2Text = new List<SpriteText> { Build.Text(root, "Content/P2/WinLose") };
                screen.m_CharacterP2Spot = Build.Child(root, "Content/P2/Spot").transform;
            }
            screen.mAdviceText = Build.Text(root, "Content/Advice");
            screen.mDivisionText = Build.Text(root, "Content/Division");
            Build.Button(root, "Content/Training", screen, "OnTrainingClick");
            Build.Button(root, "Content/Rematch", screen, "OnRematchClick");
            Build.Button(root, "Content/Next", screen, "OnNextClick");
            screen.mBottomBarDivisionText = Build.Text(Profile.BottomBar(root).gameObject, "Division");
        }
    }
}
