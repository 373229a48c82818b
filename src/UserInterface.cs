using UnityEngine;

public enum ScreenName
{
	Titlescreen,
	Garage,
	Game
}

/// <summary>
/// Shows one screen at a time and keeps track of the panel in front.
/// </summary>
public class UserInterface : CustomUnitySingleton<UserInterface>
{
	/// <summary>
	/// Indexed by ScreenName.
	/// </summary>
	public GameObject[] screens;
	public GameObject storePanel;
	public GameObject levelSelect;

	internal GameObject currentPanel;

	public void changeScreen(ScreenName screen, GameObject panel, System.Action onDone)
	{
		// Every screen is hidden first, so showing the same one again runs its OnEnable again.
		foreach (GameObject s in screens)
		{
			s.SetActive(false);
		}
		screens[(int)screen].SetActive(true);
		if (panel != null)
		{
			setBasePanel(panel);
		}
		if (onDone != null)
		{
			onDone();
		}
	}

	public void setBasePanel(GameObject panel)
	{
		panel.SetActive(true);
		currentPanel = panel;
	}

	public void setNewBasePanel(GameObject panel, System.Action onDone)
	{
		if (currentPanel != null)
		{
			currentPanel.SetActive(false);
		}
		currentPanel = panel;
		if (panel != null)
		{
			panel.SetActive(true);
		}
		if (onDone != null)
		{
			onDone();
		}
	}

	public void goToPanel(GameObject panel)
	{
		setNewBasePanel(panel, null);
	}

	public bool isPanelActive(GameObject panel)
	{
		return currentPanel == panel;
	}

	/// <summary>
	/// Forgets the front panel; the caller has just hidden all its panels.
	/// </summary>
	public void setPanelEnabled()
	{
		currentPanel = null;
	}
}
