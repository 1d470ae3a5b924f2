using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tracks pooled zombies by Transform and by Zombie component and moves them into the stage lists
/// when spawned.
/// </summary>
public class ZombiePool : Singleton<ZombiePool> 
{
	public Transform		transformPool;								// 풀 
	
	public List<Transform>	ListPoolZombies;	// 씬에 있는 모든 좀비 Transform 모아두는 리스트

	public List<Zombie>		ListPoolZombieCompo ;		// 씬에 있는 모든 좀비 Zombie Component 모아두는 리스트
	
	void Awake()
	{
		ListPoolZombies		= new List<Transform>();	
		ListPoolZombieCompo = new List<Zombie>();		

	}
	
	
	
	public Transform GetPoolZombie(Dictionary<string, object> _zombieDict)
	{
		Transform zTrans = null;
		
		// zombieType is parsed from its string form; an unknown name throws.
		en_zombieType zombieType = (en_zombieType)System.Enum.Parse(typeof(en_zombieType), System.Convert.ToString(_zombieDict["zombieType"]));
		
		int zombieNumber = System.Convert.ToInt32(_zombieDict["zombieNumber"]);
		
		// 좀비 타입과 좀비넘버가 일치하고 Pool_Place로 있는 좀비 찾음
		Zombie zombieCompo = ListPoolZombieCompo.Find(z => z.zombieType == zombieType && z.zombieNumber == zombieNumber && z.zombiePlace == Zombie.en_palce.pool);
		
		// 찾은 좀비가 없다면 (수배가 안잡혀 있다면) 컨텐츠 로더에서 한마리 생성
		if(zombieCompo != null && System.Convert.ToBoolean(_zombieDict["isBoss"])==false)
		{
			zTrans = zombieCompo.transform;
		}
		else
		{
			// 씬에 만들어진 좀비의 Transform을 리턴
			zTrans = ContentLoader.GetInstance.CreateZombies(_zombieDict);
			zombieCompo = zTrans.GetComponent<Zombie>();
		}
		
		// 좀비 Active상태 Stage Zonmbie 리스트에 추가
		ZombieController.GetInstance.ListStageZombiesCompo.Add(zombieCompo);
		
		// Pool Zombie 리스트에서 제거
		ListPoolZombieCompo.Remove(zombieCompo);
		
		ZombieController.GetInstance.ListStageZombies.Add(zombieCompo.zombieTrans);
		ListPoolZombies.Remove(zombieCompo.zombieTrans);
		
		return zTrans;
	}
	public void ClearPool()
	{
		// Only grandchildren of transformPool are destroyed; the group objects themselves remain.
		ListPoolZombies.Clear();
		ListPoolZombieCompo.Clear();

		for (int i = 0; i < transformPool.childCount; i++) {
			for (int j = 0; j < transformPool.GetChild (i).childCount; j++) {
				Destroy (transformPool.GetChild (i).GetChild (j).gameObject);
			}
		}
	}

}
