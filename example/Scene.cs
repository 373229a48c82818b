// The game's scene, as the editor would save it: built under one inactive root, wired as the inspector would,
// then shown, so that Awake and OnEnable see wired fields.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Creates a node under parent, or at the top when parent is null, and adds the given
	/// components in order.
	/// </summary>
	static GameObject Node(string name, GameObject parent, params Type[] components)
	{
		var node = new GameObject(name);
		node.transform.parent = parent == null ? null : parent.transform;
		foreach (Type type in components)
		{
			node.AddComponent(type);
		}
		return node;
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Node(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>
	/// Names are numbered from 1: Nodes("HudStar", p, 3) gives HudStar1, HudStar2 and HudStar3.
	/// </summary>
	static GameObject[] Nodes(string name, GameObject parent, int count, params Type[] components)
	{
		return Enumerable.Range(1, count).Select(i => Node(name + i, parent, components)).ToArray();
	}

	/// <summary>
	/// A curve that repeats after its last key; LightCurve below gives 0.5 at both 0.25 and 1.25
	/// seconds.
	/// </summary>
	static AnimationCurve Loop(params Keyframe[] keys)
	{
		return new AnimationCurve(keys) { postWrapMode = WrapMode.Loop };
	}

	public static void Build()
	{
		// Clearing first lets Build run again on a fresh scene, with time reset.
		EngineHost.ClearScene();
		var root = new GameObject("Scene");
		root.SetActive(false);

		// LocalDataManager's Awake reaches DataManager through Instance, which finds it on this
		// object even before DataManager's own Awake has run.
		Node("Managers", root, typeof(DataManager), typeof(LocalDataManager), typeof(AnalyticsManager),
		     typeof(GlobalAdManager), typeof(GameController));

		var userInterface = Add<UserInterface>("UI", root);
		GameObject ui = userInterface.gameObject;
		var currency = Add<CurrencyPanel>("Currency", ui);
		currency.coinsLabel = Add<Text>("CoinsLabel", currency.gameObject);
		var title = Node("Titlescreen", ui);
		userInterface.levelSelect = Node("LevelSelect", title);
		Node("Credits", title, typeof(Credits), typeof(CreditsPanel));
		var hud = Add<GameHud>("Game", ui);
		// Ordered as ScreenName (Titlescreen, Garage, Game), since UserInterface indexes this
		// array by it.
		userInterface.screens = new[] { title, Node("Garage", ui), hud.gameObject };
		userInterface.storePanel = Node("Store", ui);

		hud.hudPanel = Node("HudPanel", hud.gameObject);
		hud.timeLabel = Add<Text>("TimeLabel", hud.hudPanel);
		hud.starsObjects = Nodes("HudStar", hud.hudPanel, 3);
		var fail = Add<FailPanel>("FailPanel", hud.gameObject);
		hud.failPanel = fail.gameObject;
		fail.timeTargetLabel = Add<Text>("FailTargetLabel", hud.failPanel);
		fail.titleLabel = Add<Text>("FailTitleLabel", hud.failPanel);
		fail.continueButton = Node("FailContinue", hud.failPanel);
		fail.continueButton2 = Node("FailContinue2", hud.failPanel);
		var complete = Add<CompletePanel>("CompletePanel", hud.gameObject);
		hud.completePanel = complete.gameObject;
		complete.levelLabel = Add<Text>("LevelLabel", hud.completePanel);
		complete.timeMissionLabel = Add<Text>("MissionTimeLabel", hud.completePanel);
		complete.timeTargetLabel = Add<Text>("TargetTimeLabel", hud.completePanel);
		complete.rewardReceived = Add<Text>("RewardLabel", hud.completePanel);
		complete.tweenStars = Nodes("CompleteStar", hud.completePanel, 3);
		complete.continueButton = Node("CompleteContinue", hud.completePanel);
		hud.tutorialPanel = Node("TutorialPanel", hud.gameObject);
		hud.hitContinuePanel = Node("HitContinuePanel", hud.tutorialPanel);

		// hud.gameContainer and container are the same node, which then holds the car, levels,
		// police and cameras.
		var container = hud.gameContainer = Node("GameContainer", root);
		// The car carries its physics, flight settings and engine sound on the one object with
		// PlayerCar.
		var car = Node("Car", container, typeof(PlayerCar), typeof(Rigidbody), typeof(AeroplaneController), typeof(AudioSource)).GetComponent<PlayerCar>();
		car.cars = Nodes("Skin", car.gameObject, 2, typeof(CarSkinElement)).Select(s => s.GetComponent<CarSkinElement>()).ToArray();
		car.FWheel = Node("FWheel", car.gameObject, typeof(Animation));
		car.BLWheel = Node("BLWheel", car.gameObject, typeof(Animation));
		car.BRWheel = Node("BRWheel", car.gameObject, typeof(Animation));
		car.engineParticles = Nodes("Engine", car.gameObject, 2, typeof(EllipsoidParticleEmitter));
		var siren = Node("Siren", car.gameObject, typeof(SirenAndLights), typeof(AudioSource), typeof(IsPressedButton)).GetComponent<SirenAndLights>();
		siren.sirenAudioSource = siren.GetComponent<AudioSource>();
		siren.sirenButton = siren.GetComponent<IsPressedButton>();
		var lights = Add<PoliceLights>("SirenLights", siren.gameObject);
		siren.SirenLights = lights.gameObject;
		// The lights rise from 0 to 1 by half a second and fall back by one second, then repeat.
		lights.LightCurve = Loop(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		lights.redFlare = Add<LensFlare>("RedFlare", lights.gameObject);
		lights.blueFlare = Add<LensFlare>("BlueFlare", lights.gameObject);

		var levels = Add<LevelContainer>("Levels", container);
		// One map per pack; each level below takes the map of its pack.
		GameObject[] maps = Nodes("Map", levels.gameObject, DataManager.globalMaxPacks);
		levels.levels = new LevelClass[DataManager.globablTotalLevels];
		for (int i = 0; i < levels.levels.Length; i++)
		{
			LevelClass level = levels.levels[i] = Add<LevelClass>("Level" + (i + 1), levels.gameObject);
			// Per LevelClass: 60 s for three stars, 90 s for two, and a 120 s limit.
			level.timeLevel = new float[] { 60, 90, 120 };
			// Integer division groups consecutive levels by pack, so level index levelsPerPack is
			// the first on Map2; globalMaxPacks packs must cover all levels, or this index runs
			// past maps.
			level.mapObject = maps[i / DataManager.levelsPerPack];
			level.spots = Nodes(level.name + "Spot", level.gameObject, 3).Select(s => s.transform).ToArray();
			for (int j = 0; j < level.spots.Length; j++)
			{
				// Spots lie 10 units up at z = 50, 100 and 150; with reachRadius 5, the car must
				// pass within 5 units of each, in order.
				level.spots[j].position = new Vector3(0, 10, 50 * (j + 1));
			}
		}

		var police = Node("Police", container, typeof(PoliceCarContainer));
		// Only the first police car gets a circle and a renderer; its circle curve climbs from 0
		// to 1 each second.
		Node("PoliceCar1", police, typeof(PoliceCar), typeof(PoliceCircle), typeof(Renderer)).GetComponent<PoliceCircle>().animCurve = Loop(new Keyframe(0, 0), new Keyframe(1, 1));
		Node("PoliceCar2", police, typeof(PoliceCar));
		Node("Traffic", police, typeof(TrafficCarCollider));
		hud.alertColiders = Node("AlertColliders", container);

		var cameras = Add<CameraManagerCustom>("Cameras", container);
		cameras.freeCamera = Node("FreeCamera", cameras.gameObject, typeof(Camera), typeof(TouchLookCam)).transform;
		cameras.freeCamera.position = new Vector3(0, 10, -20);
		cameras.touchLookCam = cameras.freeCamera.GetComponent<TouchLookCam>();
		cameras.lockCamera = Node("LockCamera", cameras.gameObject, typeof(Camera)).transform;
		cameras.lockCamera.position = new Vector3(10, 4, -10);
		// A yaw of -45 degrees turns forward to about (-0.71, 0, 0.71), so from (10, 4, -10) it
		// looks back toward the origin.
		cameras.lockCamera.rotation = Quaternion.Euler(0, -45, 0);
		cameras.animCamera = Node("AnimCamera", cameras.gameObject, typeof(Camera)).transform;
		cameras.autoCam = Add<AutoCam>("AircraftCamera", container);
		// The follow rig and the orbit camera both track the car.
		cameras.autoCam.target = car.transform;
		hud.AircraftCamera = cameras.autoCam.gameObject;
		var orbit = Add<OrbitCamera>("OrbitCamera", container);
		orbit.target = car.transform;
		orbit.transform.position = new Vector3(0, 5, -15);
		var pivot = Add<RotateCamera>("Pivot", container);
		pivot.cam = Node("PivotCamera", pivot.gameObject, typeof(Camera)).transform;
		pivot.cam.localPosition = new Vector3(0, 5, -10);
		pivot.camYLimit = new Vector2(1, 10);

		// These are looked up by name, so the names must stay unique; of the three screens, only
		// Titlescreen stays active.
		foreach (string hidden in new[] { "Garage", "Game", "Store", "GameContainer", "AlertColliders" })
		{
			EngineHost.objects.First(g => g.name == hidden).SetActive(false);
		}
		root.SetActive(true);
	}
}
