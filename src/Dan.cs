/*
 * Handgun gunner that alternates shots between a left and a right barrel. isLeftShot picks both
 * the bullet particle to show and the attack clip to play, and the shot coroutine flips it after
 * each 0.2-second flash. The hit particle sits on the target zombie's hit point. The animation
 * override replaces the base behaviour entirely.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dan : Gunner
{
    public ParticleSystem bulletEffectLeft;
    public ParticleSystem bulletEffectRight;
    public ParticleSystem hitEffect;

    public bool isLeftShot;




    private void CreateGunnerBaseInfo()
    {
        // Five rows, one per grade 0 to 4.
        gunnerBaseStats[0] = new GunnerBaseInfo("Doctor Dan", en_gunners.DoctorDan, en_weaponType.Handgun, 50, 10, 6, 10, 4.68f, 2, 1, 0, 20, 85, 1.2f, 50, Vector3.zero, 0.2f, 1.2f, 1.1f, 0.2f);
        gunnerBaseStats[1] = new GunnerBaseInfo("Doctor Dan", en_gunners.DoctorDan, en_weaponType.Handgun, 50, 20, 6, 10, 4.68f, 1.8f, 0.8f, 0, 30, 88, 1.5f, 50, Vector3.zero, 0.2f, 1.22f, 1.1f, 0.2f);
        gunnerBaseStats[2] = new GunnerBaseInfo("Doctor Dan", en_gunners.DoctorDan, en_weaponType.Handgun, 50, 40, 6, 10, 4.68f, 1.5f, 0.7f, 0, 40, 91, 1.8f, 50, Vector3.zero, 0.2f, 1.24f, 1.1f, 0.2f);
        gunnerBaseStats[3] = new GunnerBaseInfo("Doctor Dan", en_gunners.DoctorDan, en_weaponType.Handgun, 50, 80, 6, 10, 4.68f, 1.25f, 0.6f, 0, 50, 94, 2.1f, 50, Vector3.zero, 0.2f, 1.26f, 1.1f, 0.2f);
        gunnerBaseStats[4] = new GunnerBaseInfo("Doctor Dan", en_gunners.DoctorDan, en_weaponType.Handgun, 50, 160, 6, 10, 4.68f, 1, 0.5f, 0, 75, 97, 2.4f, 50, Vector3.zero, 0.2f, 1.28f, 1.1f, 0.2f);
    }


    protected override void Awake()
    {
        base.Awake();

        fireSound = en_effectSound.se_gunner_gun1;

        CreateGunnerBaseInfo();
    }


    // Use this for initialization
    void Start ()
    {
        gunnerUI = GameObject.Find("DanUI").GetComponent<GunnerUIController>();
    }



    public override void ObjectLink()
    {
        base.ObjectLink();

        bulletEffectLeft = gunnerTransform.FindChild("01_FireGun_Dan_Plus" + (int)grade + "/Gun").GetComponent<ParticleSystem>();
        bulletEffectRight = gunnerTransform.FindChild("01_FireGun_Dan2_Plus" + (int)grade + "/Gun").GetComponent<ParticleSystem>();
        hitEffect = gunnerTransform.FindChild("01_HitZombie_Dan_Plus" + (int)grade + "/Hit").GetComponent<ParticleSystem>();
    }

    protected override void FireEffect(bool _isFire)
    {
        if (target != null)    StartCoroutine(ShotEffect());
    }

    IEnumerator ShotEffect()
    {
        hitEffect.transform.position = target.GetComponent<Zombie>().hitPoint.position;

        if (isLeftShot)
        {
            bulletEffectLeft.gameObject.SetActive(true);
            // Lifetime is closeDistance / 10; e.g. 15 gives 1.5.
            bulletEffectLeft.startLifetime = closeDistance * (1f / 10f);
        }
        else
        {
            bulletEffectRight.gameObject.SetActive(true);
            bulletEffectRight.startLifetime = closeDistance * (1f / 10f);
        }
       
        hitEffect.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        // Both barrels are switched off whichever one fired, so none stays lit.
        bulletEffectLeft.gameObject.SetActive(false);
        bulletEffectRight.gameObject.SetActive(false);
        hitEffect.gameObject.SetActive(false);

        // The flip happens only after the wait, so an attack animation played during the flash
        // still matches the side that fired.
        isLeftShot = !isLeftShot;
    }

    protected override void AnimationGunner(en_gunnerStatus anim)
    {
        // Matches the enum by name and leaves the current clip running for groggy.
        if (anim.ToString().Equals("groggy"))   return;
        
        gunnerAnim.Stop();
        
        // A true isLeftShot plays "attack"; a false one plays "attack2".
        if ((anim == en_gunnerStatus.attack) && (!isLeftShot))       gunnerAnim.Play("attack2");
        else        gunnerAnim.Play(anim + "");
    }
}
