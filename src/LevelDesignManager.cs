/*
 * Loads level design data once per scene through a singleton component and provides a binary save
 * and load format for that data. On Awake, the first instance registers itself and fills
 * m_DesignData from the "Design/config" resource using BinaryFormatter. Any later instance
 * destroys its own game object. DesignData holds a key-sorted map from int to string and
 * serializes itself as a version number plus the map encoded to a byte array by
 * SerializationExtention. Reading goes through a plain Dictionary and then rebuilds the sorted
 * map.
 */
#define DEBUG

using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters;
using UnityEngine;
using System.Collections.Generic;
using BriteLix;

public class LevelDesignManager : MonoBehaviour
{
	/// <summary>
	/// Each save writes this into the stream. The load constructor reads the map only when the
	/// stored value is above zero, so a stream with version zero loads as an empty map.
	/// </summary>
	static int Version = 1;

	private	static LevelDesignManager	m_Instance;

	[System.Serializable]
	public class DesignData : ISerializable
	{
		/// <summary>
		/// This key-ordered map is the one game code works with. m_RankStagesSave is only the plain
		/// Dictionary form that is handed to the byte encoder and decoder.
		/// </summary>
		public SortedDictionary<int, string>	m_RankStages = new SortedDictionary<int, string>();
		private Dictionary<int, string>			m_RankStagesSave = new Dictionary<int, string>();

		public DesignData()
		{
			m_RankStages = new SortedDictionary<int, string>();

			Debug.Log( "Data Default" );
		}

		public DesignData(SerializationInfo info, StreamingContext context)
		{
			m_RankStages = new SortedDictionary<int, string>();
			m_RankStagesSave = new Dictionary<int, string>();

			if( info == null )
			{
				throw new System.ArgumentNullException("info");
			}

			int	version = (int)info.GetValue("version", typeof(int));
			if( version > 0 )
			{
				// The decoded Dictionary has unique keys, so the Add calls below cannot collide
				// while copying into the sorted map.
				m_RankStagesSave = SerializationExtention.DravatroDeserializeToDictionary<int, string>( (byte[])info.GetValue("rankdictionnary", typeof(byte[])) );
				m_RankStages = new SortedDictionary<int, string>();
				foreach( KeyValuePair<int, string> item in m_RankStagesSave )
				{
					m_RankStages.Add( item.Key, item.Value );
				}
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if( info == null )
			{
				throw new System.ArgumentNullException("info");
			}

			info.AddValue("version", LevelDesignManager.Version);

			// Convert Game data to Serialized Data.
			m_RankStagesSave =  new Dictionary<int, string>( );
			// The map is copied into a fresh Dictionary on every save. For example, {1:"a", 3:"b"}
			// is stored as one byte array under "rankdictionnary".
			foreach( KeyValuePair<int, string> item in m_RankStages )
			{
				Debug.Log( "SET" + item.Key );
				m_RankStagesSave.Add( item.Key, item.Value );
			}

			info.AddValue( "rankdictionnary", SerializationExtention.DravatroSerialize<int, string>( m_RankStagesSave ), typeof(byte[]) );
		}

		public static DesignData LoadDesignConfig()
		{
			DesignData	iDesignData = new DesignData();

			TextAsset	iDesignConfig = Resources.Load( "Design/config" , typeof(TextAsset) ) as TextAsset;
			// When the asset is missing, the default empty DesignData created above is returned.
			if( iDesignConfig != null && iDesignConfig.bytes != null)
			{
				BinaryFormatter	iBinary = new BinaryFormatter();

				var memstream = new MemoryStream( iDesignConfig.bytes );
				iDesignData = (DesignData)iBinary.Deserialize( memstream );
				memstream.Close();
			}

			return ( iDesignData );
		}

		public static void SaveDesignConfig(string i_Path, DesignData i_Config)
		{
			// FileMode.Create replaces any existing file. A serialization failure is logged and
			// rethrown, and the finally block still closes the stream.
			FileStream	file = new FileStream(i_Path, FileMode.Create);
			BinaryFormatter	binary = new BinaryFormatter();

			try
			{
				binary.Serialize(file, i_Config);
			}
			catch (System.Exception e)
			{
				Debug.Log ( e.Message );

				throw;
			}
			finally
			{
				file.Close();
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////
	// Initialize the singleton instance.
	private void Awake()
	{
		// Make sure the instance isn't already set.
		if( m_Instance != null )
		{
			Debug.LogError("Trying to load a new LevelDesignManager");

			// Destroy the gameObject again.
			Destroy(this.gameObject);

			// Returning here keeps the first instance and the design data it already loaded.
			return;
		}

		// If it's not set, then set this to be the one and only instance.
		m_Instance = this;

		// Load Design data
		m_DesignData = DesignData.LoadDesignConfig();
	}

	// Static singleton property.
	public static LevelDesignManager Instance
	{
		get
		{
			return m_Instance;
		}
	}

	public DesignData			m_DesignData;
}
