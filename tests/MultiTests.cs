using UnityEngine;
using Xunit;

namespace Tests
{
    public class MultiTests : HostTest
    {
        void ToMainMenu()
        {
            Boot();
            Play("wait 6", "click Day1", "wait 0.5", "click Button", "wait 1");
        }

        void ChooseTwoAthletes(string sport)
        {
            Play("click Play", "wait 1", "click " + sport + "Multi", "wait 0.5", "click Athlete2", "click Athlete2", "click Athlete5", "wait 1");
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
    }
}
