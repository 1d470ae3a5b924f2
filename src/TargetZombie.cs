/*
 * Runs a target zombie that walks, takes damage and pays gold when it is killed. InitTargetZombie
 * places it at a random x and z within ConfigGame limits, stores its gold and HP, builds ten
 * HP-gauge thresholds and activates it; MoveZombie then walks it along local z by iTween.
 * UnderAttackZombie subtracts damage and redraws the gauge, and at zero HP or below starts
 * DieTargetZombie. That coroutine removes the zombie from ZombieController's shared stage lists,
 * pays the gold, plays the death clip and returns the object to TargetZombiePool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TargetZombie : Zombie
{
    private float animLength;
    WaitForSeconds waitSec;
    private float targetZombieMoveSpeed = 1.5f;

    List<Transform> listTrans;
    List<Zombie> listCompo;

    BigNumbers.BigNumber _gold;
    BigNumbers.BigNumber _hp;

	// Use this for initialization
    void Start()
    {
        listTrans = ZombieController.GetInstance.ListStageZombies;
        listCompo = ZombieController.GetInstance.ListStageZombiesCompo;

        animLength = zombieAnim["die"].length;
        // DieTargetZombie waits this long before pooling: the die clip's length plus one second.
        waitSec = new WaitForSeconds(animLength + 1);
    }

    public void InitTargetZombie(BigNumbers.BigNumber gold, BigNumbers.BigNumber hp)
    {
        // state setting
        zombieState = en_zombieAnimation.walk;
        float xPosition = Random.Range(-ConfigGame.x_maxPosition, ConfigGame.x_maxPosition);
        float zPosition = Random.Range(-ConfigGame.z_randPosition, ConfigGame.z_randPosition);
        this.transform.localPosition = new Vector3(xPosition, 0f, zPosition);

        _gold = gold;
        // Gold is floored at 1, so a kill pays something even when the input is zero or negative.
        if (_gold <= 1) _gold = 1;

        _hp = hp;

        hpGageArr = new BigNumbers.BigNumber[10];
        // Thresholds are _hp × 0.1 × i, so an HP of 1000 gives 0, 100, …, 900; index 0 is always
        // zero.
        for (int i = hpGageArr.Length-1; i >= 0; i--)
        {
            hpGageArr[i] = _hp * 0.1f * i;
        }
        zombieUICompo.SetHpGageUI(1);
        this.gameObject.SetActive(true);
    }

    public override void MoveZombie()
    {
        ZombieAnim(false);
        // iTween calls ArrivedTarget by name when the move to a z between -3 and -3.8 finishes.
        iTween.MoveTo(this.gameObject, iTween.Hash("z", Random.Range(-3f, -3.8f), "delay", 0.3f, "speed", targetZombieMoveSpeed, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "ArrivedTarget"));
    }

    void ArrivedTarget()
    {
        iTween.Stop(this.gameObject);
    }

    public override bool UnderAttackZombie(Gunner gunner, BigNumbers.BigNumber damage, en_shotType shotType, bool isFinger = false)
    {
        if (zombieState != en_zombieAnimation.die)
        {
            _hp -= damage;
            zombieUICompo.ShowDamageLabel(damage);
            // Scans from the top for the first threshold the HP still exceeds; with an HP of 1000
            // hit down to 350, the scan stops at i = 3 and shows 0.4. At 0 or below nothing
            // matches and the gauge is left unchanged.
            for (int i = hpGageArr.Length - 1; i >= 0; i--)
            {
                if(_hp > hpGageArr[i])
                {
                    zombieUICompo.SetHpGageUI((i + 1) * 0.1f);
                    break;
                }
                    
            }

            if (_hp <= 0)
            {
                // The coroutine needs an active object; true is still returned when the object is
                // inactive and no death sequence runs.
                if (this.gameObject.activeInHierarchy)
                {
                    StartCoroutine(DieTargetZombie());
                }
                return true;
            }
        }
        return false;        
    }

    IEnumerator DieTargetZombie()
    {
        if (zombieState != en_zombieAnimation.die)
        {
            listTrans.Remove(zombieTrans);
            listCompo.Remove(this);
            zombieState = en_zombieAnimation.die;
            iTween.Stop(this.gameObject);
            zombieUICompo.SetHpGageUI(0f);
            zombieUICompo.SetVisibleHpGage(false);
            EffectPool.GetInstance.ShowCoinEff(hitPoint.position);
            _sound.PlaySFX(en_effectSound.se_money_drop);
            _player.AddGold(_gold, false);
            ZombieAnim(true);
            yield return waitSec;

            TargetZombiePool.GetInstance.PushObject(this.gameObject);
        }
    }

    void ZombieAnim(bool isDieAnim)
    {
        zombieAnim.Stop();
        if (!isDieAnim)
        {
            // Walking reuses the die clip, played backwards at -0.3 speed from 0.05 s; dying plays
            // it forward at 0.3.
            zombieAnim["die"].time = 0.05f;
        }

        zombieAnim["die"].speed = isDieAnim ? 0.3f : -0.3f;
        zombieAnim.Play("die");
    }
}
