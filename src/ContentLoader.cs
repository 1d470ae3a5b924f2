using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes zombies from their prefabs ("3DModelPrefab/Zombies/&lt;type&gt;/&lt;type&gt;&lt;number&gt;") and
/// fills the zombie pool for the day.
/// </summary>
public class ContentLoader : Singleton<ContentLoader>
{
	/// <summary>
	/// A zombie for the stage, set up from a spawn entry of StageInfo (or a saved one).
	/// </summary>
	public Transform CreateZombies(Dictionary<string, object> zombieDict)
	{
		en_zombieType zombieType = (en_zombieType)Enum.Parse(typeof(en_zombieType), Convert.ToString(zombieDict["zombieType"]));
		GameObject zombie = CreateZombies(zombieType, Convert.ToInt32(zombieDict["zombieNumber"]));
		zombie.GetComponent<Zombie>().InitZombie(zombieDict);
		return zombie.transform;
	}

	/// <summary>
	/// A bare copy of the prefab (library and reset popups show it).
	/// </summary>
	public GameObject CreateZombies(en_zombieType zombieType, int zombieNumber)
	{
		return UnityEngine.Object.Instantiate(Resources.Load("3DModelPrefab/Zombies/" + zombieType + "/" + zombieType + zombieNumber) as GameObject);
	}

	/// <summary>
	/// Empties the pool and makes one pooled zombie for every non-boss entry of the day's spawn
	/// list (StageController.listSpawnSeq); bosses are made when they spawn.
	/// </summary>
	public IEnumerator LoadZombieObj()
	{
		ZombiePool pool = Singleton<ZombiePool>.GetInstance;
		pool.ClearPool();

		List<Dictionary<string, object>> spawnList = Singleton<StageController>.GetInstance.listSpawnSeq;
		for (int i = 0; i < spawnList.Count; i++)
		{
			if (Convert.ToBoolean(spawnList[i]["isBoss"]))
			{
				continue;
			}
			Transform zTrans = CreateZombies(spawnList[i]);
			Zombie zombie = zTrans.GetComponent<Zombie>();
			zTrans.parent = pool.transformPool.GetChild((int)zombie.zombieType);
			zombie.zombiePlace = Zombie.en_palce.pool;
			zTrans.gameObject.SetActive(false);
			pool.ListPoolZombies.Add(zTrans);
			pool.ListPoolZombieCompo.Add(zombie);
		}
		yield return null;
	}
}
