/*
 * Keeps a list of inactive zombie objects parented under this transform. Start pre-creates 20 of
 * them. PopObject hands out the front entry, or a fresh instance when the list is empty.
 * PushObject returns an object to the list, resetting its local position and deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetZombiePool : Singleton<TargetZombiePool> {
	private List<GameObject> listObj;
	public Transform pool;
	public GameObject zombiePrefab;

	private readonly int poolSize = 20;

	void Start()
	{
		InitPool (zombiePrefab, poolSize);
	}

	public void InitPool(GameObject obj, int poolSize){
		listObj = new List<GameObject>();
		pool = this.transform;
		this.zombiePrefab = obj;
		for(int i = 0; i < poolSize; i++){
			GameObject objZombie = Instantiate (obj);
			PushObject (objZombie);
		}
	}

	public GameObject PopObject(){
		// A popped object comes back still inactive.
		if (listObj.Count > 0) {
			GameObject popObj = listObj [0];
			listObj.RemoveAt (0);
			return popObj;
		}
		return Instantiate (this.zombiePrefab);
	}

	public void PushObject(GameObject obj){
		this.listObj.Add (obj);
		obj.transform.parent = pool;
		obj.transform.localPosition = Vector3.zero;
		obj.SetActive (false);
	}

	public void ClearPool() {
		this.listObj = null;
		foreach (Transform child in pool) {
			Destroy (child.gameObject);
		}
	}
}
