using UnityEngine;
using System.Collections.Generic;
using System.IO;

// Keeps the player's profile in save files under Application.persistentDataPath. Each file holds a section per
// registered manager: the manager loads its section when it registers (or resets when there is none) and writes it
// again on every SaveAllFiles.
public class ProfileManager : MonoBehaviour
{
	public enum ManagerId
	{
		Progression,
		Achievements
	}

	public enum GlobalFiles
	{
		GlobalFile
	}

	static ProfileManager m_Instance;
	Dictionary<GlobalFiles, List<RegisteredGameData>> m_Registered = new Dictionary<GlobalFiles, List<RegisteredGameData>>();

	public static ProfileManager Instance
	{
		get { return m_Instance; }
	}

	void Awake()
	{
		m_Instance = this;
	}

	// The game is left: keep the profile.
	void OnApplicationPause(bool i_Pause)
	{
		if (i_Pause)
		{
			SaveAllFiles();
		}
	}

	public static string GetFilePath(GlobalFiles i_File)
	{
		return Path.Combine(Application.persistentDataPath, i_File + ".sav");
	}

	public void Register(RegisteredGameData i_Data, GlobalFiles i_File)
	{
		Unregister(i_Data.managerId, i_File);
		if (!m_Registered.ContainsKey(i_File))
		{
			m_Registered[i_File] = new List<RegisteredGameData>();
		}
		m_Registered[i_File].Add(i_Data);

		byte[] section;
		if (!ReadSections(i_File).TryGetValue(i_Data.managerId, out section))
		{
			i_Data.m_resetFunction();
			return;
		}
		using (BinaryReader reader = new BinaryReader(new MemoryStream(section)))
		{
			i_Data.m_loadFunction(reader);
		}
	}

	public void Unregister(ManagerId i_Id, GlobalFiles i_File)
	{
		Unregister(i_Id.ToString(), i_File);
	}

	void Unregister(string i_Id, GlobalFiles i_File)
	{
		if (m_Registered.ContainsKey(i_File))
		{
			m_Registered[i_File].RemoveAll(i_Data => i_Data.managerId == i_Id);
		}
	}

	public void SaveAllFiles()
	{
		foreach (KeyValuePair<GlobalFiles, List<RegisteredGameData>> file in m_Registered)
		{
			Dictionary<string, byte[]> sections = ReadSections(file.Key);
			foreach (RegisteredGameData data in file.Value)
			{
				MemoryStream stream = new MemoryStream();
				using (BinaryWriter writer = new BinaryWriter(stream))
				{
					data.m_saveFunction(writer);
				}
				sections[data.managerId] = stream.ToArray();
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			using (BinaryWriter writer = new BinaryWriter(File.Create(GetFilePath(file.Key))))
			{
				writer.Write(sections.Count);
				foreach (KeyValuePair<string, byte[]> section in sections)
				{
					writer.Write(section.Key);
					writer.Write(section.Value.Length);
					writer.Write(section.Value);
				}
			}
		}
		Debug.Log("Profile saved");
	}

	// The sections of a save file by manager id; none when the file is not there.
	Dictionary<string, byte[]> ReadSections(GlobalFiles i_File)
	{
		Dictionary<string, byte[]> sections = new Dictionary<string, byte[]>();
		string path = GetFilePath(i_File);
		if (!File.Exists(path))
		{
			return sections;
		}
		using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
		{
			for (int count = reader.ReadInt32(); count > 0; count--)
			{
				string id = reader.ReadString();
				sections[id] = reader.ReadBytes(reader.ReadInt32());
			}
		}
		return sections;
	}
}
