using System;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CoreScriptsTests : HostTest
    {
        [Fact]
        public void OrientationFollowsTheTiltBothWays()
        {
            Game.Boot();
            Frames(1);
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
            Input.acceleration = new Vector3(0.5f, 0, 0);
            Frames(14);
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
            Frames(1);
            Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
            Frames(30);
            Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
            Input.acceleration = new Vector3(-0.5f, 0, 0);
            Frames(15);
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        }

        [Fact]
        public void CalculateFpsAveragesTheLastThreeIntervals()
        {
            CalculateFPS fps = new GameObject("fps").AddComponent<CalculateFPS>();
            Frames(16, 1f / 30f);
            Assert.Equal(30f / 3f, fps.averagefps, 1);
            Frames(32, 1f / 60f);
            Assert.Equal((30f + 60f) / 3f, fps.averagefps, 1);
            Frames(32, 1f / 60f);
            Frames(32, 1f / 60f);
            Assert.Equal(60f, fps.averagefps, 1);
        }

        [Fact]
        public void PersistenceManagerKeepsObjectsUntilRetrieved()
        {
            PersistenceManager manager = new GameObject("persist").AddComponent<PersistenceManager>();
            GameObject kept = new GameObject("kept");
            manager.PersistObject(1, kept);
            manager.PersistObject(2, "score");
            Assert.False(kept.activeSelf);
            Assert.Same(manager.transform, kept.transform.parent);

            Transform home = new GameObject("home").transform;
            Assert.Same(kept, manager.RetreiveObject(1, home));
            Assert.Same(home, kept.transform.parent);
            Assert.Equal("score", manager.RetreiveObject(2));
            Assert.False(manager.ContainsKey(2));
            Assert.Null(manager.RetreiveObject(2));

            new GameObject("second").AddComponent<PersistenceManager>();
            Assert.Same(manager, PersistenceManager.Instance);
            Assert.Contains("More than one instance of PersistenceManager.", Log.ToString());
        }

        [Fact]
        public void LevelProgressionAddsMovesAndRemovesLevels()
        {
            LevelProgression progression = new GameObject("levels").AddComponent<LevelProgression>();
            progression.Add("a");
            progression.Add("b");
            progression.Add("c");
            LevelProgressionData a = progression.m_LevelList[0];
            progression.MoveItem(a, 1);
            Assert.Equal(new[] { "b", "a", "c" }, progression.m_LevelList.ConvertAll(l => l.m_LevelName));
            progression.MoveItem(progression.m_LevelList[2], -1);
            Assert.Equal(new[] { "b", "c", "a" }, progression.m_LevelList.ConvertAll(l => l.m_LevelName));
            progression.MoveItem(progression.m_LevelList[0], -1);
            Assert.Equal("b", progression.m_LevelList[0].m_LevelName);
            progression.Remove(a);
            Assert.Equal(2, progression.Count);
        }

        [Fact]
        public void BilinearInterpolatorBlendsTheFourCorners()
        {
            BilinearInterpolator grid = new BilinearInterpolator(0f, 2f, 0f, 4f, 0f, 2f, 4f, 6f);
            Assert.Equal(0f, grid.ValueAt(0f, 0f));
            Assert.Equal(6f, grid.ValueAt(2f, 4f));
            Assert.Equal(3f, grid.ValueAt(1f, 2f), 4);
            Assert.Equal(1f, grid.ValueAt(1f, 0f), 4);
            Assert.Throws<ArgumentOutOfRangeException>(() => grid.ValueAt(3f, 1f));
            grid.Y1 = 0f;
            Assert.Throws<InvalidOperationException>(() => grid.ValueAt(1f, 0f));
        }
    }
}
