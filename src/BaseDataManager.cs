using UnityEngine;

public class BaseDataManager : MonoBehaviour
{
	protected static BaseDataManager _instance;

	/// <summary>
	/// Set by LocalDataManager when the profile is loaded.
	/// </summary>
	public PersistentObjectBaseData persistentObject;

	void Awake()
	{
		_instance = this;
	}
}

[System.Serializable]
public class PersistentObjectBaseData
{
	public int diamonds;
	public bool analyticsUserType;
}
