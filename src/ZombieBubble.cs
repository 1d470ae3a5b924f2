/*
 * In Normal mode, every 2 to 6 whole seconds it picks one random stage enemy whose local z is
 * below -4 and shows that type's speech bubble. It reads ZombieController's live list, so spawns
 * and deaths show up on the next pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombieBubble : MonoBehaviour {
	void Start () {
		if (Singleton<StageController>.GetInstance.gameMode == en_mode.Normal) {
			StartCoroutine(ShowZombieBubble());
		}
	}
	
	IEnumerator ShowZombieBubble () {
		List<Zombie> zombies = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo;
		List<Zombie> candidates = new List<Zombie>();

		while (true) {
			candidates.Clear();
			for (int i = 0; i < zombies.Count; i++) {
				if (zombies[i].zombieTrans.localPosition.z < -4) {
					candidates.Add(zombies[i]);
				}
			}

			if (candidates.Count >= 1) {
				Zombie zombie = candidates[UnityEngine.Random.Range(0, candidates.Count)];
				StartCoroutine(zombie.zombieUICompo.ShowBubble(BubbleKey.GetZombieBubbleKey(zombie.zombieType)));
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(2, 7));
		}
	}
}
