/*
 * Drives one pooled citizen in the bonus stage. The manager places it through InitCitizen, and
 * StartRun tweens it along its local z axis to zero while the walk clip plays. When the tween
 * completes, it deactivates itself and is reparented into the citizen pool for reuse.
 */
using UnityEngine;
using BigNumbers;
using static StaticSet;

public class BonusCitizen : MonoBehaviour {
	public en_citizen citizenType;
	public en_citizenState citizemState;
	public Animation zombieAnim;
	public SphereCollider collider;
	
	float runSpeed;
	Vector3 spwanPos;
	
	BonusManager manager;
	SoundManager _sound;
	
	void Awake()
	{
		manager = Singleton<BonusManager>.GetInstance;
		_sound = Singleton<SoundManager>.GetInstance;
	}
	
	
	public void InitCitizen(Vector3 spwanPos, float speed)
	{
		this.spwanPos = spwanPos;
		this.runSpeed = speed;
	}
	
	public void StartRun()
	{
		// The tween takes a speed in units per second, not a duration. On completion iTween calls
		// FinishRun by name, so that method name must not change.
		iTween.MoveTo(gameObject, iTween.Hash("z", 0, "speed", runSpeed, "islocal", true
			,"easetype", iTween.EaseType.linear, "oncomplete" , "FinishRun"));
		citizemState = en_citizenState.walk;
		PlayAnimation(citizemState);
	}
	
	void FinishRun()
	{
		iTween.Stop(gameObject);
		gameObject.SetActive(false);
		manager.citicenPool.PushCitizenPool(transform);
	}
	
	public void UnderAttack()
	{
	}
	
	void Die()
	{
		iTween.Stop(this.gameObject);
		gameObject.SetActive(false);
		manager.citicenPool.PushCitizenPool(transform);
	}
	
	public void PlayAnimation(en_citizenState animName)
	{
		zombieAnim.Stop();
		// The clip name is the enum member's name, so every en_citizenState value needs a clip of
		// exactly that name.
		zombieAnim.Play(animName.ToString());
	}
}
