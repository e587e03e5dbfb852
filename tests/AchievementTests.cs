using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using ITEM = AchievementConfig.ITEM;
using GROUP = AchievementConfig.GROUP;

namespace Tests
{
    public class AchievementTests : HostTest
    {
        const string Aces = "com.elrira.onebuttonsports.achievement_tennis_aces";
        const string MatchWins = "com.elrira.onebuttonsports.matchwins";

        // The first scene after one frame: achievements loaded, Google Play signed in.
        void Start()
        {
            Boot();
            Frames(1);
        }

        static void Notify(ITEM i_Item, GROUP i_Group = GROUP.TENNIS, int i_Times = 1)
        {
            for (int i = 0; i < i_Times; i++)
                AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, i_Group, new QuantityBasedStruct(i_Item, 1, 0));
        }

        int Logged(string text) { return Regex.Matches(Log.ToString(), Regex.Escape(text)).Count; }

        static string Record(int id, string type, int level = 0, string fields = "")
        {
            return "<achievement id='" + id + "'><stringID>ach" + id + "</stringID><type>" + type + "</type><group>JETSKI</group>" +
                "<name>n</name><description>d</description><earneddescription>e</earneddescription><secretDescription>s</secretDescription>" +
                "<points>5</points><secret>false</secret><iconid>0</iconid><soundeffectid>0</soundeffectid>" +
                "<specifiedLevel>" + level + "</specifiedLevel>" + fields + "</achievement>";
        }

        static QuantityBasedAchievement Quantity(string objective, int quantity, bool incremental = false, bool reset = false, int level = 0)
        {
            QuantityBasedAchievement a = new QuantityBasedAchievement();
            a.LoadXMLConfiguration(new XmlTool.XmlParser().Parse(Record(1, "QUANTITY_BASED", level,
                "<specifiedQuantity>" + quantity + "</specifiedQuantity><specifiedItem>COINS</specifiedItem><specifiedObjective>" + objective +
                "</specifiedObjective><incremental>" + incremental + "</incremental><resetOnLevelCompleted>" + reset + "</resetOnLevelCompleted>")));
            return a;
        }

        static void Give(BaseAchievement a, int quantity, int level = 0) { a.Notify(new QuantityBasedStruct(ITEM.COINS, quantity, level)); }

        static T FromResources<T>(string folder, Func<T> load)
        {
            string game = Resources.Folder;
            Resources.Folder = folder;
            try { return load(); }
            finally { Resources.Folder = game; }
        }

        [Fact]
        public void TheXmlConfigLoadsEachRecordIntoItsClassAndSkipsAnUnknownType()
        {
            AchievementConfigXMLResources config = new GameObject("Config").AddComponent<AchievementConfigXMLResources>();
            List<BaseAchievement> game = config.LoadAchievementsFromConfigSource();
            Assert.Equal(15, game.Select(a => a.AchievementStringID).Distinct().Count());
            Assert.All(game, a => Assert.IsType<QuantityBasedAchievement>(a));
            Assert.All(game, a => Assert.DoesNotContain("MISSING", Language.Get(a.ID_Name) + Language.Get(a.Description)));

            Directory.CreateDirectory(SaveFolder);
            File.WriteAllText(Path.Combine(SaveFolder, "Achievements.xml"),
                "<achievements>" + Record(1, "QUANTITY_BASED", 0, "<specifiedQuantity>2</specifiedQuantity><specifiedItem>COINS</specifiedItem>" +
                "<specifiedObjective>MORE</specifiedObjective><incremental>true</incremental><resetOnLevelCompleted>false</resetOnLevelCompleted>") +
                Record(2, "SPEED_RUN") + Record(3, "LEVEL_COMPLETION", 4) + "</achievements>");
            List<BaseAchievement> list = FromResources(SaveFolder, config.LoadAchievementsFromConfigSource);
            Assert.Equal(new[] { 1, 3 }, list.Select(a => a.AchievementID));
            Assert.Equal("QUANTITY_BASED | COINS  >  2 ", list[0].Info);
            Assert.IsType<LevelCompletionAchievement>(list[1]);
            Assert.Equal("LEVEL_COMPLETION | COMPLETE LEVEL 4 ", list[1].Info);
            Assert.Equal(GROUP.JETSKI, list[1].Group);
        }

        [Fact]
        public void NotificationsCountUpUnlockAtTheObjectiveOnceAndReachGooglePlay()
        {
            Start();
            Notify(ITEM.TENNIS_ACES, GROUP.GENERAL, 50);
            Notify(ITEM.TENNIS_ACES, GROUP.TENNIS, 49);
            Assert.Equal(0, Logged("Achievement unlocked"));
            Assert.False(GooglePlayGameServicesManager.IsAchievementUnlocked(Aces));

            Notify(ITEM.TENNIS_ACES, GROUP.TENNIS, 2);
            Assert.Equal(1, Logged("Achievement unlocked: Ace machine (" + Aces + ")"));
            Assert.Equal(1, Logged("GooglePlayServices: UnlockAchievement " + Aces));
            Assert.True(GooglePlayGameServicesManager.IsAchievementUnlocked(Aces));
            Assert.Equal(0, Host.ErrorCount);
        }

        [Fact]
        public void UnlocksAndCountsSurviveSaveAndLoadEachToItsOwnAchievementWhenTheConfigLostOne()
        {
            Start();
            Notify(ITEM.FACEBOOK, GROUP.GENERAL);
            Notify(ITEM.TENNIS_ACES, GROUP.TENNIS, 20);
            ProfileManager.Instance.SaveAllFiles();

            Host.Reset();
            File.WriteAllText(Path.Combine(SaveFolder, "Achievements.xml"), Regex.Replace(File.ReadAllText(Path.Combine(Resources.Folder,
                "Achievements.xml")), "<achievement id=\"1\">.*?</achievement>", "", RegexOptions.Singleline));
            Boot();
            FromResources(SaveFolder, () => { Frames(1); return 0; });
            Notify(ITEM.FACEBOOK, GROUP.GENERAL);
            Notify(ITEM.TENNIS_ACES, GROUP.TENNIS, 29);
            Assert.Equal(1, Logged("Achievement unlocked: Social athlete"));
            Assert.Equal(0, Logged("Achievement unlocked: Ace machine"));
            Notify(ITEM.TENNIS_ACES);
            Assert.Equal(1, Logged("Achievement unlocked: Ace machine"));
        }

        [Fact]
        public void TheBinaryConfigReadsBackWhatSaveBinaryWrote()
        {
            Start(); // the achievements' texts localized
            AchievementConfigXMLResources config = new GameObject("Config").AddComponent<AchievementConfigXMLResources>();
            List<BaseAchievement> xml = config.LoadAchievementsFromConfigSource();
            Directory.CreateDirectory(SaveFolder);
            AchievementConfigXMLResources.SaveBinary(xml, Path.Combine(SaveFolder, "AchievementsBinary.bytes"));

            List<BaseAchievement> binary = FromResources(SaveFolder, config.LoadAchievementsFromConfigSourceBinary);
            Func<BaseAchievement, string> all = a => a.GetType().Name + a.AchievementID + a.ConfigData;
            Assert.Equal(xml.Select(all), binary.Select(all));
            Assert.Contains("<name>" + binary[0].ID_Name + "</name>", binary[0].ConfigData);
            Assert.NotEqual(binary[0].ID_Name, binary[0].Name);
        }

        [Fact]
        public void ALeaderboardScoreReachesGooglePlayAndComesBackInAFetch()
        {
            Start();
            GameplayManager.Instance.ReportScore(7, GameplayManager.Leaderboard.matchwins);
            GooglePlayGameServicesManager.SubmitLeaderboardScore(MatchWins, 9, null, null);
            GooglePlayGameServicesManager.SubmitLeaderboardScore("com.elrira.onebuttonsports.pointswon", 120, null, null);
            Assert.Contains("GooglePlayServices: SubmitScore " + MatchWins + " 7", Log.ToString());

            bool fetched = false;
            Assert.True(GooglePlayGameServicesManager.FetchPlayerLeaderboardScores(MatchWins, 25, () => fetched = true, null));
            long[] scores = null;
            Assert.Equal(2, GooglePlayGameServicesManager.GetFetchedScores(ref scores));
            Assert.True(fetched);
            Assert.Equal(new long[] { 7, 9 }, scores);
        }

        [Fact]
        public void AfterLogoutNothingReachesGooglePlayAndAFailedLoginSaysWhy()
        {
            Start();
            bool loggedOut = false;
            Assert.True(GooglePlayGameServicesManager.Logout(() => loggedOut = true));
            Assert.True(loggedOut);
            Assert.False(GooglePlayGameServicesManager.SubmitLeaderboardScore(MatchWins, 7));
            Notify(ITEM.FACEBOOK, GROUP.GENERAL);
            Assert.Equal(1, Logged("Achievement unlocked: Social athlete"));
            Assert.Equal(0, Logged("UnlockAchievement"));

            string error = null;
            GooglePlayServicesJava.LoginError = "Sign-in cancelled";
            Assert.True(GooglePlayGameServicesManager.Login(() => error = "none", e => error = e));
            Assert.Equal("Sign-in cancelled", error);
            Assert.False(GooglePlayGameServicesManager.IsLoggedIn());
            Assert.True(GooglePlayGameServicesManager.Login());
            Assert.True(GooglePlayGameServicesManager.IsLoggedIn());
        }

        [Theory]
        [InlineData("EQUAL", 6, 5)]
        [InlineData("LESS", 5, 4)]
        [InlineData("MORE", 5, 6)]
        [InlineData("EQUAL_LESS", 6, 5)]
        [InlineData("EQUAL_MORE", 4, 5)]
        public void EachObjectiveComparesTheCountWithTheQuantity(string objective, int miss, int hit)
        {
            Start();
            QuantityBasedAchievement a = Quantity(objective, 5);
            Give(a, miss);
            Assert.False(a.Unlocked);
            Give(a, hit);
            Assert.True(a.Unlocked);
        }

        [Fact]
        public void IncrementalCountsAddUpAbsoluteOnesTakeTheLastAndOtherLevelsDoNotCount()
        {
            Start();
            QuantityBasedAchievement added = Quantity("EQUAL_MORE", 3, incremental: true), last = Quantity("EQUAL_MORE", 3);
            Give(added, 2);
            Give(last, 2);
            Assert.Equal(67, added.Progress);
            Give(added, 1);
            Give(last, 1);
            Assert.True(added.Unlocked);
            Assert.Equal(33, last.Progress);

            QuantityBasedAchievement level2 = Quantity("EQUAL_MORE", 3, level: 2);
            Give(level2, 3, 1);
            Assert.False(level2.Unlocked);
            Give(level2, 3, 2);
            Assert.True(level2.Unlocked);
        }

        [Fact]
        public void ResetOnLevelCompletedDropsTheCountOfItsOwnLevelOnly()
        {
            Start();
            QuantityBasedAchievement reset = Quantity("EQUAL_MORE", 3, true, true, 2), kept = Quantity("EQUAL_MORE", 3, true);
            Give(reset, 2, 2);
            Give(kept, 2);
            reset.Reset(1);
            Assert.Equal(67, reset.Progress);
            reset.Reset(2);
            kept.Reset();
            Assert.Equal(0, reset.Progress);
            Assert.Equal(67, kept.Progress);
        }

        [Fact]
        public void ASecretAchievementShowsItsSecretTextUntilUnlocked()
        {
            Start();
            BaseAchievement perfection = GameObject.Find("Managers").GetComponent<AchievementConfigXMLResources>()
                .LoadAchievementsFromConfigSource().Single(a => a.Secret);
            Assert.Equal("A secret achievement.", perfection.Description);
            Assert.Equal("A secret achievement.", perfection.EarnedDescription);

            perfection.Notify(new QuantityBasedStruct(ITEM.TENNIS_PERFECTION, 1, 0));
            Assert.Equal("Perfection", perfection.Name);
            Assert.Equal("Win a tennis match with a perfect game.", perfection.Description);
        }
    }
}
