/*
 * Bazooka gunner that fills five per-grade stat rows in Awake, binds its effects and missile to
 * grade-named child objects in ObjectLink, and on each fire flies the missile along a three-point
 * curve to the target zombie's hit point. ObjectLink must run before any shot, because the shot
 * coroutine reads the missile, its path nodes and its saved start position. When the flight time
 * ends, the camera shakes, the hit effect replays at the target, the missile hides and the impact
 * sound plays. After an attack animation, the gunner returns to idle 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ben : Gunner
{

    public ParticleSystem fogEffect;
    public ParticleSystem hitEffect;
    public Transform missile;
    /// <summary>
    /// Local start position captured in ObjectLink and restored before every shot, so each flight
    /// begins from the same spot.
    /// </summary>
    private Vector3 missileInitPos;


    
    /// <summary>
    /// Same list object as the missile's iTweenPath nodes, so writing its entries edits that
    /// component's path points.
    /// </summary>
    private List<Vector3> nodeList;


    private void CreateGunnerBaseInfo()
    {
        // One row per grade, 0 to 4, read elsewhere as gunnerBaseStats[(int)grade].
        gunnerBaseStats[0] = new GunnerBaseInfo("Baby Ben", en_gunners.BabyBen, en_weaponType.Bazooka, 500000, 10, 15, 10, 5.14f, 7.5f, 2.5f, 0.5f, 3, 100, 1.2f, 50, Vector3.zero, 2, 1.2f, 1.1f, 1f);
        gunnerBaseStats[1] = new GunnerBaseInfo("Baby Ben", en_gunners.BabyBen, en_weaponType.Bazooka, 500000, 20, 15, 10, 5.14f, 7, 2.4f, 0.5f, 4, 100, 2, 50, Vector3.zero, 2, 1.22f, 1.1f, 1f);
        gunnerBaseStats[2] = new GunnerBaseInfo("Baby Ben", en_gunners.BabyBen, en_weaponType.Bazooka, 500000, 40, 15, 10, 5.14f, 6.5f, 2.3f, 0.5f, 5, 100, 3, 50, Vector3.zero, 2, 1.24f, 1.1f, 1f);
        gunnerBaseStats[3] = new GunnerBaseInfo("Baby Ben", en_gunners.BabyBen, en_weaponType.Bazooka, 500000, 80, 15, 10, 5.14f, 6f, 2, 0.5f, 6, 100, 4, 50, Vector3.zero, 2, 1.26f, 1.1f, 1f);
        gunnerBaseStats[4] = new GunnerBaseInfo("Baby Ben", en_gunners.BabyBen, en_weaponType.Bazooka, 500000, 160, 15, 10, 5.14f, 5.5f, 2.1f, 0.5f, 7, 100, 5, 50, Vector3.zero, 2, 1.28f, 1.1f, 1f);
    }


    protected override void Awake()
    {
        base.Awake();

        fireSound = en_effectSound.se_gunner_gun5_01;

        // Runs after base.Awake so the rows exist before anything indexes gunnerBaseStats.
        CreateGunnerBaseInfo();
    }


    // Use this for initialization
    void Start ()
    {
        gunnerUI = GameObject.Find("BenUI").GetComponent<GunnerUIController>();
    }



    public override void ObjectLink()
    {
        base.ObjectLink();

        fogEffect = gunnerTransform.FindChild("01_FireGun_Ben/Blood").GetComponent<ParticleSystem>();
        // Child names end in the grade number, e.g. grade 2 looks up "01_HitZombie_Ben_Plus2".
        hitEffect = gunnerTransform.FindChild("01_HitZombie_Ben_Plus" + (int)grade).GetComponent<ParticleSystem>();
        missile = gunnerTransform.FindChild("Bazuka_missile_prefab" + (int)grade);

        nodeList = missile.GetComponent<iTweenPath>().nodes;
        missileInitPos = missile.localPosition;
    }


    protected override void FireEffect(bool _isFire)
    {
        if (_isFire)
        {
            StartCoroutine(ShotEffectBen());
        }
        else
        {
            // A false flag hides the missile and both effects.
            missile.gameObject.SetActive(false);
            fogEffect.gameObject.SetActive(false);
            hitEffect.gameObject.SetActive(false);
        }
    }



    IEnumerator ShotEffectBen()
    {
        //3d nodelist Refresh
        Vector3 targetPosition = target.GetComponent<Zombie>().hitPoint.position;

        missile.gameObject.SetActive(true);

        //rotated
        missile.localEulerAngles = Vector3.left * 62;

        //Effect
        missile.localPosition = missileInitPos;
        fogEffect.transform.position = missile.position;
        fogEffect.gameObject.SetActive(true);

        // Rebuilds the arc for this target: start at the missile, middle at the x/z midpoint
        // lifted to height 1, end at the hit point; e.g. missile x/z (0,0) and target (10,4) gives
        // middle (5, 1, 2).
        nodeList[0] = missile.transform.position;
        nodeList[1] = new Vector3(Mathf.Lerp(missile.position.x, targetPosition.x, 0.5f), 1f, Mathf.Lerp(missile.position.z, targetPosition.z, 0.5f));
        nodeList[2] = targetPosition;
        // Movement and rotation share the grade's flight time and easing, so the missile tips from
        // -62 toward 62 degrees on x as it arrives.
        iTween.MoveTo(missile.gameObject, iTween.Hash("path", iTweenPath.GetPath("missilePath"), "time", gunnerBaseStats[(int)grade].base_bulletFlyTime, "easetype", iTween.EaseType.easeInExpo));
        iTween.RotateTo(missile.gameObject, iTween.Hash("x", 62, "time", gunnerBaseStats[(int)grade].base_bulletFlyTime, "easetype", iTween.EaseType.easeInExpo));

        // The wait equals the tween time, so the impact happens when the flight ends.
        yield return new WaitForSeconds(gunnerBaseStats[(int)grade].base_bulletFlyTime);

        Singleton<CameraController>.GetInstance.ShakeCamera(Vector3.one * 0.3f, 0.2f);

        hitEffect.transform.position = targetPosition;
        // Turning the object off and then on restarts the particle even if the previous hit is
        // still playing.
        hitEffect.gameObject.SetActive(false);
        hitEffect.gameObject.SetActive(true);
        missile.gameObject.SetActive(false);

        // Cancels any tween still driving the now-hidden missile.
        iTween.Stop(missile.gameObject);

        _sound.PlaySFX(en_effectSound.se_gunner_gun5);
    }



    protected override void AnimationGunner(en_gunnerStatus anim)
    {
        base.AnimationGunner(anim);

        if (anim == en_gunnerStatus.attack)     Invoke("IdleAnim", 0.3f);
    }

    void IdleAnim()
    {
        gunnerAnim.Stop();
        gunnerAnim.Play(en_gunnerStatus.idle + "");
    }
}
