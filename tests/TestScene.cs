using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestScene
{
	/// <summary>
	/// A new scene, with its profile in the given folder or a new one, after its first frame.
	/// </summary>
	public static void Start(string folder = null)
	{
		Application.persistentDataPath = folder ?? Directory.CreateTempSubdirectory().FullName;
		Scene.Build();
		Frames(1 / 60f);
	}

	/// <summary>
	/// Level 1 shown, the engine on and the clock running.
	/// </summary>
	public static void StartMission()
	{
		Start();
		UserInterface.Instance.changeScreen(ScreenName.Game, null, null);
		GameController.Instance.engineClick();
		GameHud.Instance.startGame();
		Frames(1 / 60f);
	}

	public static void Frames(float seconds)
	{
		for (int frames = (int)Math.Round(seconds * 60); frames > 0; frames--)
		{
			EngineHost.Frame(1 / 60f);
		}
	}

	public static GameObject Find(string name)
	{
		return EngineHost.objects.First(g => g.name == name);
	}

	public static bool Shown(string name)
	{
		return Find(name).activeInHierarchy;
	}

	public static string Label(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	public static void Fly(string spot)
	{
		PlayerCar.Instance.transform.position = Find(spot).transform.position;
		Frames(0.1f);
	}
}
