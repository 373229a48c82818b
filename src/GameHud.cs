/*
 * Runs one play session of a level. OnEnable resets the car, UI and timer and loads the level from
 * LevelContainer. Update then drives the ParkingState machine and, each frame, copies
 * slowMotionSpeed into Unity's time scale. Fail, win, continue and navigation handlers change
 * currentState, levelTime and slowMotionSpeed, then swap panels through UserInterface.
 * CompletePanel and FailPanel read finalStars, levelTime, failReasonIndex and currentLevel from
 * here, so those values must be set before those panels are enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class GameHud : CustomUnitySingleton<GameHud>
{
    public GameObject hudPanel;
    public GameObject gameContainer;
    public GameObject hitContinuePanel;
    public GameObject tutorialPanel;
    public GameObject failPanel;
    public GameObject completePanel;
    public GameObject[] starsObjects;
    public Text timeLabel;
   
    /// <summary>
    /// Copied every frame into Time.timeScale: 1 is normal play, 0.2 is the end slow motion, 0.02
    /// is the crash slow motion and 0 is paused.
    /// </summary>
    public float slowMotionSpeed = 1f;
    internal int failReasonIndex;

    /// <summary>
    /// Seconds removed from levelTime when the player continues after a crash (any reason other
    /// than 1).
    /// </summary>
    private const int BONUS_TIME = 10;
    internal LevelClass currentLevel;
    internal float levelTime;
    private bool tutorialone;

    internal GameHud.ParkingState currentState;
    public GameObject alertColiders;
    internal int health;
    private int lastCurrentSpot;
    public GameObject AircraftCamera;
    public GameObject explosion;
    /// <summary>
    /// Set once the player continues after failing; it rules out three stars for the rest of the
    /// attempt.
    /// </summary>
    private bool hasGameContinued;
    private Transform playercar;

    /// <summary>
    /// Uses currentLevel.timeLevel as ascending thresholds. For example, with {30, 45, 60} and
    /// levelTime 40, the result is 2 stars. With levelTime 20, the result is 3 stars, or 2 if the
    /// game was continued. At 50 seconds or more, the result is 1 star.
    /// </summary>
    public int finalStars
    {
        get
        {
            if (levelTime < currentLevel.timeLevel[0] && !hasGameContinued)
            {
                return 3;
            }
            return levelTime < currentLevel.timeLevel[1] ? 2 : 1;
        }
    }

    private void OnEnable()
    {
        // Children are disabled first, so only the panels chosen below become visible.
        CustomUnitySingleton<PlayerCar>.Instance.resetPosRot();
        slowMotionSpeed = 1;
        for (int i = 0; i < base.transform.childCount; i++)
        {
            base.transform.GetChild(i).gameObject.SetActive(false);
        }
        CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
        CustomUnitySingleton<UserInterface>.Instance.setBasePanel(hudPanel);
        gameContainer.SetActive(true);
        CustomUnitySingleton<GameController>.Instance.initialize();
        hasGameContinued = false;
        health = DataManager.Instance.maxHealth;
        levelTime = 0f;
        currentState = GameHud.ParkingState.Init;
        // The level has to be read before setActiveMap, because its mapObject picks the map.
        currentLevel = CustomUnitySingleton<LevelContainer>.Instance.currentLevel;
        print(currentLevel);
        print(DataManager.Instance.currentLevelNormal);

        CustomUnitySingleton<LevelContainer>.Instance.setActiveMap(currentLevel.mapObject);
        CustomUnitySingleton<LevelContainer>.Instance.setActiveLevel(DataManager.Instance.currentLevelNormal);
        currentLevel.initialize();

        foreach(GameObject g in starsObjects)
        g.SetActive(false);
        // tutorialone is never reset here, so the tutorial shows at most once per lifetime of this
        // component, and only on the first normal level.
        if (!tutorialone && DataManager.Instance.currentLevelNormal < 1)
        {
            tutorialPanel.SetActive(true);
            tutorialone = true;
        }

        if (PersistentLocalSingleton<GlobalAdManager>.Instance.hasInterstitial())
        {
            PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial(0, "game_start");
        }
        CustomUnitySingleton<GameHud>.Instance.ResetCamera();
    }

    private void OnDisable()
    {
        if (gameContainer != null)
        {
            gameContainer.SetActive(false);
        }
        // Cancels a pending lookAtCheckpoint, so it cannot move the car after the session has
        // closed.
        StopAllCoroutines();
    }

    public void startGame()
    {
        // Leaving Init is what starts the timer and the per-frame level update in Update.
        currentState = GameHud.ParkingState.Game;
        alertColiders.SetActive(true);

    }

    private void Update()
    {
        Time.timeScale = slowMotionSpeed;
        // fixedDeltaTime is scaled with the time scale, so physics still runs about one step per
        // 0.02 s of real time during slow motion.
        Time.fixedDeltaTime = 0.02f * slowMotionSpeed;

        if (PlayerCar.Instance.GetComponent<Rigidbody>().drag > 0.1f)
        {

            PlayerCar.Instance.StartTrainAnim();
        }

        // Shows the time left before the hard limit, timeLevel[2].
        timeLabel.text = Utils.FormatSeconds(currentLevel.timeLevel[2] - levelTime);

        for (int i = 0; i < starsObjects.Length; i++)
        {
            Utils.setVisibleTween(starsObjects[i], i < finalStars);
        }

        // Pausing and resuming are tied to whether the HUD is the active panel. The two checks
        // exclude each other within a frame, because the resume check needs the panel to be
        // active.
        if (currentState == GameHud.ParkingState.Game && !CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
        {
            slowMotionSpeed = 0f;
            currentState = GameHud.ParkingState.Pause;
        }

        if (currentState == GameHud.ParkingState.Pause && CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
        {
            slowMotionSpeed = 1f;
            currentState = GameHud.ParkingState.Game;
        }

        if (currentState == GameHud.ParkingState.Crush)
        {
            slowMotionSpeed = 0.02f;
        }

        // The timer stops while the level reports isParking. Once levelTime reaches the limit,
        // fail reason 1 is raised, and the state changes to Crush, so the Game block below is
        // skipped this frame.
        if (currentState == GameHud.ParkingState.Game && !currentLevel.isParking)
        {
            levelTime += Time.deltaTime;
            if (levelTime >= currentLevel.timeLevel[2])
            {
                setContinueFailPanel(1);
            }
        }

        if (currentState == GameHud.ParkingState.End)
        {
            this.slowMotionSpeed = 0.2f;
        }


        // This block runs last, so in Game state it overrides any speed set above and forces
        // normal speed.
        if (currentState == GameHud.ParkingState.Game)
        {
            currentLevel.mUpdate();
            slowMotionSpeed = 1f;
        }
    }


    public void setContinueFailPanel(int reason)
    {
        // The Crush state makes Update hold the game at 0.02 speed while the base panel is
        // cleared. The callback then shows an interstitial ad and sets the fail panel as the new
        // base.
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelFail", -1);
        failReasonIndex = reason;

        currentState = GameHud.ParkingState.Crush;


        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, delegate
        {
            PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial("loose");
            CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(failPanel, null);
        });


    }

    public void clickAbandonLevel()
    {
        // The time scale is reset here directly, but the End state makes Update set
        // slowMotionSpeed to 0.2 again on the next frame.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        this.currentState = GameHud.ParkingState.End;
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelAbandon", -1);
        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, delegate
        {
            PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial("loose");
            Utils.playTween(this.failPanel, true, null, true);
        });
    }

    public void clickContinueFor1()
    {
        // Costs 1000 diamonds. With too few, the player is sent to the store instead. In both
        // branches the fail panel is closed.
        if (DataManager.Instance.persistentObject.diamonds >= 1000)
        {
            DataManager.Instance.persistentObject.diamonds -= 1000;
            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelContinueWithCurrency", -1);
            continueLevelFromFail();
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hudPanel, null);
        }
        else
        {
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelContinueWithCurrency_NoFunds", -1);
        }
        failPanel.SetActive(false);
    }

    public void clickContinueForFree()
    {
        // Only the completion callback of the rewarded video resumes the game, so nothing happens
        // if no ad finishes.
        PersistentLocalSingleton<GlobalAdManager>.Instance.showVideoAds(delegate
        {
            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelContinueFromLose", finalStars);
            slowMotionSpeed = 1f;
            CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hudPanel,null);
            continueLevelFromFail();
        }, "rewardedVideo");
    }

    System.Collections.IEnumerator lookAtCheckpoint()
    {
        // Waits 0.1 s while the car stays kinematic at the checkpoint, then turns it toward the
        // spot and gives physics back.
        yield return new WaitForSeconds(0.1f);
        PlayerCar.Instance.transform.LookAt(CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position);
        PlayerCar.Instance.GetComponent<Rigidbody>().isKinematic = false;
    }

    public void continueLevelFromFail()
    {
        // A timeout restarts the clock at zero. Other reasons take off BONUS_TIME, never going
        // below zero: 25 becomes 15, and 7 becomes 0.
        if (failReasonIndex == 1)
        {
            levelTime = 0f;
        }
        else
        {
            levelTime = ((levelTime >= BONUS_TIME) ? (levelTime - BONUS_TIME) : 0f);
        }
        if (failReasonIndex == 0)
        {
            PlayerCar.Instance.GetComponent<AudioSource>().Play();
            // After a crash the spot index is moved back by one, and the car is placed on that
            // earlier spot. FailPanel hides continue at index 0, which keeps this at zero or
            // above.
            CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpotIndex--;
            PlayerCar.Instance.transform.position = CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position;
            PlayerCar.Instance.GetComponent<Rigidbody>().isKinematic = true;
            StartCoroutine(lookAtCheckpoint());
        }
        health = DataManager.Instance.maxHealth;
        hasGameContinued = true;
        currentState = ParkingState.Game;
        Utils.playTween(failPanel, false, null, true, -1f);
        failPanel.SetActive(false);
        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hudPanel, null);
    }

    public void winGame()
    {
        // finalStars is read before anything else changes. In End state levelTime no longer
        // advances, so the star count stays the same for the analytics, the save and the complete
        // panel.
        slowMotionSpeed = 0.2f;
        PlayerCar.Instance.animRewind();
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelWin", finalStars);
        currentState = GameHud.ParkingState.End;
        DataManager.Instance.levelComplete(finalStars);

        SetReward();
        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, delegate
        {
            PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial("win");
            Utils.playTween(completePanel, true, null, true);
        });
    }

    public void SetReward()
    {
        // Adds 4000 diamonds to the persistent save object.
        DataManager.Instance.persistentObject.diamonds += 4000;
    }

    public void turnOffEngine()
    {
        
        // Pushes the virtual vertical axis fully negative.
        CrossPlatformInputManager.SetAxis("Vertical", -1f);
    }

    public void restartClick()
    {
        PlayerCar.Instance.engineParticlesOff();
        slowMotionSpeed = 1f;
        // Setting the state back to Init stops the timer and the level update before the screen is
        // reloaded. The navigation handlers below do the same.
        currentState = GameHud.ParkingState.Init;
        turnOffEngine();
        PlayerCar.Instance.animRewind();
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Game, null, delegate
        {
        });
    }

    public void clickContinueFromWin()
    {
        slowMotionSpeed = 1f;
        // The next level is chosen before returning to the garage.
        DataManager.Instance.setNextLevel();
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage, null, delegate
        {
        });
    }

    public void levelClick()
    {
        currentState = GameHud.ParkingState.Init;
        slowMotionSpeed = 1f;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, CustomUnitySingleton<UserInterface>.Instance.levelSelect, delegate
        {
        });
    }

    public void menuClick()
    {
        currentState = GameHud.ParkingState.Init;
        slowMotionSpeed = 1f;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, null, delegate
        {
        });
    }

    public void garageClick()
    {
        currentState = GameHud.ParkingState.Init;
        slowMotionSpeed = 1f;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage, null, delegate
        {
        });
    }

    public void closeTutorial()
    {
        // The panel is deactivated only after its hide tween ends.
        Utils.playTween(tutorialPanel, false, delegate (GameObject a)
        {
            tutorialPanel.SetActive(false);
        }, true, -1f);
    }

    public void hitCheckPoint()
    {
    }

    private void instantiateExplosion()
    {
        // The explosion is parented to the car, so it follows the car as it moves.
        playercar = CustomUnitySingleton<PlayerCar>.Instance.gameObject.transform;
        GameObject go = (GameObject)Instantiate(explosion, playercar.transform.position, playercar.transform.rotation);
        go.transform.parent = playercar.transform;
    }

    public void onPlayerCollision()
    {

        // Crash slow motion is set here at once. Calling setContinueFailPanel(0) also sets the
        // Crush state, which keeps the 0.02 speed in Update. A second base-panel change is then
        // requested, and its callback tweens the fail panel in.
        slowMotionSpeed = 0.02f;
        CustomUnitySingleton<PlayerCar>.Instance.isEngineOn = false;

        setContinueFailPanel(0);

        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, delegate ()
        {
            Utils.playTween(failPanel, true, delegate (GameObject a)
            {

            }, true);
        });
    }

    public void ResetCamera()
    {
        // The camera is reset and then moved at once, so a new session does not start with the
        // camera gliding in from its last position.
        AircraftCamera.GetComponent<AutoCam>().resetCamera();
        AircraftCamera.GetComponent<AutoCam>().moveInstantCamera();
    }



    /// <summary>
    /// Pause has the value 0, so currentState is Pause until OnEnable sets Init.
    /// </summary>
    public enum ParkingState
    {
        Pause = 0,
        Init,
        Game,
        End,
        Crush

    }
}
