/*
 * Turns touch drags into slashes: NGUI press and drag events move a trail renderer and raycast
 * from the touch point, and any zombie hit takes currentAttackPoint plus feverAttackPoint as
 * damage. A coroutine started in Awake samples the latest drag speed on each tick to fill or drain
 * a gauge. GageUpdate turns that gauge into the damage bubble, slider, trail colour and width, and
 * the feverAttackPoint bonus that later hits use. Slash power grows by a factor of 1.125 per
 * level, set through Awake, InitFinger, Rebirth and LevelUP. AutoSlash runs a separate loop that
 * strikes the zombie nearest a fixed point until CancelXslash stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BigNumbers;
using UnityEngine;

public class Finger : Singleton<Finger>
{
    private RaycastHit hit;
    /// <summary>
    /// Maximum raycast length for touch hits; EnableFinger sets it to 0 while the finger is hidden.
    /// </summary>
    private int rayDistance;

    public bool isTutorial;
    public bool isJackpotTime;

    public UIRoot _Root;

    public Transform fingerTrans;
    public GameObject tutorialFinger;
    public float fingerGage;
    public UISlider slashGage;
    public UISprite sprite_dmg;
    public TweenScale tween_dmg;
    public UILabel label_dmg;
    public TrailRenderer trailRender;
    public Transform trailRenderTransform;

    private Player player;
    private SoundManager _sound;
    private BackgroundManager bgManager;

    /// <summary>
    /// Drag speed, in pixels per drag event, that CheckGage needs before the gauge rises instead of
    /// draining.
    /// </summary>
    private int minimunGage;
    /// <summary>
    /// Magnitude of the latest drag delta; OnDrag writes it, CheckGage consumes and resets it, and
    /// a release clears it.
    /// </summary>
    private float currentPitch;
    private float currentGage;
    /// <summary>
    /// Tick interval of CheckGage; the loop reads this field on every pass, so InitFinger's shorter
    /// value takes effect on the next tick.
    /// </summary>
    private WaitForSeconds waitSec;
    public int level;
    protected float baseAttackPoint;

    public BigNumber currentAttackPoint;
    public BigNumber nextAttackPoint;
    /// <summary>
    /// Bonus damage added to each slash, recomputed by GageUpdate from the gauge; it is 0 until the
    /// first tick.
    /// </summary>
    private BigNumber feverAttackPoint;
    public BigNumber jackpotGold;

    /// <summary>
    /// Together with lastZombie, limits hits on the same collider to one per 0.2 seconds while
    /// dragging.
    /// </summary>
    private float nextTime;
    private GameObject lastZombie;
    private Zombie zombie;

    /// <summary>
    /// Fixed reference point from which SearchTarget measures the distance to each zombie.
    /// </summary>
    private Vector3 fingerPosition = new Vector3(0, 0, 2.6f);

    public Color[] rgbColor;
    private float addColor_R = 255;
    private float addColor_G;
    private float addColor_B;
    private Vector3 trailLocalPosition;

    /// <summary>
    /// Gauge gain per pixel of drag speed, set again on each press.
    /// </summary>
    private float gageSuffix;

    private bool isOnAuto;

    private float closeDistance;
    private Transform target;
    public Zombie targetZombieCompo;
    public int currentLevel;

    /// <summary>
    /// Growth per level: level n deals 1.125^(n-1) times the base, so level 3 gives 1.265625.
    /// </summary>
    private BigNumber slashAttackPointCoefficient = 1.125f;

    void Awake()
    {
        _sound = Singleton<SoundManager>.GetInstance;
        player = Singleton<Player>.GetInstance;
        bgManager = Singleton<BackgroundManager>.GetInstance;

        level = 1;
        baseAttackPoint = 1f;
        currentAttackPoint = baseAttackPoint * slashAttackPointCoefficient.Pow(level-1);
        SetNextAttackPoint();

        isJackpotTime = false;

        rayDistance = 20;
        fingerGage = 0;
        minimunGage = 8;
        currentPitch = 0f;
        currentGage = 0f;

        waitSec = new WaitForSeconds(0.2f);
        feverAttackPoint = 0L;

        // The gauge loop never exits on its own; it is started only here, and InitFinger just
        // changes its tick.
        StartCoroutine(CheckGage());
    }

    public void InitFinger()
    {
        var loadData = Singleton<GameManager>.GetInstance.loadObject;

        // A save without stageData starts at level 1; otherwise the saved finger level is
        // restored.
        if (loadData.stageData == null) level = 1;
        else level = loadData.stageData.fingerlevel;


        baseAttackPoint = 1f;
        currentAttackPoint = baseAttackPoint * slashAttackPointCoefficient.Pow(level - 1);
        SetNextAttackPoint();
        
        isJackpotTime = false;

        player = Singleton<Player>.GetInstance;
        rayDistance = 20;
        fingerGage = 0;
        minimunGage = 8;
        currentPitch = 0f;
        currentGage = 0f;

        // Halves the gauge tick from Awake's 0.2 seconds, so the gauge fills and drains twice as
        // often.
        waitSec = new WaitForSeconds(0.1f);
        feverAttackPoint = 0L;
    }

    public void Rebirth()
    {
        level = 1;
        currentAttackPoint = baseAttackPoint * slashAttackPointCoefficient.Pow(level - 1);
        SetNextAttackPoint();

        isJackpotTime = false;
    }

    public void EnableFinger(bool enabled)
    {
        fingerTrans.gameObject.SetActive(enabled);
        if (enabled)
        {
            rayDistance = 20;
        }
        else
        {
            // A zero-length ray keeps the raycasts in OnPress and OnDrag from reaching anything,
            // so slashing stops while the finger is hidden.
            rayDistance = 0;
        }
    }

    void OnPress(bool isDown)
    {   
        // Places the trail at the touch point on both press and release, so OnDrag's relative
        // moves start from where the finger is.
        trailRender.transform.position = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos).origin;

        if (isDown)
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(UICamera.lastTouchPosition), out hit, rayDistance) && hit.collider.CompareTag("stageObject"))
            {
                bgManager.TouchObject(hit.collider.gameObject);
            }

            // The gain rate is reset on every press; each TransfusionPack adds 10%, so two packs
            // give 0.00005 × 1.2 = 0.00006.
            gageSuffix = 0.00005f;
            if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwMedicines.TransfusionPack.ToString()))
            {
                var count = Singleton<Player>.GetInstance.zwCount[en_zwMedicines.TransfusionPack.ToString()];
                gageSuffix = gageSuffix*(1+0.1f*count);
            }
        }
        else
        {
            // Releasing clears the drag speed, so the next CheckGage tick drains instead of
            // filling.
            currentPitch = 0f;
        }
    }

    void OnDrag(Vector2 delta)
    {
        try
        {
            // Moves the trail by the drag delta, scaled from screen pixels to UI units.
            trailRenderTransform.localPosition += (Vector3)delta * _Root.pixelSizeAdjustment;
            
            // Only the latest delta before a CheckGage tick counts toward the gauge.
            currentPitch = delta.magnitude;
            //현재 누른 지점으로 부터 raycast 해서 뭔가 때림
            if (Physics.Raycast(Camera.main.ScreenPointToRay(UICamera.lastTouchPosition), out hit, rayDistance))
            {
                if(hit.collider.CompareTag("citizen"))
                {
                    // Citizens are hit on every drag event that reaches them, before the throttle
                    // below applies.
                    hit.collider.GetComponent<Citizen>().UnderAttack();
                }

                // The same collider within 0.2 seconds of its last hit is skipped; moving onto a
                // different collider starts a new window at once.
                if (lastZombie == hit.collider.gameObject && nextTime > Time.time)
                {
                    return;
                }

                // Recorded for any collider hit, not only zombies.
                lastZombie = hit.collider.gameObject;
                nextTime = Time.time + 0.2f;

                if (hit.collider.CompareTag("stageObject"))
                {
                    bgManager.TouchObject(hit.collider.gameObject);
                }
				if (!hit.collider.CompareTag("zombie"))
				{
					return;
				}
                
				if (isTutorial)
				{
					// Tutorial zombies take a fixed 1 damage; a true result counts toward the
					// slash achievement.
					if (hit.collider.GetComponent<TutorialZombie>().UnderAttackZombie(1))
					{
						FinalSlash();
					}
					
					Singleton<EffectPool>.GetInstance.ShowSliceBlood(hit.collider.GetComponent<TutorialZombie>().hitPoint.position , delta);
				}
				else
				{
					zombie = hit.collider.GetComponent<Zombie>();
					// Dying zombies are skipped with no damage, sound or blood.
					if (zombie.zombieState == en_zombieAnimation.die)
					{
						return;
					}	
					// Damage is base slash power plus the gauge bonus; when UnderAttackZombie
					// returns true, FinalSlash adds one to the slash achievement count.
					if (zombie.UnderAttackZombie(null, currentAttackPoint + feverAttackPoint, en_shotType.nomalShot,true))
					{
						FinalSlash();
					}
					Singleton<EffectPool>.GetInstance.ShowSliceBlood(zombie.hitPoint.position, delta);                                   
				}
                _sound.PlaySFX(en_effectSound.se_slash);

                // During jackpot time every zombie hit that gets this far also pays jackpotGold.
                if (isJackpotTime)
                {
                    Singleton<EffectPool>.GetInstance.ShowJackpotCoin(hit.point);
                    player.AddGold(jackpotGold);
                }
            }
        }
        catch (Exception) { throw; }
    }

    /// <summary>
    /// Adds one to the slashCount achievement; called only when a hit reports true.
    /// </summary>
    void FinalSlash()
    {
        Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.slashCount, 1);
    }

    public void LevelUP(int levelUp)
    {
        level += levelUp;
        // Level 1 plus LevelUP(2) gives 1.125^2 = 1.265625 with a base of 1; feverAttackPoint
        // keeps its old value until the next gauge tick.
        currentAttackPoint = (baseAttackPoint * baseAttackPoint) * slashAttackPointCoefficient.Pow(level - 1);
        SetNextAttackPoint();
    }

    public BigNumber SetNextAttackPoint()
    {
        // Power the finger would have one level higher; stored and returned.
        nextAttackPoint = (baseAttackPoint * baseAttackPoint) * slashAttackPointCoefficient.Pow(level);
        return nextAttackPoint;
    }

    /// <summary>
    /// Strikes the current target every 1/sps seconds, so sps 4 gives 0.25 seconds, while
    /// SearchTarget, invoked once a second, keeps picking the nearest zombie.
    /// </summary>
    public IEnumerator AutoSlash(float sps)
    {
        WaitForSeconds waitSec = new WaitForSeconds(1 / sps);
        InvokeRepeating("SearchTarget",0f,1);
        Singleton<EffectPool>.GetInstance.autoslash.gameObject.SetActive(true);
        isOnAuto = true;
        while(isOnAuto)
        {
            // With no target the tick passes without a hit.
            if (target != null)
            {
                // A live zombie whose collider is disabled is neither hit nor dropped; it stays
                // targeted until it dies or SearchTarget picks another.
                if (targetZombieCompo.zombieState != en_zombieAnimation.die &&
                   targetZombieCompo.GetComponent<SphereCollider>().enabled)
                {
                    
                    Singleton<EffectPool>.GetInstance.autoslash.transform.position = targetZombieCompo.hitPoint.position;
                    if (targetZombieCompo.UnderAttackZombie(null, currentAttackPoint + feverAttackPoint,
                        en_shotType.nomalShot,false))
                    {
                        FinalSlash();
                    }

                    _sound.PlaySFX(en_effectSound.se_slash);
                    
                    if (isJackpotTime)
                    {
                        Singleton<EffectPool>.GetInstance.ShowJackpotCoin(targetZombieCompo.hitPoint.position);
                        player.AddGold(jackpotGold);
                        _sound.PlaySFX(en_effectSound.se_money_get);
                    }
                }
                else if (targetZombieCompo.zombieState == en_zombieAnimation.die)
                {
                    // Drops the dead target and restarts the search with no delay instead of
                    // waiting for the next one-second call.
                    target = null;
                    targetZombieCompo = null;
                    CancelInvoke("SearchTarget");
                    InvokeRepeating("SearchTarget",0f,1f);
                }
            }
           

            // The local waitSec hides the field, so the gauge tick is unaffected.
            yield return waitSec;
        }
    }

    /// <summary>
    /// Stops the effect and the search; AutoSlash leaves its loop at its next check of isOnAuto,
    /// after the current wait.
    /// </summary>
    public void CancelXslash()
    {
        Singleton<EffectPool>.GetInstance.autoslash.gameObject.SetActive(false);
        CancelInvoke("SearchTarget");
        isOnAuto = false;
    }

    /// <summary>
    /// Picks the zombie nearest fingerPosition; an empty list leaves the previous target in place.
    /// </summary>
    public void SearchTarget()
    {
        var zombies = Singleton<ZombieController>.GetInstance.ListStageZombies;

        for (int i = 0; i < zombies.Count; i++)
        {
            if (i == 0)
            {
                closeDistance = (zombies[i].position - fingerPosition).magnitude;
                target = zombies[i];
                targetZombieCompo = target.GetComponent<Zombie>();
            }
            else
            {
                // Compares squared distances with the squared best, so the square root is taken
                // only when a nearer zombie turns up.
                if ((zombies[i].position - fingerPosition).sqrMagnitude < closeDistance * closeDistance)
                {
                    closeDistance = (zombies[i].position - fingerPosition).magnitude;
                    target = zombies[i];
                    targetZombieCompo = target.GetComponent<Zombie>();
                }
            }
        }
    }

    IEnumerator CheckGage()
    {
        while(true)
        {
            // Slow drags drain 0.02 per tick; fast ones add pixels times gageSuffix, so a
            // 200-pixel drag with gageSuffix 0.00005 adds 0.01.
            if(currentPitch < minimunGage)
            {
                currentGage -= 0.02f;
            }
            else
            {
                currentGage += currentPitch * gageSuffix;
            }
            // A finger held still sends no drag, so a drag's speed counts for one tick only.
            currentPitch = 0f;
            
            // Values above 1 act as a reserve: GageUpdate caps what it shows at 1, and draining
            // from 1.25 back under 1 takes 13 ticks.
            currentGage = Mathf.Clamp(currentGage, 0f, 1.25f);
            // Rounds to two decimals, so a gauge of 0.004 reaches GageUpdate as exactly 0 and
            // hides the bubble.
            GageUpdate((Mathf.Round(currentGage * 100) * 0.01f));
            yield return waitSec;
        }
    }

    public void GageUpdate(float gage)
    {
        // A full gauge switches to the second bubble sprite with a 0.1-second pulse and is treated
        // as exactly 1 below.
        if(gage >= 1)
        {
            if (!sprite_dmg.gameObject.activeInHierarchy)
            {
                sprite_dmg.gameObject.SetActive(true);
            }
            gage = 1;
            sprite_dmg.spriteName = "dmgbubble_2";
            tween_dmg.duration = 0.1f;
        }
        else if(gage == 0)
        {
            tween_dmg.duration = 1f;
            sprite_dmg.gameObject.SetActive(false);
        }
        else
        {
            tween_dmg.duration = 1f;
            if (!sprite_dmg.gameObject.activeInHierarchy)
            {
                sprite_dmg.gameObject.SetActive(true);
            }
            sprite_dmg.spriteName = "dmgbubble_1";
        }

        if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwMedicines.Ointment.ToString()))
        {
            var count = Singleton<Player>.GetInstance.zwCount[en_zwMedicines.Ointment.ToString()];
            // Shows the damage multiplier as feverAttackPoint below applies it; gauge 0.5 with one
            // Ointment gives 1 + 0.5 * 1.5 = 1.75, shown as "1.8".
            label_dmg.text = string.Format("{0:#0.0}", gage*(1+0.5f*count) + 1);
        }
        else
        {
            // Without Ointment the label shows 1 plus the gauge, so 0.5 gives "1.5".
            label_dmg.text = string.Format("{0:#0.0}", gage + 1);
        }

        slashGage.value = gage;

        trailLocalPosition = trailRenderTransform.localPosition;
        // Four bands of 0.25 blend the tint red to yellow to green to cyan to blue; a slope of 4
        // spans each band.
        if (gage < 0.25f)
        {
            addColor_R = 1f;
            addColor_G = gage * 4f;
            addColor_B = 0;
            if (addColor_G >= 1)
            {
                addColor_G = 1;
            }
			
            currentLevel = 0;
        }
        else if(gage < 0.5f)
        {
            // Gauge 0.3 gives red 1 - 0.05 × 4 = 0.8 with full green.
            addColor_R = 1 - ((gage - 0.25f) * 4f);
            addColor_G = 1;
            addColor_B = 0;
            if (addColor_R <= 0)
            {
                addColor_R = 0;
            }
			
            currentLevel = 1;
        }
        else if(gage < 0.75f)
        {
            addColor_R = 0;
            addColor_G = 1;
            addColor_B = 4f * (gage - 0.5f);
            if (addColor_B >= 1)
            {
                addColor_B = 1;
            }
			
            currentLevel = 2;
        }
        else if(gage < 1)
        {
            addColor_R = 0;
            addColor_G = 1 - ((gage - 0.75f) * 4f);
            addColor_B = 1;
            if(addColor_G <= 0)
            {
                addColor_G = 0;
            }
			
            currentLevel = 3;
        }
        else
        {
            // At 1 the tint is fixed and currentLevel is 4, the highest band.
            addColor_R = 0.94f;
            addColor_G = 0;
            addColor_B = 255/255f;
			
            currentLevel = 4;
        }
        trailRender.material.SetColor("_TintColor", new Color(addColor_R,addColor_G,addColor_B));
        // Trail width follows the gauge, from 0 when empty to 0.07 when full.
        trailRender.startWidth = gage * 0.07f;
        trailRenderTransform.localPosition = trailLocalPosition;
        
        if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwMedicines.Ointment.ToString()))
        {
            var count = Singleton<Player>.GetInstance.zwCount[en_zwMedicines.Ointment.ToString()];
            // A full gauge with two Ointments adds twice the base power, so each hit deals three
            // times currentAttackPoint.
            feverAttackPoint = (currentAttackPoint * gage) * (1+0.5f*count);
        }
        else
        {
            // Without Ointment a full gauge doubles slash damage.
            feverAttackPoint = currentAttackPoint * gage;
        }
    }
}
