// The tennis court's lightmapping as its scene held it: a LightmapsManager with the court's ambiances and
// lightmapped renderers carrying DynamicLightmapShaman data (lightmap index and tiling) for each of them.
using UnityEngine;

namespace Player
{
    public static class Lightmaps
    {
        public static void AddToCourt(GameObject court)
        {
            string scene = ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonTennis.ToString();
            LightmapsManager manager = court.AddComponent<LightmapsManager>();
            manager.m_Ambiance = ApplicationConfig.LIGHTMAP_AMBIANCE.Day;
            manager.m_Scenes = new[] { new LightmapsManager.SceneAmbiances { m_Scene = scene, m_Ambiances = new[] { (int)ApplicationConfig.LIGHTMAP_AMBIANCE.Day, (int)ApplicationConfig.LIGHTMAP_AMBIANCE.Night } } };
            // Each part has the same place in the day lightmap (index 0) and the night one (index 1).
            string[] names = { "Ground", "Stands", "Net" };
            string[] tilings = { "(0.5, 0.5, 0.0, 0.0)", "(0.5, 0.5, 0.5, 0.0)", "(0.5, 0.5, 0.0, 0.5)" };
            for (int i = 0; i < names.Length; i++)
            {
                GameObject part = Build.Child(court, "Lightmapped/" + names[i]);
                part.AddComponent<MeshRenderer>();
                part.AddComponent<DynamicLightmapShaman>().m_SerializedData = scene + "?0:0:" + tilings[i] + "_2:1:" + tilings[i] + ";";
            }
        }
    }
}
