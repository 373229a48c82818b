/*
 * Helpers for time labels and transforms. setActiveTween sets the active state, at full scale when
 * showing, while playTween only turns an object on, and only when forward. Both then call onFinish
 * if it is given.
 */
using UnityEngine;

/// <summary>
/// Time labels and transform helpers. The tweens end at once: there is no tween animation.
/// </summary>
public static class Utils
{
	/// <summary>
	/// "mm:ss", so 75.4 gives "01:15".
	/// </summary>
	public static string FormatSeconds(float seconds)
	{
		int whole = (int)seconds;
		// The cast truncates: 59.9 gives "00:59", and 3600 gives "60:00", since minutes are not
		// capped.
		return string.Format("{0:00}:{1:00}", whole / 60, whole % 60);
	}

	public static void setActiveTween(GameObject obj, bool active, bool ignoreTimeScale, System.Action<GameObject> onFinish, bool instant)
	{
		if (active)
		{
			obj.transform.localScale = Vector3.one;
		}
		obj.SetActive(active);
		if (onFinish != null)
		{
			onFinish(obj);
		}
	}

	public static void setVisibleTween(GameObject obj, bool visible)
	{
		if (obj.activeSelf != visible)
		{
			setActiveTween(obj, visible, true, null, false);
		}
	}

	public static void playTween(GameObject obj, bool forward, System.Action<GameObject> onFinish, bool ignoreTimeScale, float delay = -1)
	{
		if (forward)
		{
			obj.SetActive(true);
		}
		if (onFinish != null)
		{
			onFinish(obj);
		}
	}

	public static void shiftEulerY(Transform transform, float degrees)
	{
		// Multiplying on the right turns about the object's own local up axis.
		transform.localRotation = transform.localRotation * Quaternion.AngleAxis(degrees, Vector3.up);
	}

	public static void shiftPositionY(Transform transform, float dy)
	{
		transform.localPosition = transform.localPosition + new Vector3(0, dy, 0);
	}
}
