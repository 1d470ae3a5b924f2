/*
 * Sniper gunner that fills five per-grade stat rows, binds gun, muzzle and hit particles to
 * grade-named children, and on each fire shows all three for 0.3 seconds. The hit particle is
 * placed on the target zombie's hit point, and the bullet particle speed scales with
 * closeDistance. After an attack animation, the gunner returns to idle 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chelsey : Gunner
{
    public ParticleSystem bulletEffect;
    public ParticleSystem muzzleEffect;
    public ParticleSystem hitEffect;




    private void CreateGunnerBaseInfo()
    {
        // One row per grade, 0 to 4, indexed by (int)grade.
        gunnerBaseStats[0] = new GunnerBaseInfo("Cheerleader Chelsey", en_gunners.CheerleaderChelsey, en_weaponType.Sniperrifle, 50000, 10, 10, 10, 6.78f, 6, 2.4f, 0, 4, 85, 2, 50, new Vector3(0.1f, 0, 0), 0.2f, 1.2f, 1.1f, 0.2f);
        gunnerBaseStats[1] = new GunnerBaseInfo("Cheerleader Chelsey", en_gunners.CheerleaderChelsey, en_weaponType.Sniperrifle, 50000, 20, 10, 10, 6.78f, 5.5f, 2.2f, 0, 5, 88, 4, 50, new Vector3(0.1f, 0, 0), 0.2f, 1.22f, 1.1f, 0.2f);
        gunnerBaseStats[2] = new GunnerBaseInfo("Cheerleader Chelsey", en_gunners.CheerleaderChelsey, en_weaponType.Sniperrifle, 50000, 40, 10, 10, 6.78f, 5, 2, 0, 6, 91, 8, 50, new Vector3(0.1f, 0, 0), 0.2f, 1.24f, 1.1f, 0.2f);
        gunnerBaseStats[3] = new GunnerBaseInfo("Cheerleader Chelsey", en_gunners.CheerleaderChelsey, en_weaponType.Sniperrifle, 50000, 80, 10, 10, 6.78f, 4.5f, 1.8f, 0, 7, 94, 16, 50, new Vector3(0.1f, 0, 0), 0.2f, 1.26f, 1.1f, 0.2f);
        gunnerBaseStats[4] = new GunnerBaseInfo("Cheerleader Chelsey", en_gunners.CheerleaderChelsey, en_weaponType.Sniperrifle, 50000, 160, 10, 10, 6.78f, 4, 1.6f, 0, 8, 97, 32, 50, new Vector3(0.1f, 0, 0), 0.2f, 1.28f, 1.1f, 0.2f);
    }


    protected override void Awake()
    {
        base.Awake();

        fireSound = en_effectSound.se_gunner_gun4;

        CreateGunnerBaseInfo();
    }

    // Use this for initialization
    void Start ()
    {
        gunnerUI = GameObject.Find("ChelseyUI").GetComponent<GunnerUIController>();
    }


    public override void ObjectLink()
    {
        base.ObjectLink();

        // Paths include the grade, e.g. grade 3 reads "01_FireGun_Chelsey_Plus3/Gun".
        bulletEffect = gunnerTransform.FindChild("01_FireGun_Chelsey_Plus" + (int)grade + "/Gun").GetComponent<ParticleSystem>();
        muzzleEffect = gunnerTransform.FindChild("01_FireGun_Chelsey_Plus" + (int)grade + "/Fire").GetComponent<ParticleSystem>();
        hitEffect = gunnerTransform.FindChild("01_HitZombie_Chelsey_Plus" + (int)grade + "/Hit").GetComponent<ParticleSystem>();
    }

    protected override void FireEffect(bool _isFire)
    {
        // Only a null target skips the shot, since ShotEffect dereferences the target.
        if (target != null)    StartCoroutine(ShotEffect());
    }

    IEnumerator ShotEffect()
    {
        hitEffect.transform.position = target.GetComponent<Zombie>().hitPoint.position;
        // Speed is closeDistance / 50; e.g. a distance of 25 gives 0.5.
        bulletEffect.startSpeed = closeDistance * (1f / 50f);

        SetVisibleEffect(true);

        // A fixed 0.3-second flash, independent of grade.
        yield return new WaitForSeconds(0.3f);

        SetVisibleEffect(false);
    }

    /// <summary>
    /// Toggles all three particles together, so they appear and vanish as one shot.
    /// </summary>
    void SetVisibleEffect(bool visible)
    {
        bulletEffect.gameObject.SetActive(visible);
        muzzleEffect.gameObject.SetActive(visible);
        hitEffect.gameObject.SetActive(visible);
    }

    protected override void AnimationGunner(en_gunnerStatus anim)
    {
        base.AnimationGunner(anim);

        // Invoke queues IdleAnim by name 0.3 seconds after the attack clip starts.
        if (anim == en_gunnerStatus.attack)     Invoke("IdleAnim", 0.3f);
    }

    void IdleAnim()
    {
        gunnerAnim.Stop();
        gunnerAnim.Play(en_gunnerStatus.idle + "");
    }
}
