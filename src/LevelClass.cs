using UnityEngine;

/// <summary>
/// A level: its times, its map and the spots the plane flies through in order; the last one wins.
/// </summary>
public class LevelClass : MonoBehaviour
{
	/// <summary>
	/// The 3-star time, the 2-star time and the time limit.
	/// </summary>
	public float[] timeLevel;
	public GameObject mapObject;
	public Transform[] spots;
	public float reachRadius = 5;

	/// <summary>
	/// The spot to reach next, so also the number of checkpoints passed.
	/// </summary>
	internal int currentSpotIndex;
	internal bool isParking;

	public Transform currentSpot
	{
		get
		{
			return spots[currentSpotIndex];
		}
	}

	public void initialize()
	{
		currentSpotIndex = 0;
		isParking = false;
	}

	public void mUpdate()
	{
		if (Vector3.Distance(PlayerCar.Instance.transform.position, currentSpot.position) > reachRadius)
		{
			return;
		}
		if (currentSpotIndex < spots.Length - 1)
		{
			currentSpotIndex++;
		}
		else
		{
			isParking = true;
			GameHud.Instance.winGame();
		}
	}
}
