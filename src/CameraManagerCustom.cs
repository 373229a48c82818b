/*
 * Switches the view between a free and a locked camera by moving a third camera, animCamera, from
 * the outgoing camera's pose to the incoming camera's pose. When type changes from one defined
 * value to another, the setter records the start pose and time, hides the outgoing camera and
 * shows animCamera. FixedUpdate then blends animCamera toward the incoming camera. After one
 * second it calls the matching end method, which leaves only the incoming camera active. The first
 * assignment away from undefined skips the blend and switches straight away.
 */
using UnityEngine;

public class CameraManagerCustom : CustomUnitySingleton<CameraManagerCustom>
{
	public enum GameCameraType {
		undefined = 0,
		free,
		locked
	};
	
	public TouchLookCam touchLookCam;
	public AutoCam autoCam;
	public Transform freeCamera;
	public Transform lockCamera;
	public Camera currentCamera;
	
		
	public Transform animCamera;
	
	/// <summary>
	/// True while animCamera is blending. Both end methods clear it.
	/// </summary>
	internal bool isAnimating = false;
	private GameCameraType _type;

	public float originalDist = 21;
	
	private float startTime;
	private Vector3 startPosition = Vector3.zero;
	private Quaternion startRotation = Quaternion.identity;
	public AnimationCurve cameraAnim = AnimationCurve.Linear(0,0,1,1);

	public GameCameraType type
	{
		get {
			return _type;
		}
		set {
			// Assigning the current value does nothing, so a running blend is not restarted.
			if (_type != value) {
				if (_type != GameCameraType.undefined) {
					if (value == GameCameraType.free) {
						
						isAnimating = true;
						currentCamera = freeCamera.GetComponent<Camera>();
						
						animCamera.gameObject.SetActive(true);
						
						// The start pose is saved separately because animCamera itself moves
						// during the blend.
						animCamera.position = this.startPosition = lockCamera.position;
						
						animCamera.rotation = this.startRotation = lockCamera.rotation;
						
						lockCamera.gameObject.SetActive(false);
						
						startTime = Time.time;
						
					} else if  (value == GameCameraType.locked) {
						
						
						isAnimating = true;
						currentCamera = lockCamera.GetComponent<Camera>();
						animCamera.gameObject.SetActive(true);
						
						animCamera.transform.position = this.startPosition = freeCamera.position;
						
						animCamera.transform.rotation = this.startRotation = freeCamera.rotation;
						
						freeCamera.gameObject.SetActive(false);
						
						startTime = Time.time;
						
					}
				} else {
					if (value == GameCameraType.free) {
						this.cameraAnimationEnd1();
					} else if  (value == GameCameraType.locked) {
						this.cameraAnimationEnd2();
					}
				}
				
				this._type = value;
			}
		}
	}
	
	
	
	
	protected override void CustomAwake ()
	{
		
	}
	
	void FixedUpdate ()
	{
		if (this.isAnimating) {
			
			// Seconds since the switch, so the blend lasts one second. For example, at 0.25 s t is
			// 0.25, which cameraAnim then remaps.
			float t = (Time.time - startTime) / 1.0f;
		
			// The target pose is read on every step, so the blend follows the incoming camera if
			// it moves.
			this.animCamera.position = Vector3.Lerp(startPosition, currentCamera.transform.position, cameraAnim.Evaluate(t));
			this.animCamera.rotation = Quaternion.Lerp(startRotation, currentCamera.transform.rotation, cameraAnim.Evaluate(t));
			
			if (t >= 1) {
				
				isAnimating = false;
			
				// currentCamera is the incoming camera, set when the type changed.
				if (currentCamera.transform == freeCamera) {
					this.cameraAnimationEnd1();
				} else {
					this.cameraAnimationEnd2();
				}
				
			}
		}
	}
		
	/// <summary>
	/// Leaves only the free camera active.
	/// </summary>
	public void cameraAnimationEnd1() {
		this.isAnimating = false;
		animCamera.gameObject.SetActive(false);
		freeCamera.gameObject.SetActive(true);
		lockCamera.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Leaves only the locked camera active.
	/// </summary>
	public void cameraAnimationEnd2() {
		this.isAnimating = false;
		animCamera.gameObject.SetActive(false);
		freeCamera.gameObject.SetActive(false);
		lockCamera.gameObject.SetActive(true);
	}
	
	public void zoomIn() {
	}
	
	public void zoomOut() {
	}
}
