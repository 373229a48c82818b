using UnityEngine;

/// <summary>
/// The one T of the scene: the T that set itself in Awake, and before that the T found in the scene, even
/// on an inactive object.
/// </summary>
public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>(true);
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		_instance = this as T;
		CustomAwake();
	}

	protected virtual void CustomAwake()
	{
	}
}
