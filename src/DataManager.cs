/*
 * Holds session state and level progression on top of a base data manager, and exposes the saved
 * per-user record as PersistentObjectData. A level is addressed by a pack and a level within it,
 * and these are flattened to the index pack*6 + level in the saved unlock, star and reward arrays.
 * Completing a level keeps the best star count and unlocks the next index. setNextLevel and
 * setLastLevel move the current pack and level, and levelRewarded pays diamonds once per level.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataManager : BaseDataManager
{
	public const int globalMaxPacks = 3;
	public const int levelsPerPack = 6;
	public const int globablTotalLevels = 18;

	internal int defaultScreen = -1;
	internal int crosspromotionGameIndex;

	internal bool isMenuActive;
	internal bool isMoreGamesActive;

	internal List<object> sceneParams = new List<object>();

	internal int currentPack;
	internal int currentLevel;

	internal int currentCar;

	public readonly int [] rewardValues = {4000, 6000, 7500};

	public static DataManager Instance
	{
		get
		{
			return (DataManager)_instance;
		}
	}

	public int maxPacks
	{
		get
		{
			return globalMaxPacks;
		}
	}

	public int totalLevels
	{
		get
		{
			return maxPacks*levelsPerPack;
		}
	}

	public new PersistentObjectData persistentObject
	{
		get
		{
			return base.persistentObject as PersistentObjectData;
		}
	}

	public int maxHealth
	{
		get
		{
			return 3;
		}
	}

	public int currentLevelNormal
	{
		get
		{
			// Flattened index of the current level, for example pack 1, level 2 gives 2 + 6*1 = 8.
			return currentLevel + levelsPerPack*currentPack;
		}
	}

	public decimal totalStars
	{
		get
		{
			int ret = 0;
			// Stars are summed only over unlocked levels, across all 18 indices.
			for(int i = 0; i<totalLevels; ++i)
			{
				if(persistentObject.unlockLevels[i])
				{
					ret += persistentObject.starsLevels[i];
				}
			}
			return ret;
		}
	}

	public void resetProgress()
	{
		persistentObject.resetProgress();
	}

	public void levelComplete(int place)
	{
		persistentObject.starsLevels[currentLevelNormal] = Mathf.Max(place, persistentObject.starsLevels[currentLevelNormal]);
		// Finishing the final level (index 17) sets slot 18, the spare slot past the playable
		// range.
		persistentObject.unlockLevels[currentLevelNormal + 1] = true;
	}

	public void setNextLevel()
	{
		// At level 5 of the last pack neither branch applies, so the position stays unchanged.
		if(currentPack < maxPacks - 1 && currentLevel == 5)
		{
			++currentPack;
			currentLevel = 0;
		}
		else if(currentLevel < 5)
		{
			++currentLevel;
		}
	}

	public bool isPackActive(int pack)
	{
		return pack<maxPacks;
	}

	public bool isLevelActive(int pack, int level)
	{
		// Pack 0, level 0 counts as open even when its unlock flag is false.
		return (pack == 0 && level == 0) || persistentObject.unlockLevels[pack*levelsPerPack + level];
	}

	public void setLastLevel()
	{
		// The search stops at the highest unlocked level of the highest pack that has one.
		for (int i = maxPacks - 1; i >= 0; --i)
		{
			if(isPackActive(i))
			{
				for (int j = levelsPerPack - 1; j >= 0; --j)
				{
					if (isLevelActive(i, j))
					{
						currentPack = i;
						currentLevel = j;
						return;
					}
				}
			}
		}
	}

	public void onPurchase()
	{
		if(!persistentObject.analyticsUserType)
		{
			persistentObject.analyticsUserType = true;
			CustomUnitySingletonPersistent <AnalyticsManager>.Instance.SendEventHit(
				"Spender",
				new Dictionary<string, object> { { "Spender", 1 } }
			);
		}
	}

	public int getLevelNormal(int i)
	{
		return currentPack*levelsPerPack + i;
	}

	public bool isLastLevel
	{
		get
		{
			return currentLevel == 5 && currentPack == maxPacks - 1;
		}
	}

	public void levelRewarded()
	{
		if(!persistentObject.isRewardChecked[currentLevelNormal])
		{
			persistentObject.isRewardChecked[currentLevelNormal] = true;
			// The payout depends on the pack: pack 0 pays 4000 and pack 2 pays 7500. The flag set
			// above stops a second payout for the same level.
			persistentObject.diamonds += rewardValues[currentPack];
		}
	}

	public void unlockLevel(int pack, int level)
	{
		// Unlocking also resets that level's stars to 0.
		persistentObject.starsLevels[pack*levelsPerPack + level] = 0;
		persistentObject.unlockLevels[pack*levelsPerPack + level] = true;
	}

	public void unlockAllLevels()
	{
		for(int i = 0; i<totalLevels; ++i)
		{
			persistentObject.unlockLevels[i] = true;
		}
	}
}

[System.Serializable]
public class PersistentObjectData : PersistentObjectBaseData
{
	/*
	* Variables to save per user
	*/

	//Settings
	public int steerType;
	public bool cameraType;

	public int steerPosition = 1;
	public float steerSensitivity = 0.5f;

	public bool showCompleteTutorial = true;

	public bool[] boughtCars = new bool[30];
	/// <summary>
	/// These arrays are sized one past the 18 levels, so index currentLevelNormal + 1 stays in
	/// range.
	/// </summary>
	public bool[] unlockLevels = new bool[DataManager.globablTotalLevels + 1];
	public int[] starsLevels = new int[DataManager.globablTotalLevels + 1];
	public bool[] isRewardChecked = new bool[DataManager.globablTotalLevels + 1];

	public PersistentObjectData()
	{
	}

	public void resetProgress()
	{
		// isRewardChecked is left as it is, so rewards already claimed stay claimed after a reset.
		unlockLevels = new bool[DataManager.globablTotalLevels + 1];
		starsLevels = new int[DataManager.globablTotalLevels + 1];
		boughtCars = new bool[30];
	}
}
