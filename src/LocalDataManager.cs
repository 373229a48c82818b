using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Loads the saved profile into DataManager when the scene starts and saves it when the game quits or is
/// paused; gives the English text of the game's text keys.
/// </summary>
public class LocalDataManager : CustomUnitySingletonPersistent<LocalDataManager>
{
	internal bool isDataLoaded;

	private static readonly XmlSerializer serializer = new XmlSerializer(typeof(PersistentObjectData));

	private readonly Dictionary<string, string> englishTexts = new Dictionary<string, string>
	{
		{ "TargetTime", "Target Time" }
	};

	private static string profilePath
	{
		get
		{
			return Path.Combine(Application.persistentDataPath, "profile.xml");
		}
	}

	protected override void CustomAwake()
	{
		PersistentObjectData data = new PersistentObjectData();
		if (File.Exists(profilePath))
		{
			using (FileStream file = File.OpenRead(profilePath))
			{
				data = (PersistentObjectData)serializer.Deserialize(file);
			}
		}
		((BaseDataManager)DataManager.Instance).persistentObject = data;
		isDataLoaded = true;
	}

	void OnApplicationQuit()
	{
		save();
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			save();
		}
	}

	void save()
	{
		using (FileStream file = File.Create(profilePath))
		{
			serializer.Serialize(file, DataManager.Instance.persistentObject);
		}
	}

	public string localizedText(string key, bool upperCase)
	{
		string text;
		if (!englishTexts.TryGetValue(key, out text))
		{
			return key;
		}
		return upperCase ? text.ToUpper() : text;
	}
}
