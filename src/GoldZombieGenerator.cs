/*
 * Creates a new gold zombie from the prefab and returns its transform.
 */
using UnityEngine;


public class GoldZombieGenerator : MonoBehaviour 
{
	public GameObject goldZombiePrefab;

	public Transform GenerateGoldZombie()
	{
		return Instantiate(goldZombiePrefab).transform;
	}
}
