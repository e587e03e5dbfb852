using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LightmapTests : HostTest
    {
        const string Court = "Level_OneButtonTennis";

        static void LoadCourt(System.Action more = null)
        {
            Host.RegisterScene(Court, () => { Lightmaps.AddToCourt(new GameObject("Court")); if (more != null) more(); });
            Application.LoadLevel(Court);
            Frames(1);
        }

        [Fact]
        public void RenderersTakeTheLightmapOfTheCurrentAmbianceThenOfTheLoadedOne()
        {
            LoadCourt();
            Renderer stands = GameObject.Find("Stands").renderer;
            Assert.Equal(0, stands.lightmapIndex);
            Assert.Equal(new Vector4(0.5f, 0.5f, 0.5f, 0f), stands.lightmapTilingOffset);

            LightmapsManager.Instance.LoadLightMap(ApplicationConfig.LIGHTMAP_AMBIANCE.Night);
            Assert.Equal(ApplicationConfig.LIGHTMAP_AMBIANCE.Night, LightmapsManager.Instance.m_Ambiance);
            Assert.Equal(1, stands.lightmapIndex);
            Assert.Equal(1, GameObject.Find("Net").renderer.lightmapIndex);
            Assert.Equal(0, Host.ErrorCount);
        }

        [Fact]
        public void TryMeCyclesTheAmbiancesOfTheScene()
        {
            LoadCourt(() => new GameObject("TryMe").AddComponent<TryMe>().m_LoopTimer = 1f);
            Frames(20, 0.5f);
            string[] switches = Log.ToString().Split('\n').Where(l => l.Contains("switch lightmap to")).Select(l => l.Trim().Split(' ').Last()).ToArray();
            Assert.Equal(new[] { "Day", "Night", "Day" }, switches.Take(3));
        }

        [Fact]
        public void ASavedDesignConfigLoadsBackWithItsRankStagesInOrder()
        {
            string folder = Resources.Folder;
            try
            {
                Resources.Folder = SaveFolder;
                Directory.CreateDirectory(Path.Combine(SaveFolder, "Design"));
                LevelDesignManager.DesignData saved = new LevelDesignManager.DesignData();
                saved.m_RankStages.Add(30, "Gold");
                saved.m_RankStages.Add(10, "Bronze");
                saved.m_RankStages.Add(20, "Silver");
                LevelDesignManager.DesignData.SaveDesignConfig(Path.Combine(SaveFolder, "Design", "config.bytes"), saved);

                LevelDesignManager.DesignData loaded = LevelDesignManager.DesignData.LoadDesignConfig();
                Assert.Equal(new[] { 10, 20, 30 }, loaded.m_RankStages.Keys);
                Assert.Equal(new[] { "Bronze", "Silver", "Gold" }, loaded.m_RankStages.Values);
            }
            finally
            {
                Resources.Folder = folder;
            }
        }

        [Fact]
        public void ShamanParsesItsDataPerSceneAndAmbiance()
        {
            DynamicLightmapShaman shaman = null;
            Host.Build(() =>
            {
                new GameObject("Lights").AddComponent<LightmapsManager>().m_Scenes = new LightmapsManager.SceneAmbiances[0];
                GameObject part = new GameObject("Part");
                part.AddComponent<MeshRenderer>();
                shaman = part.AddComponent<DynamicLightmapShaman>();
                shaman.m_SerializedData = "Menu?0:3:(1.0, 1.0, 0.0, 0.0)_1:4:(0.5, 0.5, 0.5, 0.5);Race?0:5:(1.0, 1.0, 0.0, 0.0)_2:6:(0.25, 0.5, 0.75, 1.0);";
            });
            Frames(1);
            Renderer renderer = shaman.renderer;
            Assert.True(shaman.LoadLightmapData("Race", ApplicationConfig.LIGHTMAP_AMBIANCE.Night));
            Assert.Equal(6, renderer.lightmapIndex);
            Assert.Equal(new Vector4(0.25f, 0.5f, 0.75f, 1f), renderer.lightmapTilingOffset);
            Assert.True(shaman.LoadLightmapData("Menu", ApplicationConfig.LIGHTMAP_AMBIANCE.Sunset));
            Assert.Equal(4, renderer.lightmapIndex);
            Assert.Equal(new Vector4(0.5f, 0.5f, 0.5f, 0.5f), renderer.lightmapTilingOffset);
            Assert.False(shaman.LoadLightmapData("Menu", ApplicationConfig.LIGHTMAP_AMBIANCE.Night));
            Assert.False(shaman.LoadLightmapData("Court", ApplicationConfig.LIGHTMAP_AMBIANCE.Day));
            Assert.Equal(4, renderer.lightmapIndex);
        }

        [Fact]
        public void ShamanWithMalformedDataLogsAnErrorAndLoadsNothing()
        {
            DynamicLightmapShaman shaman = null;
            Host.Build(() =>
            {
                new GameObject("Lights").AddComponent<LightmapsManager>();
                GameObject part = new GameObject("Part");
                part.AddComponent<MeshRenderer>();
                shaman = part.AddComponent<DynamicLightmapShaman>();
                shaman.m_SerializedData = "Menu?0:3;";
            });
            Frames(1);
            Assert.Contains("Error spotted during the unserialize", Log.ToString());
            Assert.False(shaman.LoadLightmapData("Menu", ApplicationConfig.LIGHTMAP_AMBIANCE.Day));
            Assert.Equal(-1, shaman.renderer.lightmapIndex);
        }
    }
}
