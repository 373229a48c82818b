/*
 * Holds every level; currentLevel follows DataManager's level index, and the two setters show one
 * map or one level while hiding the other levels' maps or the other levels.
 */
using UnityEngine;

public class LevelContainer : CustomUnitySingleton<LevelContainer>
{
	public LevelClass[] levels;

	public LevelClass currentLevel
	{
		get
		{
			return levels[DataManager.Instance.currentLevelNormal];
		}
	}

	public void setActiveMap(GameObject map)
	{
		foreach (LevelClass level in levels)
		{
			if (level.mapObject != map)
			{
				level.mapObject.SetActive(false);
			}
		}
		map.SetActive(true);
	}

	public void setActiveLevel(int index)
	{
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].gameObject.SetActive(i == index);
		}
	}
}
