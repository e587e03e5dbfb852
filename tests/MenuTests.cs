using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests : HostTest
    {
        [Fact]
        public void TheGameStartsOnTheSplashAndFadesToTheFirstScreen()
        {
            Boot();
            Assert.Contains("screen: SplashScreenGaldavo", Play("wait 1", "show"));
            Play("tap", "wait 0.2");
            Assert.Contains("Transition: FadeTransition", Log.ToString());
            Assert.NotNull(GameObject.Find("FadeTransition(Clone)"));
            Assert.IsType<SplashScreenGaldavo>(ApplicationManager.Instance.CurrentScreen);
            string shown = Play("wait 2", "show");
            Assert.Contains("screen: DailyRewardsScreen", shown);
            Assert.Contains("text: Next reward in", shown);
            Assert.DoesNotContain("MISSING LANG", shown);
            shown = Play("click Day1", "wait 0.5", "click Button", "wait 1", "show");
            Assert.Contains("screen: MainMenuScreen", shown);
            Assert.Contains("text: Credits", shown);
            Assert.DoesNotContain("MISSING LANG", shown);
            Assert.Null(GameObject.Find("FadeTransition(Clone)"));
            Assert.Equal(0, Host.ErrorCount);
        }

        [Fact]
        public void CreditsShowBothPagesAndBackReturnsToTheMainMenu()
        {
            ToMainMenu();
            string first = Play("click Credits", "wait 1", "show");
            Assert.Contains("text: Programming", first);
            Assert.DoesNotContain("text: Sound", first);
            string second = Play("click DravatroNext", "show");
            Assert.Contains("text: Sound", second);
            Assert.Contains("button: id_Credits_Url", second);
            Assert.Contains("OpenURL: http://www.galdavo.com", Play("click id_Credits_Url") + Log);
            Assert.Contains("screen: MainMenuScreen", Play("key Escape", "wait 1", "show"));
        }

        [Fact]
        public void CreditGroupAddsMovesAndRemovesItemsThroughTheManager()
        {
            CreditManager manager = null;
            CreditGroup group = null;
            Host.Build(() =>
            {
                manager = new GameObject("Credits").AddComponent<CreditManager>();
                group = new GameObject("Group").AddComponent<CreditGroup>();
                group.transform.parent = manager.transform;
                group.m_CreditManagerRef = manager;
            });
            GameObject a = group.AddItem(), b = group.AddItem(), c = group.AddItem();
            a.GetComponent<CreditItem>().m_LocalizationID = "id_Credits_Art";
            Assert.Equal(new[] { a, b, c }, group.m_GroupItems);
            Assert.Same(group.transform, a.transform.parent);

            group.MoveItem(a, 1);
            Assert.Equal(new[] { b, a, c }, group.m_GroupItems);
            group.MoveItem(c, -1);
            Assert.Equal(new[] { b, c, a }, group.m_GroupItems);
            manager.GenerateCredits();
            Assert.True(b.transform.position.y > c.transform.position.y && c.transform.position.y > a.transform.position.y);
            Assert.Equal("Art", a.GetComponent<SpriteText>().Text);

            group.RemoveItem(c);
            Frames(1);
            Assert.Equal(new[] { b, a }, group.m_GroupItems);
            Assert.True(c == null);
        }

        [Fact]
        public void TextsComeFromTheLanguageSheetAndAMissingKeySaysSo()
        {
            Boot();
            Assert.Equal("Credits", LocalizationManager.Instance.GetString("id_MM_Credits"));
            Assert.Equal("MISSING LANG:id_nothing", LocalizationManager.Instance.GetString("id_nothing"));
        }

        [Fact]
        public void HelpShowsItsPagesAndNextTurnsToTheNextOne()
        {
            ToMainMenu();
            Assert.Contains("text: Athletes\ntext: Each athlete has three skills", Play("click Help", "wait 0.5", "show").Replace("\r", ""));
            string second = Play("click Next", "show").Replace("\r", "");
            Assert.Contains("text: Tennis\ntext: Tap to serve when the ball is at the top of the toss.\ntext: Hold the button to charge the power bar.\n", second);
            Assert.Contains("text: \nbutton: Previous", second);
            Assert.DoesNotContain("text: Athletes", second);
        }

        [Fact]
        public void BackFollowsTheScreenPathAndItsReset()
        {
            ToMainMenu();
            ApplicationManager manager = ApplicationManager.Instance;
            manager.LoadScreen(ApplicationConfig.SCREEN.CreditScreen);
            manager.LoadScreen(ApplicationConfig.SCREEN.TutorialScreen);
            Frames(2);
            manager.LoadPreviousScreen();
            Assert.IsType<CreditScreen>(manager.CurrentScreen);
            manager.LoadPreviousScreen();
            Assert.IsType<MainMenuScreen>(manager.CurrentScreen);
            manager.LoadPreviousScreen();
            Assert.IsType<DailyRewardsScreen>(manager.CurrentScreen);
            manager.LoadPreviousScreen();
            Assert.IsType<MainMenuScreen>(manager.CurrentScreen);

            manager.LoadScreen(ApplicationConfig.SCREEN.CreditScreen);
            manager.ScreenPathResetScreen = ApplicationConfig.SCREEN.CreditScreen;
            manager.LoadScreen(ApplicationConfig.SCREEN.TutorialScreen);
            manager.LoadPreviousScreen();
            Assert.IsType<CreditScreen>(manager.CurrentScreen);
            manager.LoadPreviousScreen();
            Assert.IsType<MainMenuScreen>(manager.CurrentScreen);
        }

        [Fact]
        public void PopupsStackAndBackAnswersTheTopOneBeforeTheScreen()
        {
            ToMainMenu();
            Play("click Credits", "wait 1");
            int answered = 0;
            PopupManager popups = PopupManager.Instance;
            popups.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, new PopupManager.SetInfoOneButton("A", "first", () => answered += 1, ""));
            popups.ShowGenericPopup(ApplicationConfig.POPUP.TwoButtonPopup, new PopupManager.SetInfoTwoButton("B", "second", () => answered += 10, "", null, "Buy"));
            Assert.Equal(2, popups.m_ListPopup.Count);
            Assert.Same(popups.FindPopup(ApplicationConfig.POPUP.TwoButtonPopup), popups.TopPopup);
            string shown = Play("wait 0.5", "show");
            Assert.Contains("popup: TwoButtonPopup", shown);
            Assert.Contains("text: Buy", shown);
            Assert.Contains("text: OK", shown);

            Play("key Escape", "wait 0.5");
            Assert.Equal(10, answered);
            Assert.Single(popups.m_ListPopup);
            Assert.IsType<CreditScreen>(ApplicationManager.Instance.CurrentScreen);

            Play("click Button", "wait 0.5");
            Assert.Equal(11, answered);
            Assert.Empty(popups.m_ListPopup);
            Play("key Escape", "wait 0.5");
            Assert.IsType<MainMenuScreen>(ApplicationManager.Instance.CurrentScreen);
        }
    }
}
