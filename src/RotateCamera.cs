/*
 * Orbits a camera around this object. dX turns this transform's yaw, and dY moves the camera
 * vertically, clamped to camYLimit. The camera then re-aims at the object's position.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour {

	public Transform cam;
	public Vector2 camYLimit;

	void Start () {
		cam.LookAt (this.transform.position);
	}
	
	public void move(float dX, float dY)
	{
		Utils.shiftEulerY(this.transform, dX);
		Utils.shiftPositionY(cam.transform, -dY);
		cam.transform.localPosition = new Vector3 (cam.transform.localPosition.x,
		                                           Mathf.Clamp(cam.transform.localPosition.y, camYLimit.x, camYLimit.y),
		                                           cam.transform.localPosition.z);
		cam.LookAt (this.transform.position);
	}

}
