/*
 * Returns the first citizen in citizenArr whose type matches, or null if none does; every request
 * for a type gets that same instance.
 */
using UnityEngine;

public class CitizenPool : MonoBehaviour
{
	public Citizen[] citizenArr;
	
	/* 종류에 맞는 시민 가져오기 */
	public Citizen GetCitizen(en_citizen citizenType)
	{
		Citizen citizen = null;;
		for (int i = 0; i < citizenArr.Length ; i++) {
			if (citizenArr[i].citizenType.Equals(citizenType)) {
				citizen = citizenArr[i];
				break;
			}
		}
		return citizen;
	}
}
