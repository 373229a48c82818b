/*
 * Checks what DataManager keeps in the player's profile: saving and reloading, level stars and
 * unlocks, rewards and reset, purchase analytics, and the text helpers. Start() with no folder
 * gives a new, empty profile folder, while Start(folder) builds a new scene over an earlier
 * folder. A value set before that reload survives only if something saved it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static TestScene;

public class ProfileTests
{
	static DataManager data { get { return DataManager.Instance; } }
	static PersistentObjectData profile { get { return DataManager.Instance.persistentObject; } }

	[Fact]
	public void ProfileIsSavedOnPauseAndQuitAndLoadedAtStart()
	{
		Start();
		// Kept so that later scenes load the profile this one saves.
		string folder = Application.persistentDataPath;
		Assert.Equal(0, profile.diamonds);
		Assert.True(data.isLevelActive(0, 0));
		Assert.False(data.isLevelActive(0, 1));

		profile.diamonds = 2500;
		// Two stars for level 0, which also opens level 1.
		data.levelComplete(2);
		Find("Managers").SendMessage("OnApplicationPause", true);
		Start(folder);
		Assert.Equal(2500, profile.diamonds);
		Assert.Equal(2, profile.starsLevels[0]);
		Assert.True(data.isLevelActive(0, 1));

		profile.diamonds = 100;
		Application.Quit();
		Start(folder);
		Assert.Equal(100, profile.diamonds);
	}

	[Fact]
	public void LevelProgressRules()
	{
		Start();
		data.levelComplete(3);
		data.levelComplete(1);
		Assert.Equal(3, profile.starsLevels[0]);
		Assert.True(profile.unlockLevels[1]);

		data.currentLevel = 5;
		data.setNextLevel();
		// After level 5 of pack 0 comes level 0 of pack 1, so a pack holds six levels.
		Assert.Equal((1, 0), (data.currentPack, data.currentLevel));
		data.currentPack = 2;
		data.currentLevel = 5;
		data.setNextLevel();
		Assert.Equal((2, 5), (data.currentPack, data.currentLevel));
		Assert.True(data.isLastLevel);
		data.levelComplete(1);
		Assert.True(profile.unlockLevels[DataManager.globablTotalLevels]);

		// Only levels 0 and 1 of pack 0 are open: the last level is found below the empty packs.
		data.setLastLevel();
		Assert.Equal((0, 1), (data.currentPack, data.currentLevel));
		data.unlockLevel(1, 2);
		data.setLastLevel();
		Assert.Equal((1, 2), (data.currentPack, data.currentLevel));
	}

	[Fact]
	public void RewardUnlockAndResetRules()
	{
		Start();
		data.currentPack = 1;
		data.levelRewarded();
		data.levelRewarded();
		Assert.Equal(6000, profile.diamonds);

		profile.starsLevels[0] = 3;
		profile.starsLevels[8] = 2;
		profile.starsLevels[9] = 1;
		data.unlockLevel(0, 0);
		data.unlockLevel(1, 3);
		Assert.Equal(0, profile.starsLevels[0]);
		// Unlocking clears a level's stars; pack 1, level 3 is index 1 × 6 + 3 = 9.
		Assert.True(profile.unlockLevels[9]);
		// Stars of locked levels don't count: index 8 still holds 2, yet the total is 0, and 1
		// star at the open index 9 makes a total of 1.
		Assert.Equal(0m, data.totalStars);
		profile.starsLevels[9] = 1;
		Assert.Equal(1m, data.totalStars);

		data.unlockAllLevels();
		// With every level open, the 2 at index 8 counts too: 2 + 1 = 3.
		Assert.Equal(3m, data.totalStars);
		data.resetProgress();
		Assert.False(data.isLevelActive(0, 1));
		Assert.Equal(0m, data.totalStars);
		Assert.True(profile.isRewardChecked[6]);
	}

	[Fact]
	public void PurchaseSendsSpenderOnce()
	{
		Start();
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		data.onPurchase();
		data.onPurchase();
		Console.SetOut(console);
		Assert.Single(log.ToString().Split('\n'), l => l.StartsWith("Event: Spender"));
		Assert.True(profile.analyticsUserType);
	}

	[Fact]
	public void CurrencyLabelShowsDiamondsOnceLoaded()
	{
		Start();
		LocalDataManager.Instance.isDataLoaded = false;
		profile.diamonds = 700;
		Frames(1 / 60f);
		// Until the data is loaded, the label stays at 0 whatever the diamonds.
		Assert.Equal("0", Label("CoinsLabel"));
		LocalDataManager.Instance.isDataLoaded = true;
		Frames(1 / 60f);
		Assert.Equal("700", Label("CoinsLabel"));
	}

	[Fact]
	public void LocalizedText()
	{
		Start();
		Assert.Equal("Target Time", LocalDataManager.Instance.localizedText("TargetTime", false));
		Assert.Equal("TARGET TIME", LocalDataManager.Instance.localizedText("TargetTime", true));
		// An unknown key comes back as given, not upper-cased.
		Assert.Equal("NoSuchKey", LocalDataManager.Instance.localizedText("NoSuchKey", true));
	}
}
