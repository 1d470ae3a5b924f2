/*
 * Fills the five grade rows in Awake and finds its UI panel by name in Start. ObjectLink binds the
 * bullet and hit effects from the current grade's child objects. FireEffect starts one ShotEffect
 * for each shot that has a target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shotgun gunner: bullet and hit effects shown together for 0.2 s per shot, whatever the
/// distance.
/// </summary>
public class Phil : Gunner
{
    public ParticleSystem bulletEffect;
    public ParticleSystem hitEffect;



    private void CreateGunnerBaseInfo()
    {
        // Same argument order as Larry's rows. Per grade, attack doubles from 10 to 160, reload
        // drops by 0.3 s from 4 s and the shot interval by 0.1 s from 1.5 s. Ammo goes from 6 to
        // 10 and the critical multiplier from 1.5 to 3.5 in 0.5 steps.
        gunnerBaseStats[0] = new GunnerBaseInfo("Famer Phil", en_gunners.FamerPhil, en_weaponType.Shotgun, 5000, 10, 8, 10, 4.2f, 4, 1.5f, 0, 6, 85, 1.5f, 50, Vector3.zero, 0.2f, 1.2f, 1.1f, 0.3f);
        gunnerBaseStats[1] = new GunnerBaseInfo("Famer Phil", en_gunners.FamerPhil, en_weaponType.Shotgun, 5000, 20, 8, 10, 4.2f, 3.7f, 1.4f, 0, 7, 88, 2, 50, Vector3.zero, 0.2f, 1.22f, 1.1f, 0.3f);
        gunnerBaseStats[2] = new GunnerBaseInfo("Famer Phil", en_gunners.FamerPhil, en_weaponType.Shotgun, 5000, 40, 8, 10, 4.2f, 3.4f, 1.3f, 0, 8, 91, 2.5f, 50, Vector3.zero, 0.2f, 1.24f, 1.1f, 0.3f);
        gunnerBaseStats[3] = new GunnerBaseInfo("Famer Phil", en_gunners.FamerPhil, en_weaponType.Shotgun, 5000, 80, 8, 10, 4.2f, 3.1f, 1.2f, 0, 9, 94, 3, 50, Vector3.zero, 0.2f, 1.26f, 1.1f, 0.3f);
        gunnerBaseStats[4] = new GunnerBaseInfo("Famer Phil", en_gunners.FamerPhil, en_weaponType.Shotgun, 5000, 160, 8, 10, 4.2f, 2.8f, 1.1f, 0, 10, 97, 3.5f, 50, Vector3.zero, 0.2f, 1.28f, 1.1f, 0.3f);
    }


    protected override void Awake()
    {
        base.Awake();

        fireSound = en_effectSound.se_gunner_gun3;

        CreateGunnerBaseInfo();
    }


    // Use this for initialization
    void Start ()
    {
        gunnerUI = GameObject.Find("PhilUI").GetComponent<GunnerUIController>();
    }


    public override void ObjectLink()
    {
        base.ObjectLink();

        bulletEffect = gunnerTransform.FindChild("01_FireGun_Phil_Plus" + (int)grade + "/Gun").GetComponent<ParticleSystem>();
        hitEffect = gunnerTransform.FindChild("01_HitZombie_Phil_Plus" + (int)grade + "/Hit").GetComponent<ParticleSystem>();
    }

    protected override void FireEffect(bool _isFire)
    {
        if (target != null)    StartCoroutine(ShotEffect());
    }

    IEnumerator ShotEffect()
    {
        // The hit effect is moved to the zombie's hit point before it is shown, so it appears
        // where the target stood at the shot.
        hitEffect.transform.position = target.GetComponent<Zombie>().hitPoint.position;

        bulletEffect.gameObject.SetActive(true);
        hitEffect.gameObject.SetActive(true);

        // WaitForSeconds counts scaled time, so a lower Time.timeScale keeps the effects on
        // longer.
        yield return new WaitForSeconds(0.2f);

        bulletEffect.gameObject.SetActive(false);
        hitEffect.gameObject.SetActive(false);
    }
}
