/*
 * On Awake it collects the child transforms that carry a PoliceCar component, and each time it is
 * enabled it reactivates every direct child.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoliceCarContainer : MonoBehaviour {

	internal List<Transform> policeCars = new List<Transform> ();

	void Awake()
	{
		foreach (Transform child in this.transform)
		{
			if (child.GetComponent<PoliceCar>()!=null)
			{
				policeCars.Add(child);
			}
		}
	}
	
	void OnEnable()
	{
		foreach (Transform child in this.transform)
		{
			child.gameObject.SetActive(true);
		}
	}

}
