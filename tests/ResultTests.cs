using UnityEngine;
using Xunit;
using Info = GameplayManager.ResultScreenInfo;
using Visual = Character.CharacterVisual;

namespace Tests
{
    // The end of a match or a race: the result rows a finished game leaves, the rewards popup, the result screens
    // and the pause popup.
    public class ResultTests : HostTest
    {
        static GameplayManager Gameplay { get { return GameplayManager.Instance; } }
        static Character Alex { get { return PlayerManager.Instance.GetCharacter(Visual.Boy); } }

        // As a game ends in division 1, match 1: Alex against Ivan, the rows in result order.
        void Finish(GameplayManager.Game i_Game, bool i_Won, params Info[] i_Rows)
        {
            ToMainMenu();
            Gameplay.SelectedGame = i_Game;
            Gameplay.SetCharacter(GameplayManager.Player.Player1, Visual.Boy);
            Gameplay.SetCharacter(GameplayManager.Player.Player2, Visual.OppBoy1);
            Gameplay.PlayerHasWon = i_Won;
            foreach (Info row in i_Rows) Gameplay.AddResultScreenCharacter(row);
        }

        static string Shown(string i_Text) { return i_Text.Replace("\r", ""); }

        [Fact]
        public void AResultAdvisesTheTrainingsToTheNextClass()
        {
            Finish(GameplayManager.Game.Tennis, true, new Info(Visual.Boy, 30, 6, 2), new Info(Visual.OppBoy1, 14, 2, 0));
            ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.ResultTennisScreen);
            Assert.Contains("text: Alex\ntext: Winner\ntext: Train 2 more times to become Amateur\n", Shown(Play("wait 1", "show")));
        }

        [Fact]
        public void AnAllStarGetsNoAdvice()
        {
            Finish(GameplayManager.Game.Tennis, true, new Info(Visual.Boy, 30, 6, 2), new Info(Visual.OppBoy1, 14, 2, 0));
            Alex.IncrementStrengh(20);
            Alex.IncrementDexterity(20);
            Alex.IncrementSpeed(20);
            ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.ResultTennisScreen);
            Assert.Contains("text: Alex\ntext: Winner\ntext: \n", Shown(Play("wait 1", "show")));
        }

        [Fact]
        public void TheFirstWinBonusIsGivenOnce()
        {
            Finish(GameplayManager.Game.JetSki, true, new Info(Visual.Boy, 61.5f), new Info(Visual.OppBoy1, 62.25f));
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.RewardsPopup);
            Play("wait 0.5", "click Continue", "wait 1");
            Assert.Equal(1050UL + 150, PlayerManager.Instance.Coins);
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.RewardsPopup);
            Assert.Contains("text: 100 coins", Play("wait 0.5", "show"));
            Assert.Equal(1050UL + 250, PlayerManager.Instance.Coins);
        }

        // Stats then back, next then back, training then back and back: never the result screen again.
        [Fact]
        public void BackAfterAResultScreenGoesWhereItsOwnBackGoesThenToTheMainMenu()
        {
            Finish(GameplayManager.Game.Tennis, false);
            System.Func<string, AbstractScreen> back = i_Button =>
            {
                Gameplay.AddResultScreenCharacter(new Info(Visual.OppBoy1, 26, 6, 3));
                Gameplay.AddResultScreenCharacter(new Info(Visual.Boy, 17, 4, 1));
                ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.ResultTennisScreen);
                Play("wait 1", "click " + i_Button, "wait 1", "click Back", "wait 1");
                return ApplicationManager.Instance.CurrentScreen;
            };
            Assert.IsType<DivisionScreen>(back("Stats"));
            Assert.IsNotAssignableFrom<BaseResultScreen>(back("Next"));
            Assert.IsType<SportsCenterScreen>(back("Training"));
            Play("key Escape", "wait 1");
            Assert.IsType<MainMenuScreen>(ApplicationManager.Instance.CurrentScreen);
            Assert.Equal(0, Host.ErrorCount);
        }

        [Fact]
        public void PauseStopsTimeUntilResumed()
        {
            Finish(GameplayManager.Game.Tennis, false);
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.PausePopup);
            float time = Time.time;
            Play("wait 1");
            Assert.Equal(time, Time.time);
            Play("key Escape", "wait 0.1");
            Assert.Empty(PopupManager.Instance.m_ListPopup);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
