// Stands in for Unity's Standard Assets follow camera, as this project changed it: the rig jumps to its target.
using UnityEngine;

public class AutoCam : MonoBehaviour
{
	public Transform target;

	public void moveInstantCamera()
	{
		transform.position = target.position;
	}

	public void resetCamera()
	{
		transform.rotation = target.rotation;
	}
}
