/*
 * Holds the stage enemies as parallel Transform and component lists, which Zombie.Death keeps in
 * step. It acts on all of them: clearing them, re-targeting through MoveZombie with the target
 * nulled so each picks the nearest gunner again, and making them immune.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieController : Singleton<ZombieController>  {
	public Transform stageZombieTrans;

	public List<Transform> ListStageZombies;
	public List<Zombie> ListStageZombiesCompo;


	public void ClearStageZombie () {
		ListStageZombiesCompo.Clear();
		ListStageZombies.Clear ();

		foreach (Transform zomb in stageZombieTrans) {
			Object.Destroy(zomb.gameObject);
		}
	}

	public void RefreshTarget () {
		for (int i = 0; i < ListStageZombiesCompo.Count; i++) {
			ListStageZombiesCompo[i].targetGunner = null;
			ListStageZombiesCompo[i].MoveZombie();
		}
	}

	public void SetZombieImmortal () {
		for (int i = 0; i < ListStageZombiesCompo.Count; i++) {
			ListStageZombiesCompo[i].isImmortal = true;
		}
	}
}
