using UnityEngine;
using Xunit;

namespace Tests
{
    public class MultiTests : HostTest
    {
        void ChooseTwoAthletes(string sport)
        {
            Play("click Play", "wait 1", "click " + sport + "Multi", "wait 0.5", "click Athlete2", "click Athlete2", "click Athlete5", "wait 1");
        }

        // The tennis tutorial done; P1 on the lower right corner and P2 on the upper left (or the other way round),
        // then the level.
        void StartLevel(string sport, bool swapped = false)
        {
            ToMainMenu();
            ProgressionManager.Instance.SetTutorialDone(ProgressionManager.eTutorial.knTennis);
            ChooseTwoAthletes(sport);
            Play("click Card0", "wait 1");
            if (swapped) Play("drag P1Button CornerUpperLeft", "drag P2Button CornerLowerRight", "drag P1Button CornerUpperLeft");
            Play("click Confirm", "wait 1");
        }

        [Fact]
        public void TwoAthletesAreChosenThenTheCurrentCardLeadsToTheCorners()
        {
            ToMainMenu();
            ChooseTwoAthletes("JetSki");
            Assert.Same(PlayerManager.Instance.GetCharacter(Character.CharacterVisual.Boy3), GameplayManager.Instance.P1Character);
            Assert.Same(PlayerManager.Instance.GetCharacter(Character.CharacterVisual.Girl2), GameplayManager.Instance.P2Character);
            string shown = Play("show");
            Assert.Contains("screen: SelectRaceScreen", shown);
            Assert.Contains("text: Bay circuit", shown);
            Assert.Equal("3", GameObject.Find("Card0/TrackIcon").GetComponent<PackedSprite>().PlayingAnim);

            Play("click Card1", "wait 1");
            Assert.IsType<SelectRaceScreen>(ApplicationManager.Instance.CurrentScreen);
            Play("click Next", "click Card1", "wait 1");
            Assert.IsType<CornerSelectScreen>(ApplicationManager.Instance.CurrentScreen);
        }

        [Fact]
        public void MarkersGoOnFreeCornersOnlyAndADragFreesItsCorner()
        {
            ToMainMenu();
            ChooseTwoAthletes("Tennis");
            Play("click Card0", "wait 1");
            GameplayManager game = GameplayManager.Instance;
            Assert.Equal(HUDGenericGame.Corner.LowerRight, game.P1Corner);
            Assert.Equal(HUDGenericGame.Corner.UpperLeft, game.P2Corner);

            Play("drag P1Button CornerUpperLeft");
            Assert.Equal(HUDGenericGame.Corner.None, game.P1Corner);
            Play("click Confirm", "wait 1");
            Assert.IsType<CornerSelectScreen>(ApplicationManager.Instance.CurrentScreen);

            Play("drag P2Button CornerLowerRight", "drag P1Button CornerUpperRight");
            Assert.Equal(HUDGenericGame.Corner.LowerRight, game.P2Corner);
            Assert.Equal(HUDGenericGame.Corner.None, game.P1Corner);
            Play("drag P1Button CornerUpperLeft");
            Assert.Equal(HUDGenericGame.Corner.UpperLeft, game.P1Corner);
            Assert.Equal(Color.red, game.P1Color);
            Assert.Equal(Color.green, game.P2Color);
            Play("click Confirm", "wait 1");
            Assert.Contains("Level: Level_OneButtonTennis", Log.ToString());
        }

        // Each player's button as in a single player match; player 2 lets go once the ball is level.
        static void PlayMatch()
        {
            TennisManager tennis = TennisManager.Instance;
            TennisPlayer[] players = { tennis.mPlayer1, tennis.mPlayer2 };
            UIButton[] buttons = { tennis.m_HUD.m_Button1, tennis.m_HUD.m_Button2 };
            bool[] pressed = new bool[2];
            for (int frame = 0; frame < 20000 && !GameplayManager.Instance.GameIsEnded; frame++)
            {
                for (int i = 0; i < 2; i++) pressed[i] = TennisTests.ButtonFrame(players[i], buttons[i], pressed[i], i == 0);
                Frames(1);
            }
        }

        static string Racers()
        {
            return string.Join(",", System.Array.ConvertAll(TurboTimeRefManager.Instance.m_CarArray, i_Car => i_Car.m_Visual.m_Visual));
        }

        [Fact]
        public void ATwoPlayerMatchEndsOnItsResultScreenWithBothPlayers()
        {
            StartLevel("Tennis");
            PlayMatch();
            string shown = Play("wait 1", "show").Replace("\r", "");
            Assert.Contains("screen: ResultTennisScreenMultiPlayer", shown);
            Assert.Contains("text: Chris\ntext: Fiona\ntext: Chris\ntext: Winner\ntext: Fiona\ntext: Loser", shown);
        }

        [Fact]
        public void ATwoPlayerRaceEndsOnItsResultScreenWithEveryRacersTime()
        {
            StartLevel("JetSki");
            TurboTimeBaseCar[] cars = TurboTimeRefManager.Instance.m_CarArray;
            string shown = Play("press ButtonLowerRight", "press ButtonUpperLeft", "wait 80", "show").Replace("\r", "");
            Assert.Contains("screen: ResultJetskiScreenMultiPlayer", shown);
            foreach (TurboTimeBaseCar car in cars)
                Assert.Contains("text: " + PlayerManager.Instance.GetCharacter(car.m_Visual.m_Visual).Name + "\ntext: " + MathUtils.FloatTimeToString(car.GetCurrentTime()), shown);
            Assert.Contains("text: Chris\ntext: Loser\ntext: Fiona\ntext: Loser", shown);
            // The single-player division screen opens on the first division, not on the tournament.
            shown = Play("click Next", "wait 1", "click JetSkiSingle", "wait 1", "show").Replace("\r", "");
            Assert.Contains("text: Division 1\n", shown);
            Assert.Contains("button: Match1\n", shown);
        }

        [Fact]
        public void RematchStartsANewTwoPlayerMatchAndNextLandsOnThePlayScreen()
        {
            StartLevel("Tennis");
            PlayMatch();
            TennisManager first = TennisManager.Instance;
            Play("wait 1", "click Rematch", "wait 1");
            Assert.NotSame(first, TennisManager.Instance);
            Assert.True(TennisManager.Instance.mPlayer2.AmIHuman());
            PlayMatch();
            Play("wait 1", "click Next", "wait 1");
            Assert.IsType<PlayScreen>(ApplicationManager.Instance.CurrentScreen);
        }

        // Card 2 races other AI racers than card 0; a race completes its match of the two-player division only.
        [Fact]
        public void EachCardRacesItsOwnTrackOfTheTwoPlayerDivision()
        {
            StartLevel("JetSki");
            string racers = Racers();
            Play("press ButtonLowerRight", "press ButtonUpperLeft", "wait 80", "click Next", "wait 1");
            Character p1 = GameplayManager.Instance.P1Character;
            Assert.True(p1.HasMatchBeenCompleted(GameplayManager.Game.JetSki, DivisionManager.INDEX_MULTIJOUEUR, 0));
            Assert.False(p1.HasMatchBeenCompleted(GameplayManager.Game.JetSki, 0, 0));
            ChooseTwoAthletes("JetSki");
            Play("click Next", "click Next", "click Card2", "wait 1", "click Confirm", "wait 1");
            Assert.NotEqual(racers, Racers());
        }

        [Fact]
        public void EachCornersButtonDrivesThePlayerOnThatCorner()
        {
            StartLevel("Tennis", true);
            TennisPlayer p1 = TennisManager.Instance.mPlayer1, p2 = TennisManager.Instance.mPlayer2;
            for (int i = 0; i < 300 && p1.GetState != TennisPlayer.STATE.THROWING; i++) Frames(1);
            Play("press ButtonLowerRight");
            Assert.Equal(TennisPlayer.STATE.THROWING, p1.GetState);
            Play("press ButtonUpperLeft", "wait 0.5");
            Assert.Equal(TennisPlayer.STATE.SERVING, p1.GetState);
            Assert.True(p2.Power > 0f);
            Assert.Equal(0f, p1.Power);
        }

        // The end of the race disables the button of the player who has ended it.
        [Fact]
        public void EachCornersButtonDrivesTheCarOnThatCorner()
        {
            StartLevel("JetSki", true);
            TurboTimeBaseCar p1 = TurboTimeRefManager.Instance.m_CarArray[0], p2 = TurboTimeRefManager.Instance.m_CarArray[1];
            float start1 = p1.ComputedPosition, start2 = p2.ComputedPosition;
            Play("press ButtonLowerRight", "wait 4");
            Assert.Equal(start1, p1.ComputedPosition);
            Assert.True(p2.ComputedPosition > start2);

            string shown = Play("wait 60", "show");
            Assert.True(p2.HasFinished());
            Assert.Contains("button: ButtonLowerRight (disabled)\nbutton: ButtonUpperLeft\n", shown.Replace("\r", ""));
        }

        // After a pause both racers let go; a release on the upper left still ends that racer's press.
        [Fact]
        public void APauseReleasesBothRacersButtons()
        {
            StartLevel("JetSki");
            InputManager.Controls p1 = InputManager.Instance.GetControls(0), p2 = InputManager.Instance.GetControls(1);
            Play("press ButtonLowerRight", "press ButtonUpperLeft", "wait 5", "click Pause", "wait 0.5", "click Resume", "wait 1");
            Assert.False(p1.IsPressed || p2.IsPressed);
            Play("press ButtonUpperLeft", "wait 1");
            Assert.True(p2.IsPressed);
            Play("release ButtonUpperLeft");
            Assert.False(p2.IsPressed);
        }
    }
}
