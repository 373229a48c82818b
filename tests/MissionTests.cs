/*
 * Plays level missions through the HUD and checks the panels, labels, profile and plane that
 * result. Fly puts PlayerCar on a spot and runs 0.1 s of frames, while failures come from setting
 * levelTime near the limit or from calling onPlayerCollision directly. The hud and profile
 * shortcuts are properties read anew on each use, so they follow whatever instance is current
 * after each StartMission.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static TestScene;

public class MissionTests
{
	static GameHud hud { get { return GameHud.Instance; } }
	static PersistentObjectData profile { get { return DataManager.Instance.persistentObject; } }

	static bool[] Stars(string name)
	{
		return new[] { Shown(name + 1), Shown(name + 2), Shown(name + 3) };
	}

	[Fact]
	public void ShowingTheGameScreenOpensTheCurrentLevel()
	{
		Start();
		// Index 1 for the level and the car brings up Level2 and Skin2, so the object names count
		// from one.
		DataManager.Instance.currentLevel = 1;
		DataManager.Instance.currentCar = 1;
		Find("AircraftCamera").transform.position = new Vector3(9, 9, 9);
		UserInterface.Instance.changeScreen(ScreenName.Game, null, null);
		Frames(1 / 60f);

		Assert.True(Shown("Map1") && Shown("Level2") && Shown("Skin2") && Shown("HudPanel"));
		Assert.False(Shown("Map2") || Shown("Level1") || Shown("Skin1") || Shown("TutorialPanel"));
		Assert.True(UserInterface.Instance.isPanelActive(hud.hudPanel));
		// The label counts down from two minutes: 0 s elapsed reads 02:00, and 75 s reads 00:45.
		Assert.Equal("02:00", Label("TimeLabel"));
		Assert.Equal(new[] { true, true, true }, Stars("HudStar"));
		Assert.Equal(Vector3.zero, Find("AircraftCamera").transform.position);
	}

	[Fact]
	public void FlyingThroughTheSpotsWinsTheLevel()
	{
		StartMission();
		// Thirty seconds elapsed shows as mission time 00:30, inside the 01:00 target.
		Frames(30);
		Fly("Level1Spot1");
		Fly("Level1Spot2");
		Assert.True(Shown("HudPanel"));
		Fly("Level1Spot3");

		// Level 0 gets three stars, level 1 of pack 0 opens, and the diamonds go from 0 to 4000.
		Assert.Equal(3, profile.starsLevels[0]);
		Assert.True(DataManager.Instance.isLevelActive(0, 1));
		Assert.Equal(4000, profile.diamonds);
		Assert.Equal("Mission 1", Label("LevelLabel"));
		Assert.Equal("Target Time 01:00", Label("TargetTimeLabel"));
		Assert.Equal("Mission Time 00:30", Label("MissionTimeLabel"));
		Assert.Equal(new[] { true, true, true }, Stars("CompleteStar"));
		Assert.True(Shown("CompleteContinue"));
	}

	[Fact]
	public void CompletePanelHasNoContinueOnTheLastLevel()
	{
		Start();
		DataManager.Instance.currentPack = 2;
		// Pack 2, level 5 is the last level; with six levels in a pack, its spots are numbered 2 ×
		// 6 + 5 + 1 = 18.
		DataManager.Instance.currentLevel = 5;
		UserInterface.Instance.changeScreen(ScreenName.Game, null, null);
		hud.startGame();
		Fly("Level18Spot1");
		Fly("Level18Spot2");
		Fly("Level18Spot3");
		Assert.True(Shown("CompletePanel"));
		Assert.False(Shown("CompleteContinue"));
	}

	[Fact]
	public void TimeOutCrashAndAbandonFail()
	{
		StartMission();
		// 119.99 s plus 0.1 s of frames passes the two-minute limit.
		hud.levelTime = 119.99f;
		Frames(0.1f);
		Assert.True(Shown("FailPanel"));
		Assert.Equal("Time over!", Label("FailTitleLabel"));
		Assert.Equal("Target Time 01:00", Label("FailTargetLabel"));
		Assert.False(Shown("FailContinue") || Shown("FailContinue2"));

		StartMission();
		Fly("Level1Spot1");
		hud.onPlayerCollision();
		Frames(0.1f);
		Assert.Equal("You crashed!", Label("FailTitleLabel"));
		Assert.True(Shown("FailContinue"));
		Assert.False(Shown("FailContinue2"));

		StartMission();
		hud.clickAbandonLevel();
		Assert.True(Shown("FailPanel"));
		Assert.Equal(GameHud.ParkingState.End, hud.currentState);
	}

	[Fact]
	public void ContinueForDiamondsGoesBackToTheLastCheckpoint()
	{
		StartMission();
		profile.diamonds = 1500;
		Fly("Level1Spot1");
		Fly("Level1Spot2");
		hud.levelTime = 25;
		hud.onPlayerCollision();
		Frames(0.1f);
		// Continuing costs 1000 diamonds (1500 to 500), takes 10 s off the clock (25 to 15), and
		// sets the plane back on Level1Spot2, the last spot flown through.
		hud.clickContinueFor1();

		Assert.Equal(500, profile.diamonds);
		Assert.Equal(15, hud.levelTime);
		Assert.Equal(Find("Level1Spot2").transform.position, PlayerCar.Instance.transform.position);
		Assert.True(Shown("HudPanel"));
		Assert.False(Shown("FailPanel"));
		Frames(0.1f);
		Assert.Equal(2, LevelContainer.Instance.currentLevel.currentSpotIndex);
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);

		// Short of diamonds: the store, and nothing spent.
		hud.onPlayerCollision();
		Frames(0.1f);
		// The remaining 500 is short of the 1000 that a continue costs.
		hud.clickContinueFor1();
		Assert.Equal(500, profile.diamonds);
		Assert.True(UserInterface.Instance.isPanelActive(UserInterface.Instance.storePanel) && Shown("Store"));
		Assert.False(Shown("FailPanel"));
	}

	[Fact]
	public void ContinueForFreeAfterAVideoAndTheClockRules()
	{
		StartMission();
		Fly("Level1Spot1");
		hud.levelTime = 7;
		hud.onPlayerCollision();
		GlobalAdManager.Instance.videoWatched = false;
		hud.clickContinueForFree();
		// Without a watched video, the free continue does nothing: the clock stays at 7 and the
		// state at Crush.
		Assert.Equal((7f, GameHud.ParkingState.Crush), (hud.levelTime, hud.currentState));

		GlobalAdManager.Instance.videoWatched = true;
		hud.clickContinueForFree();
		Assert.Equal(0, hud.levelTime);
		Assert.True(UserInterface.Instance.isPanelActive(hud.hudPanel));
		// The clock is back at 0, which alone would give three stars, yet finalStars is 2.
		Assert.Equal(2, hud.finalStars);

		hud.levelTime = 119.99f;
		Frames(0.1f);
		// Timing out sets reason 1, and a free continue then sets the clock back to 0, even from
		// 100.
		Assert.Equal(1, hud.failReasonIndex);
		hud.levelTime = 100;
		hud.clickContinueForFree();
		Assert.Equal(0, hud.levelTime);
	}

	[Fact]
	public void StarsFollowTheTime()
	{
		StartMission();
		hud.levelTime = 59;
		// finalStars follows levelTime with no frame in between: 59 s gives 3 and 90 s gives 1.
		Assert.Equal(3, hud.finalStars);
		hud.levelTime = 75;
		Frames(1 / 60f);
		Assert.Equal(new[] { true, true, false }, Stars("HudStar"));
		Assert.Equal("00:45", Label("TimeLabel"));
		hud.levelTime = 90;
		Assert.Equal(1, hud.finalStars);
	}

	[Fact]
	public void PanelButtons()
	{
		StartMission();
		Assert.True(Shown("TutorialPanel"));
		hud.closeTutorial();
		Assert.False(Shown("TutorialPanel"));

		// Leaving the HUD pauses; coming back resumes.
		UserInterface.Instance.goToPanel(UserInterface.Instance.storePanel);
		// One frame lets the state turn to Pause; the second that follows leaves levelTime
		// unchanged.
		Frames(1 / 60f);
		float paused = hud.levelTime;
		Frames(1);
		Assert.Equal(GameHud.ParkingState.Pause, hud.currentState);
		Assert.Equal(paused, hud.levelTime);
		UserInterface.Instance.goToPanel(hud.hudPanel);
		Frames(1);
		Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
		Assert.True(hud.levelTime > paused + 0.9f);

		Fly("Level1Spot1");
		hud.restartClick();
		// Restart clears the clock, goes to Init, rewinds to spot 0 and does not show the tutorial
		// again; the clock runs again only after startGame.
		Assert.Equal((0f, GameHud.ParkingState.Init), (hud.levelTime, hud.currentState));
		Assert.Equal(0, LevelContainer.Instance.currentLevel.currentSpotIndex);
		Assert.False(Shown("TutorialPanel"));
		Frames(1);
		Assert.Equal(0, hud.levelTime);
		hud.startGame();
		Frames(1);
		Assert.True(hud.levelTime > 0.9f && Shown("AlertColliders"));

		hud.clickContinueFromWin();
		// Continuing from the win moves currentLevel from 0 to 1 and goes to the Garage.
		Assert.Equal(1, DataManager.Instance.currentLevel);
		Assert.True(Shown("Garage") && !Shown("Game") && !Shown("GameContainer"));
		hud.levelClick();
		Assert.True(Shown("Titlescreen") && UserInterface.Instance.isPanelActive(Find("LevelSelect")));
		hud.garageClick();
		Assert.True(Shown("Garage") && !Shown("Titlescreen"));
		hud.menuClick();
		Assert.True(Shown("Titlescreen") && !Shown("Garage"));
	}

	[Fact]
	public void EngineWheelsAndConstraints()
	{
		StartMission();
		var plane = PlayerCar.Instance;
		var emitter = Find("Engine1").GetComponent<EllipsoidParticleEmitter>();
		// The engineClick in StartMission has turned the engine on: full vertical input, emitter
		// size 1, aerodynamic effect 0.02 and no constraints.
		Assert.True(plane.isEngineOn);
		Assert.Equal(1, CrossPlatformInputManager.GetAxis("Vertical"));
		Assert.Equal(1, emitter.maxSize);
		Assert.Equal(0.02f, plane.GetComponent<AeroplaneController>().m_AerodynamicEffect);
		Assert.Equal(RigidbodyConstraints.None, plane.GetComponent<Rigidbody>().constraints);

		GameController.Instance.engineClick();
		Frames(1 / 60f);
		Assert.False(plane.isEngineOn);
		Assert.Equal(-1, CrossPlatformInputManager.GetAxis("Vertical"));
		Assert.Equal(0, emitter.maxSize);

		plane.GetComponent<Rigidbody>().drag = 0.2f;
		Frames(1 / 60f);
		// With drag 0.2 and one frame, the front wheel animation plays; restart stops it.
		Assert.True(Find("FWheel").GetComponent<Animation>().IsPlaying("FAnim"));
		hud.restartClick();
		Assert.False(Find("FWheel").GetComponent<Animation>().IsPlaying("FAnim"));

		hud.menuClick();
		Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, plane.GetComponent<Rigidbody>().constraints);
	}
}
