/*
 * Fills the five grade rows in Awake before anything reads them and finds its UI panel by name in
 * Start. ObjectLink binds the three effects from the child objects named for the current grade.
 * FireEffect then starts one ShotEffect coroutine for each shot that has a target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Machine-gun gunner: muzzle, bullet and hit effects shown together for 0.2 s per shot, the bullet
/// trail lasting longer for farther targets.
/// </summary>
public class Larry : Gunner
{
    public ParticleSystem bulletEffect;
    public ParticleSystem muzzleEffect;
    public ParticleSystem hitEffect;



    private void CreateGunnerBaseInfo()
    {
        // Arguments follow the GunnerBaseInfo constructor order. From grade 0 to 4, attack doubles
        // at each step (10, 20, 40, 80, 160), reload falls by 0.25 s and the shot interval by 0.03
        // s. Ammo, accuracy, the critical multiplier and the attack coefficient rise.
        gunnerBaseStats[0] = new GunnerBaseInfo("Lumberjack Larry", en_gunners.LumberjackLarry, en_weaponType.Machinegun, 500, 10, 7, 10, 5f, 3, 0.3f, 0, 40, 85, 1.2f, 50, Vector3.zero, 0.2f, 1.2f, 1.1f, 0.1f);
        gunnerBaseStats[1] = new GunnerBaseInfo("Lumberjack Larry", en_gunners.LumberjackLarry, en_weaponType.Machinegun, 500, 20, 7, 10, 5f, 2.75f, 0.27f, 0, 50, 88, 1.4f, 50, Vector3.zero, 0.2f, 1.22f, 1.1f, 0.1f);
        gunnerBaseStats[2] = new GunnerBaseInfo("Lumberjack Larry", en_gunners.LumberjackLarry, en_weaponType.Machinegun, 500, 40, 7, 10, 5f, 2.5f, 0.24f, 0, 60, 91, 1.6f, 50, Vector3.zero, 0.2f, 1.24f, 1.1f, 0.1f);
        gunnerBaseStats[3] = new GunnerBaseInfo("Lumberjack Larry", en_gunners.LumberjackLarry, en_weaponType.Machinegun, 500, 80, 7, 10, 5f, 2.25f, 0.21f, 0, 80, 94, 1.8f, 50, Vector3.zero, 0.2f, 1.26f, 1.1f, 0.1f);
        gunnerBaseStats[4] = new GunnerBaseInfo("Lumberjack Larry", en_gunners.LumberjackLarry, en_weaponType.Machinegun, 500, 160, 7, 10, 5f, 2, 0.18f, 0, 100, 97, 2, 50, Vector3.zero, 0.2f, 1.28f, 1.1f, 0.1f);
    }


    protected override void Awake()
    {
        base.Awake();

        fireSound = en_effectSound.se_gunner_gun2;

        CreateGunnerBaseInfo();
    }


    // Use this for initialization
    void Start ()
    {
        gunnerUI = GameObject.Find("LarryUI").GetComponent<GunnerUIController>();
    }


    public override void ObjectLink()
    {
        base.ObjectLink();

        // The names carry the grade number, so grade 2 reads "01_FireGun_Larry_Plus2/Gun"; the
        // links match the grade set when ObjectLink last ran.
        bulletEffect = gunnerTransform.FindChild("01_FireGun_Larry_Plus" + (int)grade + "/Gun").GetComponent<ParticleSystem>();
        muzzleEffect = gunnerTransform.FindChild("01_FireGun_Larry_Plus" + (int)grade + "/Fire").GetComponent<ParticleSystem>();
        hitEffect = gunnerTransform.FindChild("01_HitZombie_Larry_Plus" + (int)grade + "/Hit").GetComponent<ParticleSystem>();
    }

    protected override void FireEffect(bool _isFire)
    {
        if (target != null)    StartCoroutine(ShotEffect());
    }

    IEnumerator ShotEffect()
    {
        hitEffect.transform.position = target.GetComponent<Zombie>().hitPoint.position;

        // The trail lasts a tenth of closeDistance, so a target 5 units away gives a 0.5 s trail.
        bulletEffect.startLifetime = closeDistance * (1f / 10f);

        SetVisibleEffect(true);

        yield return new WaitForSeconds(0.2f);

        SetVisibleEffect(false);
    }

    void SetVisibleEffect(bool visible)
    {
        bulletEffect.gameObject.SetActive(visible);
        muzzleEffect.gameObject.SetActive(visible);
        hitEffect.gameObject.SetActive(visible);
    }
}
