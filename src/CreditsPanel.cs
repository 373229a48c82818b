/*
 * Component whose Start and Update hooks are defined but do nothing.
 */
using UnityEngine;

public class CreditsPanel : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	}
}
