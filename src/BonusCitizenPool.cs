/*
 * Inactive citizens are kept as children of this object. GetCitizen takes the first child of the
 * requested type, instantiating one from the prefab array when none is found. It then moves that
 * citizen under the runway, so it leaves the pool until PushCitizenPool parents it back.
 */
using UnityEngine;

public class BonusCitizenPool : MonoBehaviour {
	
	public GameObject[] citizenPrefabArr;
	
	public BonusCitizen GetCitizen(en_citizen citizenType, Transform runway)
	{
		BonusCitizen citizen = null;
		
		citizen = HasCitizen(citizenType);
		
		if(citizen==null)
		{
			CreateCitizen(citizenType);
			// The second lookup finds the instance just created, because CreateCitizen made it a
			// child of the pool.
			citizen = GetCitizen(citizenType, runway);
		}
		
		citizen.transform.parent = runway;
		return citizen;
	}
	
	BonusCitizen HasCitizen(en_citizen citizenType)
	{
		Transform pool = transform;
		BonusCitizen citizen = null;
		
		for(int i=0; i< pool.childCount ;i++)
		{
			BonusCitizen candidate = pool.GetChild(i).GetComponent<BonusCitizen>();
			if(candidate!=null && citizenType == candidate.citizenType)
			{
				citizen = candidate;
				break;
			}
		}
		
		return citizen;
	}
	
	void CreateCitizen(en_citizen citizenType)
	{
		// The prefab array is indexed by the enum's integer value, so its order must follow
		// en_citizen.
		GameObject citizen = Instantiate(citizenPrefabArr[(int)citizenType]);
		citizen.transform.parent = transform;
	}
	
	public void PushCitizenPool(Transform citizenTrans)
	{
		citizenTrans.transform.parent = transform;
	}
}
