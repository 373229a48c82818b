/*
 * Component whose Start and Update hooks are present but empty.
 */
using UnityEngine;

public class TrafficCarCollider : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}
}
