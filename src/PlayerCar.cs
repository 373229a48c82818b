/*
 * Drives the player's vehicle. On enable it zeroes velocity, shows only the skin chosen by
 * DataManager.currentCar and resets its physics. Each frame, Update reads GameController's engine
 * flag and the HUD state, and isEngineOn makes it act only on transitions. Switching on sets drag,
 * a throttle axis of +1, visible particles, free constraints and an aerodynamic effect. Switching
 * off sets the axis to -1 and hides the particles. OnDisable rewinds the wheel animations and
 * freezes X and Z movement, which the next engine start clears.
 */
using UnityEngine;
using System.Collections;

public class PlayerCar : CustomUnitySingleton<PlayerCar>
{
	public CarSkinElement[] cars;
	public GameObject[] engineParticles;

	public GameObject FWheel,BLWheel,BRWheel;

	protected Animator FAnimator,BLAnimator,BRAnimator;
	public bool animBool;

	internal CarSkinElement currentSkin;


	internal bool isEngineOn;

	void OnEnable()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;

		isEngineOn = false;
		animBool=false;
		currentSkin = cars[DataManager.Instance.currentCar];

		for (int i=0;i<cars.Length;i++)
		{
			cars[i].gameObject.SetActive(i == DataManager.Instance.currentCar);
		}
		resetPosRot();

	}
	public void resetPosRot()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().inertiaTensorRotation = Quaternion.identity;
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Rigidbody>().isKinematic = false;
		// The aerodynamic effect stays 0 until Update starts the engine and raises it to 0.02.
		GetComponent<AeroplaneController>().m_AerodynamicEffect = 0.0f;	
	}

	/// <summary>
	/// Waits the given seconds before clearing the spin; resetAngular passes 0.2 seconds.
	/// </summary>
	IEnumerator resetAngularIEnum(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}

	public void resetAngular()
	{
		StartCoroutine (resetAngularIEnum (0.2f));
	}

	void OnDisable()
	{
		animRewind();
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	public void engineParticlesOff()
	{
		foreach(GameObject g in engineParticles)
		{
			// Particles are hidden by shrinking the emitter sizes to 0 rather than by disabling
			// objects; engineParticlesOn restores size 1.
			g.gameObject.GetComponent<EllipsoidParticleEmitter>().minSize = 0.0f;
			g.gameObject.GetComponent<EllipsoidParticleEmitter>().maxSize = 0.0f;
			
		}
	}

	public void engineParticlesOn()
	{
		foreach(GameObject g in engineParticles)
		{
			g.gameObject.GetComponent<EllipsoidParticleEmitter>().minSize = 1.0f;
			g.gameObject.GetComponent<EllipsoidParticleEmitter>().maxSize = 1.0f;
		}
	}

	public void animRewind()
	{
		// The sequence of Rewind, Play, Sample and Stop poses each wheel at the first frame of its
		// clip and leaves it stopped.
		FWheel.GetComponent<Animation>().Rewind ("FAnim");
		BLWheel.GetComponent<Animation>().Rewind ("BLAnim");
		BRWheel.GetComponent<Animation>().Rewind ("BRAnim");
		FWheel.GetComponent<Animation>().Play ("FAnim");
		BLWheel.GetComponent<Animation>().Play ("BLAnim");
		BRWheel.GetComponent<Animation>().Play ("BRAnim");
		FWheel.GetComponent<Animation>().Sample();
		BLWheel.GetComponent<Animation>().Sample();
		BRWheel.GetComponent<Animation>().Sample();
		FWheel.GetComponent<Animation>().Stop("FAnim");
		BLWheel.GetComponent<Animation>().Stop("BLAnim");
		BRWheel.GetComponent<Animation>().Stop("BRAnim");
	}

	public void StartTrainAnim()
	{
		// animBool, which OnEnable clears, lets the wheel clips start only once per enable.
		if(animBool == false)
		{
			FWheel.GetComponent<Animation>().Play ("FAnim");
			BLWheel.GetComponent<Animation>().Play ("BLAnim");
			BRWheel.GetComponent<Animation>().Play ("BRAnim");
			animBool=true;
		}
	}

	void Update()
	{
		if (GameHud.Instance.currentState == GameHud.ParkingState.Game || GameHud.Instance.currentState == GameHud.ParkingState.Init)
		{
			if (GameController.Instance.engineOn && isEngineOn == false)
			{
				isEngineOn = true;

				GetComponent<AeroplaneController>().m_DragIncreaseFactor = 0.0008f;
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical",1);
				engineParticlesOn();
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				GetComponent<AeroplaneController>().m_AerodynamicEffect = 0.02f;

			}
		}
		// This condition is the exact negation of the one above, so at most one branch changes
		// isEngineOn in a frame.
		if (!GameController.Instance.engineOn || (GameHud.Instance.currentState != GameHud.ParkingState.Game && GameHud.Instance.currentState != GameHud.ParkingState.Init))
		{
			if (isEngineOn == true)
			{
				isEngineOn = false;
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical",-1);
				engineParticlesOff();
			}
		}
	}
}
