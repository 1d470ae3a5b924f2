using UnityEngine;

/// <summary>
/// One grade's base stats of a gunner. Each gunner fills five of these (grades 0 to 4) in its
/// Awake; Gunner reads them by (int)grade.
/// </summary>
public class GunnerBaseInfo
{
	public string name;
	public en_gunners gunnertype;
	public en_weaponType weaponType;
	public float unlockPrice;				// 고용 가격 (골드)
	public float base_attackpoint;			// 공격력
	public float base_levelupcost;			// 레벨업 기본 가격
	public float base_evolutioncost;		// 진화 DNA
	public float base_range;				// 사거리
	public float base_reloadtime;			// 장전속도
	public float base_shotinterval;			// 발사 간격
	public float base_splasharea;			// 스플래쉬 반경
	public float base_maxammo;				// 장탄량
	public float base_accuracy;				// 명중도
	public float base_criticalDMG;			// 치명타 데미지 배율
	public float base_healthpoint;			// 체력
	public Vector3 base_targetPosOffset;	// 조준점 보정
	public float base_bulletFlyTime;		// 탄 비행 시간
	public float coefficient_attackpoint;	// 레벨당 공격력 배율
	public float coefficient_levelupcost;	// No caller reads it; GunnerUpgrade prices levels with its own coefficient.
	public float coefficient_frenzy;		// 발사당 피버 게이지

	public GunnerBaseInfo(string name, en_gunners gunnertype, en_weaponType weaponType, float unlockPrice,
		float attackpoint, float levelupcost, float evolutioncost, float range, float reloadtime,
		float shotinterval, float splasharea, float maxammo, float accuracy, float criticalDMG,
		float healthpoint, Vector3 targetPosOffset, float bulletFlyTime,
		float coefficient_attackpoint, float coefficient_levelupcost, float coefficient_frenzy)
	{
		this.name = name;
		this.gunnertype = gunnertype;
		this.weaponType = weaponType;
		this.unlockPrice = unlockPrice;
		base_attackpoint = attackpoint;
		base_levelupcost = levelupcost;
		base_evolutioncost = evolutioncost;
		base_range = range;
		base_reloadtime = reloadtime;
		base_shotinterval = shotinterval;
		base_splasharea = splasharea;
		base_maxammo = maxammo;
		base_accuracy = accuracy;
		base_criticalDMG = criticalDMG;
		base_healthpoint = healthpoint;
		base_targetPosOffset = targetPosOffset;
		base_bulletFlyTime = bulletFlyTime;
		this.coefficient_attackpoint = coefficient_attackpoint;
		this.coefficient_levelupcost = coefficient_levelupcost;
		this.coefficient_frenzy = coefficient_frenzy;
	}
}
