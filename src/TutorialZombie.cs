/*
 * A tutorial zombie with fixed stats that rises from the ground, walks forward, takes hits and
 * dies. ShowUpZombie starts the sequence, and its iTween completion calls MoveZombie by name.
 * UnderAttackZombie lowers HP, updates the ten-step HP bar and starts Death at zero, which tells
 * the TutorialManager and destroys the object. InitTutorialZombie must run before the first hit so
 * the HP values and hpGageArr exist.
 */
using UnityEngine;
using System.Collections;

// 게임모드에서 일반좀비와 비슷한 움직임의 튜토리얼 좀비.좀비를 죽이면 튜토리얼 종료됨.
public class TutorialZombie : MonoBehaviour 
{
    /// <summary>
    /// PlayAnimation plays clips by these member names, so the Animation clips must use the same
    /// names.
    /// </summary>
    public enum en_zombieAnimation
    {
        walk,
        attack,
        underAttack,
        die
    }

    public float moveSpeed;
    public BigNumbers.BigNumber attackPoint;
    public BigNumbers.BigNumber healthPoint;
    public BigNumbers.BigNumber currentHealthPoint;
    public BigNumbers.BigNumber zombieGold;
    
    public en_zombieAnimation zombieState;
    public Transform zombieTrans; 
    public ZombieUI zombieUICompo; // 좀비 말풍선.
    public Animation zombieAnim; // 좀비 애니메이션 변경.
    
    public Transform hitPoint;

    /// <summary>
    /// HP bar thresholds: with 3 HP, entry i is 0.3 × i, running from 0 to 2.7.
    /// </summary>
    BigNumbers.BigNumber[] hpGageArr;
    
    // kill tutorial zombie.
    public void InitTutorialZombie ()
    {
        moveSpeed = 0.5f;
        attackPoint = 1;            // 튜토리얼 좀비는 플레이어를 공격하지는 않음.
        healthPoint = 3;            // 튜토리얼 좀비는 미션 수행에 의해 사용자가 바로 죽임.
        currentHealthPoint = healthPoint;
        zombieGold = 50;

        zombieState = en_zombieAnimation.die;
        
        // 피통
        hpGageArr = new BigNumbers.BigNumber[10];

        for (int i = hpGageArr.Length - 1; i >= 0; i--)
        {
            hpGageArr[i] = healthPoint * 0.1f * i;
        }
    }

    
    // 좀비 등장
    public void ShowUpZombie ()
    {
        //좀비 올라오면 콜리젼 비활성화.
        GetComponent<SphereCollider>().enabled = false;
        
        // Starts 0.3 below its spot before rising. The collider stays off until MoveZombie turns
        // it on.
        zombieTrans.localPosition += Vector3.down * 0.3f;
        
        // idle애니메이션이 없어서 우선은 walk 애니메이션으로 대체.
        zombieAnim.Play(en_zombieAnimation.walk.ToString());
        
        Vector3 showUpZombieDustPos = zombieTrans.position;
        
        showUpZombieDustPos.y = 0f;
        
        Singleton<EffectPool>.GetInstance.ShowDust(showUpZombieDustPos);

        // The "oncomplete" key makes iTween call MoveZombie on this object once it reaches y 0.
        iTween.MoveTo(gameObject,
                      iTween.Hash("y", 0,
                                  "delay", 0.2f,
                                  "speed", 0.2f,
                                  "easetype", iTween.EaseType.linear,
                                  "oncomplete", "MoveZombie"));
    }
    
    // 이동함수.
    public void MoveZombie()
    {
        zombieState = en_zombieAnimation.walk;
        
        PlayAnimation(zombieState);
        
        // Walks in local space to x 0, z 3 at moveSpeed. Death halts this tween with iTween.Stop.
        iTween.MoveTo(gameObject,
                      iTween.Hash("x", 0,
                                  "z", 3,
                                  "speed", moveSpeed,
                                  "islocal", true,
                                  "easetype", iTween.EaseType.linear));
        
        //이동 후에 콜리젼 활성화.
        GetComponent<SphereCollider>().enabled = true;
    }

    //공격받았을 때 체력을 수정해서 죽을때가 되었는지 판단하는 기능.
    public bool UnderAttackZombie(BigNumbers.BigNumber damage)
    {
        // Hits after HP reaches 0 are ignored and return false, so true comes back once, on the
        // killing hit.
        if (currentHealthPoint > 0)
        {
            currentHealthPoint -= damage;
            
            zombieUICompo.ShowDamageLabel(damage);
            
            // Stopping and starting by name restarts the hit animation on each hit instead of
            // stacking copies.
            StopCoroutine("UnderAttackZombieAni");
            
            StartCoroutine("UnderAttackZombieAni");

            if (currentHealthPoint <= 0)
            {
                StartCoroutine(Death());
                
                return true;
            }
            else
            {
                // hp바 갱신
                for (int i = hpGageArr.Length - 1; i >= 0; i--)
                {
                    // Picks the highest threshold still below current HP. 3 HP minus 1 leaves 2,
                    // which passes 1.8 (i = 6) but not 2.1, so the bar shows 0.6.
                    if (currentHealthPoint > hpGageArr[i])
                    {
                        zombieUICompo.SetHpGageUI(i * 0.1f);
                        break;
                    }
                }
            }
        }
        
        return false;
    }

    //좀비의 죽는 연출.
    public IEnumerator Death()
    {
        //일단 죽으면 콜리젼 비활성화
        GetComponent<SphereCollider>().enabled = false;
        
        //부드럽게 움직임 바꾸기.
        zombieState = en_zombieAnimation.die;

        PlayAnimation(zombieState);
        
        //hp바 비활성화
        zombieUICompo.SetVisibleHpGage(false);

        //체액처리.
        Singleton<EffectPool>.GetInstance.ShowDeathBlood(hitPoint.position);
        Singleton<EffectPool>.GetInstance.ShowGroundBlood(zombieTrans.position);

        //골드이펙트
        Singleton<EffectPool>.GetInstance.ShowCoinEff(hitPoint.position);
        
        //튜토매니저 활성화.
        GameObject.Find("TutorialManager").GetComponent<TutorialManager>().TutorialZombieDie();

        // Stops the walk tween before the sinking move. The object is destroyed 3 seconds after
        // Death starts.
        iTween.Stop(gameObject);
        yield return new WaitForSeconds(1.5f);
        
        //밑으로 살짝 이동하면서 없어지기.
        iTween.MoveBy(gameObject, iTween.Hash("y", -1,
                                              "speed", 0.05f,
                                              "easetype", iTween.EaseType.linear));
        
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
    
    //좀비 공격각도로 움직였다가 본위치로 돌아오기.
    public IEnumerator UnderAttackZombieAni()
    {
        zombieState = en_zombieAnimation.underAttack;
        
        PlayAnimation(zombieState);

        // Waits for the hit clip's length, then goes back to walking only if still alive and not
        // attacking.
        yield return new WaitForSeconds(zombieAnim[en_zombieAnimation.underAttack.ToString()].length);
        
        if (currentHealthPoint > 0 && zombieState != en_zombieAnimation.attack)  //Attack하는 중일땐 하지마라.
        {
            zombieState = en_zombieAnimation.walk;
            PlayAnimation(zombieState);
        }
    }
    
    //Animation 컴포넌트 동작 기능.
    public void PlayAnimation(en_zombieAnimation anim)
    {
        //상황판단 정확하게 하도록.
        zombieAnim.Stop();
        // The clip is found by the enum member's name, for example "underAttack".
        zombieAnim.Play(anim.ToString());
        
    }
}
