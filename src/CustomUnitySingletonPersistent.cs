using UnityEngine;

/// <summary>
/// A CustomUnitySingleton kept across scene loads.
/// </summary>
public class CustomUnitySingletonPersistent<T> : CustomUnitySingleton<T> where T : MonoBehaviour
{
	protected override void Awake()
	{
		DontDestroyOnLoad(gameObject);
		base.Awake();
	}
}
