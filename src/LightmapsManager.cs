using UnityEngine;

// Keeps the current lightmap ambiance and switches the lightmapped renderers of the scene to another one.
public class LightmapsManager : MonoBehaviour
{
	#region Classes
	// The ambiances a scene has lightmaps for, as DynamicLightmapShaman stores them (ints of LIGHTMAP_AMBIANCE).
	[System.Serializable]
	public class SceneAmbiances
	{
		public string m_Scene;
		public int[] m_Ambiances;
	}
	#endregion

	public ApplicationConfig.LIGHTMAP_AMBIANCE m_Ambiance;
	public SceneAmbiances[] m_Scenes;

	static LightmapsManager m_Instance;

	public static LightmapsManager Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}

	// The ambiances of the scene, or null if the scene has none.
	public int[] GetSceneAmbiances(string i_Scene)
	{
		foreach (SceneAmbiances l_Scene in m_Scenes)
		{
			if (l_Scene.m_Scene == i_Scene)
			{
				return l_Scene.m_Ambiances;
			}
		}
		return null;
	}

	public void LoadLightMap(ApplicationConfig.LIGHTMAP_AMBIANCE i_Ambiance)
	{
		m_Ambiance = i_Ambiance;
		foreach (DynamicLightmapShaman l_Shaman in FindObjectsOfType(typeof(DynamicLightmapShaman)))
		{
			l_Shaman.LoadLightmapData(Application.loadedLevelName, i_Ambiance);
		}
	}
}
