/*
 * Keeps spare zombies as this object's children: GetZombie hands out the first child or a new
 * prefab copy, moved under the runway, and PushZombiePool moves one back.
 */
using UnityEngine;

public class BonusZombiePool : MonoBehaviour {

	#region fields  
	public GameObject zombiePrefab;
	#endregion

	#region func ZombiePool

	#region public BonusZombie GetZombie(Transform runway)
	public BonusZombie GetZombie(Transform runway)
	{
		if(transform.childCount > 0)
		{
			Transform zombie = transform.GetChild(0);

			// Reparenting removes it from this pool.
			zombie.parent = runway;

			return zombie.GetComponent<BonusZombie>();
		}
		else
		{
			GameObject zombie = Instantiate(zombiePrefab);

			zombie.transform.parent = runway;
			
			return zombie.GetComponent<BonusZombie>();
		}
	}
	#endregion

	#region PushZombiePool(Transform zombie)
	public void PushZombiePool(Transform zombie)
	{
		zombie.transform.parent = transform;
	}
	#endregion

	#endregion

}
