/*
 * Keeps gold zombies in two lists and moves them between a pool parent and a stage parent. When
 * the pool runs dry it grows the pool from the prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldZombieListManager : MonoBehaviour 
{
	public Transform poolObject;
	public Transform stageObject;
	public List<BonusGoldZombie> poolZombieList;
	public List<BonusGoldZombie> stageZombieList;
	public GameObject goldZombiePrefab;

	void Awake()
	{
		InitPoolList();
	}

	void InitPoolList()
	{
		// Existing children of the pool object are added to whatever the list already holds.
		for(int i = 0; i < poolObject.childCount; ++i) {
			poolZombieList.Add(poolObject.GetChild(i).GetComponent<BonusGoldZombie>());
		}
	}

	public BonusGoldZombie MoveZombieToStage()
	{
		BonusGoldZombie goldZombieTemp = null;
		if(poolZombieList.Count > 0)
		{			
			goldZombieTemp = poolZombieList[0];
			stageZombieList.Add(goldZombieTemp);
			poolZombieList.Remove(goldZombieTemp);
			goldZombieTemp.zombieTrans.parent = stageObject;
		}
		else
		{
			GameObject newGoldZombie = Instantiate(goldZombiePrefab);
			newGoldZombie.transform.parent = poolObject;
			poolZombieList.Add(newGoldZombie.GetComponent<BonusGoldZombie>());
			// The pool now has one entry, so the recursive call takes the first branch and returns
			// that zombie.
			return MoveZombieToStage();
		}

		return goldZombieTemp;
	}

	public void MoveZombieToPool(BonusGoldZombie zombie)
	{
		zombie.zombieTrans.parent = poolObject;
		poolZombieList.Add(zombie);
		stageZombieList.Remove(zombie);
	}

}
