using UnityEngine;

/// <summary>
/// Whether the player has the engine on; PlayerCar follows it.
/// </summary>
public class GameController : CustomUnitySingleton<GameController>
{
	internal bool engineOn;

	public void initialize()
	{
		engineOn = false;
	}

	/// <summary>
	/// The HUD's engine button.
	/// </summary>
	public void engineClick()
	{
		engineOn = !engineOn;
	}
}
