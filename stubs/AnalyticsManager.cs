// Stands in for the analytics service: each event is logged with its values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AnalyticsManager : CustomUnitySingletonPersistent<AnalyticsManager>
{
	public void SendEventHit(string eventName, Dictionary<string, object> values)
	{
		Debug.Log("Event: " + eventName + " " + string.Join(", ", values.Select(v => v.Key + "=" + v.Value)));
	}

	public void levelEvent(string eventName, int stars)
	{
		SendEventHit(eventName, new Dictionary<string, object> { { "level", DataManager.Instance.currentLevelNormal + 1 }, { "stars", stars } });
	}
}
