using UnityEngine;

/// <summary>
/// A CustomUnitySingletonPersistent, as the ad manager names it.
/// </summary>
public class PersistentLocalSingleton<T> : CustomUnitySingletonPersistent<T> where T : MonoBehaviour
{
}
