using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for tappable scenery; subclasses index objList and effList by position, so the inspector
/// order of both lists must match what each subclass expects.
/// </summary>
public abstract class BackGround : MonoBehaviour {

	[SerializeField]
	List<GameObject> objList;	//오브젝트 리스트
	[SerializeField]
	List<GameObject> effList;	//이펙트 리스트

	public Dictionary<GameObject, int> objClickCount;	//오브젝트에 대한 클릭 횟수 딕셔너리

	void Start() {
		// Every listed object starts at zero clicks; a subclass that increments a key not in
		// objList throws.
		objClickCount = new Dictionary<GameObject, int>();

		for (int n = 0; n < objList.Count; n++) {
			objClickCount.Add(objList[n], 0);
		}
	}

	//인자로 받은 GameObject가 리스트에 들어있는지 확인
	public bool IsExists(GameObject gameObj) {
		return objList.Contains(gameObj);
	}

	public List<GameObject> GetObjectList() {
		return objList;
	}

	public List<GameObject> GetEffectList() {
		return effList;
	}
}
