/*
 * Drives one pooled enemy from spawn to death. InitZombie loads its stats from a string-keyed
 * dictionary, ShowUpZombie raises it out of the ground, and MoveZombie tweens it toward the
 * gunners' line. When that tween completes, its callback StartAttack loops the attack coroutine.
 * Hits arrive through UnderAttackZombie, which applies item bonuses from the player's zwCount
 * table, knockback and the health gauge, and starts Death once health reaches zero. Death moves
 * the enemy from the stage lists into the pool lists, pays the reward and, after the sink,
 * re-inits the object from the dictionary it was set up from.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BigNumbers;

public class Zombie : MonoBehaviour {
	public en_zombieType zombieType;
	public int zombieNumber;

	/// <summary>
	/// Speed loaded from the dictionary; MoveZombie derives moveSpeed from it anew on every call,
	/// so item cuts and the slow never compound.
	/// </summary>
	public float rawSpeed;
	public float moveSpeed;

	public BigNumber attackPoint;
	public BigNumber healthPoint;
	public BigNumber currentHealthPoint;

	/// <summary>
	/// Damage tiers for knockback, checked from third down to first in UnderAttackZombie, so a hit
	/// takes the highest tier it reaches when the values ascend.
	/// </summary>
	public BigNumber firstKnockbackThreshold;
	public BigNumber secondKnockbackThreshold;
	public BigNumber thirdKnockbackThreshold;

	/// <summary>
	/// Multiplies every knockback shift; set from the Injection count in ShowUpZombie, e.g. 3
	/// Injections give 1.3.
	/// </summary>
	private float addKnockbackdistance;

	/// <summary>
	/// Seconds from one attack start to the next; AttackZombieAni waits whatever is left after the
	/// swing clip.
	/// </summary>
	public float attackDelay;

	public enum en_palce {
		pool, stage
	};
	public en_palce zombiePlace;

	public Vector3 zombiePosition;

	public BigNumber zombieGold;
	public bool isBoss;
	public bool isGoldZombie;

	public en_zombieAnimation zombieState;

	public Transform zombieTrans;
	/// <summary>
	/// The dictionary InitZombie last loaded, kept so the death paths can re-init the pooled object
	/// from it; InitZombie also writes full health back into it.
	/// </summary>
	public Dictionary<string, object> saveZombieDict = null;
	public Dictionary<string, object> initZombieDict = null;

	public ZombieUI zombieUICompo;

	public Animation zombieAnim;

	public Transform hitPoint;

	/// <summary>
	/// Ten gauge steps where hpGageArr[i] is i tenths of full health, so index 0 is zero.
	/// </summary>
	public BigNumber[] hpGageArr;

	public bool isKnockback;

	public Gunner targetGunner;
	public Player _player;

	/// <summary>
	/// True during the swing, so a hit reaction does not cut into the attack animation.
	/// </summary>
	private bool isZombieAttackAnim;

	/// <summary>
	/// Two fractions of the walk cycle at which a boss footstep shakes the camera.
	/// </summary>
	private float[] zombieWalkTime;

	/// <summary>
	/// While true, hits still show their damage but take no health.
	/// </summary>
	public bool isImmortal;
	public SoundManager _sound;

	public bool isZombieFrezee;
	public bool isZombieSlow;

	/// <summary>
	/// Cached waits, so the death coroutines allocate none on each use.
	/// </summary>
	private WaitForSeconds _delay_05 = new WaitForSeconds(.5f);
	private WaitForSeconds _delay_10 = new WaitForSeconds(1f);
	private WaitForSeconds _delay_15 = new WaitForSeconds(1.5f);

	void Awake () {
		_player = Singleton<Player>.GetInstance;
		_sound = Singleton<SoundManager>.GetInstance;

		isZombieFrezee = false;
		isZombieSlow = false;

		isImmortal = false;
	}

	/// <summary>
	/// Snapshots this enemy as strings and primitives in the layout InitZombie reads back;
	/// BigNumbers are stored as text and cast back from it.
	/// </summary>
	public Dictionary<string, object> SetSaveZombieDict () {
		// A new dictionary of its own: the field keeps the one this enemy was set up from, which
		// DieZombieAni re-inits the pooled object from and whose healthPoint is still uncut.
		Dictionary<string, object> saveZombieDict = new Dictionary<string, object>();

		saveZombieDict.Add("zombieType", zombieType);
		saveZombieDict.Add("zombieNumber", zombieNumber);

		// Speed comes fresh from stage info for the current day and boss flag, not from rawSpeed.
		saveZombieDict.Add ("moveSpeed", Singleton<StageController>.GetInstance._stageInfo.GetZombieSpeed(Singleton<StageController>.GetInstance.currentDay, zombieType, isBoss));
		
		saveZombieDict.Add("attackPoint", attackPoint.ToString());

		saveZombieDict.Add("healthPoint", this.saveZombieDict["healthPoint"].ToString());
		saveZombieDict.Add("currentHealthPoint", currentHealthPoint.ToString());

		saveZombieDict.Add("firstKnockbackThreshold", firstKnockbackThreshold.ToString());
		saveZombieDict.Add("secondKnockbackThreshold", secondKnockbackThreshold.ToString());
		saveZombieDict.Add("thirdKnockbackThreshold", thirdKnockbackThreshold.ToString());

		saveZombieDict.Add("attackDelay", attackDelay);

		saveZombieDict.Add("zombiePlace", zombiePlace);

		saveZombieDict.Add("zombieGold", zombieGold.ToString());

		saveZombieDict.Add("isBoss", isBoss);
		saveZombieDict.Add("isGoldZombie", isGoldZombie);

		// Stored as x_y_z; InitZombie splits it on the underscore and drops y, placing the enemy
		// on the ground.
		saveZombieDict.Add("zombiePosition", zombieTrans.localPosition.x + "_" + zombieTrans.localPosition.y + "_" + zombieTrans.localPosition.z);

		return saveZombieDict;
	}

	/// <summary>
	/// Loads every stat from the dictionary and sets gauge, scale and item cuts, leaving the enemy
	/// immune. It is called for setup and again from the death paths to restore a pooled object.
	/// </summary>
	public void InitZombie (Dictionary<string, object> zombieDict) {
		zombieUICompo = GetComponent<ZombieUI>();

		zombieType = (en_zombieType)(System.Enum.Parse(typeof(en_zombieType), System.Convert.ToString(zombieDict["zombieType"])));
		zombieNumber = System.Convert.ToInt32(zombieDict["zombieNumber"]);

		rawSpeed = System.Convert.ToSingle (zombieDict ["moveSpeed"]);
		moveSpeed = rawSpeed;
		attackPoint = (BigNumber)(zombieDict["attackPoint"].ToString());

		healthPoint = (BigNumber)(zombieDict["healthPoint"].ToString());
		currentHealthPoint = (BigNumber)(zombieDict["currentHealthPoint"].ToString());

		firstKnockbackThreshold = (BigNumber)(zombieDict["firstKnockbackThreshold"].ToString());
		secondKnockbackThreshold = (BigNumber)(zombieDict["secondKnockbackThreshold"].ToString());
		thirdKnockbackThreshold = (BigNumber)(zombieDict["thirdKnockbackThreshold"].ToString());

		attackDelay = System.Convert.ToSingle(zombieDict["attackDelay"]);

		zombiePlace = (en_palce)(System.Enum.Parse(typeof(en_palce), System.Convert.ToString(zombieDict["zombiePlace"])));

		zombieGold = (BigNumber)(zombieDict["zombieGold"].ToString());

		isBoss = System.Convert.ToBoolean(zombieDict["isBoss"]);
		isGoldZombie = System.Convert.ToBoolean(zombieDict["isGoldZombie"]);

		string[] positionParts = System.Convert.ToString(zombieDict["zombiePosition"]).Split('_');
		zombiePosition = new Vector3(System.Convert.ToSingle(positionParts[0]), 0, System.Convert.ToSingle(positionParts[2]));

		// Thresholds use the health read from the dictionary, before the item cut below: with 1000
		// health they are 0, 100 and so on up to 900.
		hpGageArr = new BigNumber[10];
		for (int i = hpGageArr.Length - 1; i >= 0; i--) {
			hpGageArr[i] = healthPoint * 0.1f * i;
		}

		// A damaged save shows its gauge at once: current 450 of 1000 first passes hpGageArr[4] =
		// 400, giving 0.5.
		if (healthPoint != currentHealthPoint) {
			zombieUICompo.SetVisibleHpGage(true);
			
			for (int i = hpGageArr.Length - 1; i >= 0; i--) {
				if (currentHealthPoint > hpGageArr[i]) {
					zombieUICompo.SetHpGageUI((i + 1) * 0.1f);
					break;
				}
			}
			// Writes full health into the caller's dictionary, which this object keeps, so a later
			// re-init from it starts unhurt.
			zombieDict["currentHealthPoint"] = zombieDict["healthPoint"];
		}
		zombieTrans = transform;
		zombieTrans.localPosition = zombiePosition;

		// Bosses are drawn 2.5 times larger, take no knockback and lose 5% health per Laptop;
		// others lose 5% per Jeans, so 2 Jeans turn 1000 into 900.
		if (isBoss) {
			zombieTrans.localScale = Vector3.one * 2.5f;
			isKnockback = false;
			if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwElectronics.Laptop.ToString())) {
				int count = Singleton<Player>.GetInstance.zwCount[en_zwElectronics.Laptop.ToString()];
				healthPoint = healthPoint * (1 - (0.05f * count));
			}
		} else {
			isKnockback = true;
			if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwCloths.Jeans.ToString())) {
				int count = Singleton<Player>.GetInstance.zwCount[en_zwCloths.Jeans.ToString()];
				healthPoint = healthPoint * (1 - (0.05f * count));
			}
		}
		// The cut lowers current health with it, so a fresh enemy starts at its cut maximum.
		if (currentHealthPoint > healthPoint) {
			currentHealthPoint = healthPoint;
		}

		if (isGoldZombie) {
			zombieTrans.localScale = Vector3.one * 1.3f;
		}

		saveZombieDict = zombieDict;

		zombieAnim = GetComponent<Animation>();

		targetGunner = null;
		// Indexed by the enum value, so the table needs an entry for each type.
		zombieWalkTime = WalkAnimTime.listWalkTime[(int)zombieType];

		// Starts immune to damage; PushBackEnd clears the flag.
		isImmortal = true;
	}

	/// <summary>
	/// Spawn entrance: sinks the enemy 0.3 below its spot and tweens y back to zero after 0.2 s. At
	/// speed 0.2 that takes about 1.5 s; a boss at 0.05 takes about 6 s.
	/// </summary>
	public virtual void ShowUpZombie () {
		GetComponent<SphereCollider>().enabled = false;
		if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwMedicines.Injection.ToString())) {
			int count = Singleton<Player>.GetInstance.zwCount[en_zwMedicines.Injection.ToString()];
			addKnockbackdistance = 1 + 0.1f * count;
		}
		if (isBoss) {
			zombieAnim["walk"].speed = 3f;
		} else {
			zombieAnim["walk"].speed = 4f;
		}
		zombieTrans.localPosition = zombieTrans.localPosition + (Vector3.down * 0.3f);
		zombieAnim.Play(en_zombieAnimation.walk.ToString());

		Vector3 dustPos = zombieTrans.position;
		// Dust goes on the ground plane under the enemy.
		dustPos.y = 0;
		Singleton<EffectPool>.GetInstance.ShowDust(dustPos);
		if (isBoss) {
			iTween.MoveTo(gameObject, iTween.Hash("y", 0, "delay", 0.2f, "speed", 0.05f, "easetype", iTween.EaseType.linear));
		} else {
			iTween.MoveTo(gameObject, iTween.Hash("y", 0, "delay", 0.2f, "speed", 0.2f, "easetype", iTween.EaseType.linear));
		}

		// Walk clip speed follows travel speed so the feet match the motion; this replaces the 3
		// or 4 set above.
		zombieAnim["walk"].speed = moveSpeed * 3.33f;
		_sound.PlaySFX(en_effectSound.se_zombie_spawn);

		if (isBoss) {
			_sound.PlaySFX(zombieUICompo.zombieBubbleSound);
		}

		if (isBoss) {
			Singleton<CameraController>.GetInstance.ShakeCamera(Vector3.one * 0.02f, 4);
		}
	}	

	public void UpdateMoveZombie () {	
		MoveZombie();
	}

	/// <summary>
	/// Restarts the walk toward z_EndPosition, ending in StartAttack; resumes after knockback,
	/// freeze, slow, push-back and the black hole all come back here. A dead or frozen enemy
	/// returns at once, so resumes queued meanwhile do nothing.
	/// </summary>
	public virtual void MoveZombie () {
		if (zombieState == en_zombieAnimation.die) {
			return;
		}

		if (isZombieFrezee) {
			return;
		}

		// Rebuilt from rawSpeed on each call: bosses lose 5% per Cleaner, others 5% per Cap, e.g.
		// rawSpeed 0.2 with 2 Caps gives 0.18, and 0.09 when slowed.
		if (isBoss) {
			if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwElectronics.Cleaner.ToString())) {
				int count = Singleton<Player>.GetInstance.zwCount[en_zwElectronics.Cleaner.ToString()];
				moveSpeed = rawSpeed * (1 - (0.05f * count));
			} else {
				moveSpeed = rawSpeed;
			}
		} else {
			if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwCloths.Cap.ToString())) {
				int count = Singleton<Player>.GetInstance.zwCount[en_zwCloths.Cap.ToString()];
				moveSpeed = rawSpeed * (1 - (0.05f * count));
			} else {
				moveSpeed = rawSpeed;
			}
		}

		if (isZombieSlow && !isBoss) {
			moveSpeed *= 0.5f;
		}

		// Clip speed tracks travel speed times advenceSpeed, the same factor the tween uses below.
		zombieAnim["walk"].speed = moveSpeed * QuickZombieButton.advenceSpeed * 3.33f;

		zombieState = en_zombieAnimation.walk;
		PlayAnimation(zombieState);

		// Stops the running tween first, so a new MoveTo never runs beside an old one.
		iTween.Stop(gameObject);

		// Without a live target, pick the nearest gunner and steer sideways toward it; with one,
		// keep x and walk straight on.
		if (targetGunner == null || targetGunner.status == en_gunnerStatus.groggy) {
			iTween.MoveTo(gameObject, iTween.Hash("x", GetTargetGunnerPosX(), "z", ConfigGame.z_EndPosition, "speed", moveSpeed * QuickZombieButton.advenceSpeed, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "StartAttack"));
		} else {
			iTween.MoveTo(gameObject, iTween.Hash("z", ConfigGame.z_EndPosition, "speed", moveSpeed * QuickZombieButton.advenceSpeed, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "StartAttack"));
		}
	}

	/// <summary>
	/// Returns the x to walk to and sets targetGunner to the nearest non-groggy gunner by x
	/// distance. If there is none, it keeps the current x and leaves targetGunner as it was.
	/// </summary>
	float GetTargetGunnerPosX () {
		float xPos = zombieTrans.position.x;

		
		float targetPos = xPos;
		float zombieMinDistance = 0;
		float distance = 0;

		for (int i = 0; i < Singleton<Player>.GetInstance.listGunner.Count; i++) {
			if (Singleton<Player>.GetInstance.listGunner[i].status != en_gunnerStatus.groggy) {
				if (xPos < Singleton<Player>.GetInstance.listGunner[i].gunnerTransform.position.x) {
					distance = Singleton<Player>.GetInstance.listGunner[i].gunnerTransform.position.x - xPos;
				} else {
					distance = xPos - Singleton<Player>.GetInstance.listGunner[i].gunnerTransform.position.x;
				}

				// A zero minimum marks that no gunner has been taken yet.
				if (zombieMinDistance == 0) {
					targetPos = Singleton<Player>.GetInstance.listGunner[i].gunnerTransform.position.x;
					targetGunner = Singleton<Player>.GetInstance.listGunner[i];
					zombieMinDistance = distance;
				} else {
					if (distance < zombieMinDistance) {
						targetPos = Singleton<Player>.GetInstance.listGunner[i].gunnerTransform.position.x;
						targetGunner = Singleton<Player>.GetInstance.listGunner[i];
						zombieMinDistance = distance;
					}
				}
			}
		}

		// Jitter of up to 0.14 either side, then clamp to ±0.65: a gunner at 0.6 gives 0.46 to
		// 0.74, cut to at most 0.65.
		float offsetPos = UnityEngine.Random.Range(targetPos - 0.14f, targetPos + 0.14f);
		
		return Mathf.Clamp(offsetPos, -.65f, .65f);
	}

	/// <summary>
	/// Pulls the enemy to the hole's x and z in world space; on arrival, MoveZombie resumes the
	/// walk.
	/// </summary>
	public void FallInBlackhole (Vector3 holePosition) {
		iTween.Stop(base.gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("x", holePosition.x, "z", holePosition.z, "speed", 0.3f, "oncomplete", "MoveZombie"));
	}

	/// <summary>
	/// Restarting the walk applies the halving at once. The guard makes repeated calls harmless,
	/// and CancelInvoke drops a queued knockback resume that would restart the walk again.
	/// </summary>
	public void SlowZombie () {
		if (isZombieSlow) {
			return;
		}

		isZombieSlow = true;
		CancelInvoke("MoveZombie");
		MoveZombie();
	}

	/// <summary>
	/// Has no guard, so calling it on an unslowed enemy just restarts its walk.
	/// </summary>
	public void EndSlowZombie () {
		isZombieSlow = false;
		CancelInvoke("MoveZombie");
		MoveZombie();
	}

	/// <summary>
	/// Halts tween and clip for frezeeTime seconds; knockback is skipped while frozen.
	/// </summary>
	public void Frezee (float frezeeTime) {
		iTween.Stop(gameObject);
		isZombieFrezee = true;
		
		zombieAnim.Stop();
		// Footsteps would restart the walk; FrezeeEnd's MoveZombie starts them again.
		StopCoroutine("ShakeZombieFootprint");
		Invoke("FrezeeEnd", frezeeTime);
	}

	void FrezeeEnd () {
		isZombieFrezee = false;
		CancelInvoke("MoveZombie");
		MoveZombie();
	}

	/// <summary>
	/// The enemy is immune while pushed back by distance along local z. After one second,
	/// PushBackEnd lifts the immunity and resumes the walk.
	/// </summary>
	public void PushBackZombie (float distance) {
		iTween.Stop(gameObject);
		isImmortal = true;
		iTween.MoveBy(gameObject, iTween.Hash("z", -distance, "islocal", true));
		Invoke("PushBackEnd", 1);
	}

	void PushBackEnd () {
		isImmortal = false;
		CancelInvoke("MoveZombie");
		MoveZombie();
	}
	
	/// <summary>
	/// Applies one hit and returns true only when that hit kills; a dead enemy ignores hits and
	/// returns false. The miss and Smartphone rules apply only to gunner or finger hits.
	/// </summary>
	public virtual bool UnderAttackZombie (Gunner gunner, BigNumber damage, en_shotType shotType, bool isFinger = false) {
		if (zombieState != en_zombieAnimation.die) {
			if (gunner != null || isFinger) {
				if (shotType == en_shotType.missShot) {
					damage = 0;
					Singleton<EffectPool>.GetInstance.MissShot((Camera.main.WorldToScreenPoint(zombieTrans.position + Vector3.up * 0.3f) - ConfigGame.screenWidthOffset) * ConfigGame.heightOffset);
				}
				
				// Bosses take 15% more per Smartphone, e.g. 2 turn 100 into 130.
				if (isBoss && Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwElectronics.Smartphone.ToString())) {
					int count = Singleton<Player>.GetInstance.zwCount[en_zwElectronics.Smartphone.ToString()];
					damage = damage * (1 + (0.15f * count));
				}
			}

			if (currentHealthPoint > 0) {
				if (shotType == en_shotType.cirticalShot) {
					_sound.PlaySFX(en_effectSound.se_gunner_headshot);

					// Each Refrigerator adds 200% to boss headshots: 100 with one becomes 300, or
					// 345 if one Smartphone already made it 115.
					if (isBoss && Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwElectronics.Refrigerator.ToString())) {
						int count = Singleton<Player>.GetInstance.zwCount[en_zwElectronics.Refrigerator.ToString()];
						damage = damage * (1 + (2f * count));
					}

					Singleton<EffectPool>.GetInstance.ShowHeadShot((Camera.main.WorldToScreenPoint(zombieTrans.position + Vector3.up * 0.3f) - ConfigGame.screenWidthOffset) * ConfigGame.heightOffset, Singleton<GameUtil>.GetInstance.GetNumberFormat(damage));
					Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.headshotCount, 1);
				}
				
				// An immune enemy still shows the damage label below but keeps its health.
				if (!isImmortal)
					currentHealthPoint -= damage;
				
				zombieUICompo.ShowDamageLabel(damage);

				// Knockback applies only to non-bosses that are neither immune nor frozen; the
				// tween is stopped even when damage stays below every tier.
				if (isKnockback && !isImmortal && !isZombieFrezee) {
					float knockbackTime = 0f;
					iTween.Stop(base.gameObject);
					// Highest tier first: with thresholds 10, 50 and 100, a hit of 60 shifts 0.06
					// times the Injection factor and pauses 1 s. Below 10 there is no shift and
					// the pause is 0, so the walk restarts straight away.
					if (damage >= thirdKnockbackThreshold) {
						zombieTrans.localPosition = zombieTrans.localPosition + ((Vector3.forward * 0.1f) * addKnockbackdistance);
						knockbackTime = 1.5f;
					} else if (damage >= secondKnockbackThreshold) {
						zombieTrans.localPosition = zombieTrans.localPosition + ((Vector3.forward * 0.06f) * addKnockbackdistance);
						knockbackTime = 1f;
					} else if (damage >= firstKnockbackThreshold) {
						zombieTrans.localPosition = zombieTrans.localPosition + ((Vector3.forward * 0.03f) * addKnockbackdistance);
						knockbackTime = 0.5f;
					}

					// Keeps only one pending resume.
					CancelInvoke("MoveZombie");
					Invoke("MoveZombie", knockbackTime);

					// Restarts the hit reaction so repeated hits replay it from the start.
					StopCoroutine("UnderAttackZombieAni");
					StartCoroutine("UnderAttackZombieAni");
				}

				// Shows the first tenth step that health exceeds; at or below zero no step
				// matches, and Death then sets the gauge to 0.
				for (int i = hpGageArr.Length - 1; i >= 0; i--) {
					if (currentHealthPoint > hpGageArr[i]) {
						zombieUICompo.SetHpGageUI((i + 1) * 0.1f);
						break;
					}
				}

				if (currentHealthPoint <= 0) {
					StartCoroutine(Death (gunner, isFinger));
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Runs up to its one yield in the same frame as the killing hit, so by the time
	/// UnderAttackZombie returns true the enemy is marked dead, moved in the lists and paid out.
	/// </summary>
	public IEnumerator Death (Gunner gunner = null, bool isFinger = false) {
		zombieState = en_zombieAnimation.die;

		// Swaps the enemy from ZombieController's stage lists into ZombiePool's lists, keeping the
		// Transform and component lists of each pair in step.
		Singleton<ZombiePool>.GetInstance.ListPoolZombies.Add(zombieTrans);
		Singleton<ZombieController>.GetInstance.ListStageZombies.Remove(zombieTrans);
		Singleton<ZombiePool>.GetInstance.ListPoolZombieCompo.Add(this);
		Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.Remove(this);

		GetComponent<SphereCollider>().enabled = false;
		zombieUICompo.SetHpGageUI(0f);

		CancelInvoke("MoveZombie");
		// A swing still waiting to land must not hurt the gunner after death.
		StopCoroutine("AttackZombieAni");
		isZombieAttackAnim = false;
		PlayAnimation(zombieState);

		_sound.PlaySFX(en_effectSound.se_zombie_die);

		if (!isBoss) {
			// The death animations are skipped on an inactive object, since StartCoroutine cannot
			// run on one.
			if (gameObject.activeInHierarchy) {
				StartCoroutine(DieZombieAni());
			}
		} else {
			if (gameObject.activeInHierarchy) {
				// A boss is pooled by DieBossZombieDestroy, not here.
				DieBossZombieAni();
				Singleton<StageController>.GetInstance.BossKill();
			}
		}

		if (isGoldZombie) {
			Singleton<EffectPool>.GetInstance.ShowGoldBlood(hitPoint.position);
			Singleton<EffectPool>.GetInstance.ShowGroundGoldBlood(zombieTrans.position);
		} else {
			Singleton<EffectPool>.GetInstance.ShowDeathBlood(hitPoint.position);
			Singleton<EffectPool>.GetInstance.ShowGroundBlood(zombieTrans.position);
		}

		zombieUICompo.StopAllCoroutines();

		Compensation(gunner, isFinger);
		_player.UpdateZombieLibrary(zombieType, zombieNumber);

		Singleton<StageController>.GetInstance.KillZombie();

		// Freeze and slow flags are cleared because the pooled object is reused and InitZombie
		// does not reset them.
		Singleton<IcePool>.GetInstance.BreakIce(this);
		isZombieFrezee = false;
		isZombieSlow = false;

		Singleton<EffectPool>.GetInstance.ShowCoinEff(hitPoint.position);

		// The money sound trails the coin effect by half a second.
		yield return _delay_05;
		_sound.PlaySFX(en_effectSound.se_money_drop);
	}

	/// <summary>
	/// Pays for the kill: a gold enemy gives a collection piece while the set is incomplete and no
	/// gold, and a boss gets nothing here. Others give gold and a chance at a scratch card.
	/// </summary>
	public void Compensation (Gunner gunner, bool isFinger) {
		if (isGoldZombie) {
			if (_player.goldZombieCollection != en_goldZombie.All) {
				_player.AddGoldZombiePiece((Camera.main.WorldToScreenPoint(zombieTrans.position + Vector3.up * -0.75f) - ConfigGame.screenWidthOffset) * ConfigGame.heightOffset);
				_sound.PlaySFX(en_effectSound.se_item_get);
			}
		} else {
			if (!isBoss) {
				if (gunner != null) {
					// Fever kills with Pizza pay 20% more per Pizza; the extra is not kept in
					// zombieGold.
					if (gunner.isFeverTime && Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwFoods.Pizza.ToString())) {
                        _player.AddGold(zombieGold * (1 + (0.2f * Singleton<Player>.GetInstance.zwCount[en_zwFoods.Pizza.ToString()])), false);
					} else {
						_player.AddGold(zombieGold, false);
					}
				} else {
					if (isFinger) {
						if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwMedicines.Band.ToString())) {
							int count = Singleton<Player>.GetInstance.zwCount[en_zwMedicines.Band.ToString()];
							// Unlike the Pizza bonus, the Band bonus is written into zombieGold
							// itself, e.g. 2 Bands turn 100 into 120; InitZombie restores the
							// saved value.
							zombieGold = zombieGold * (1 + (0.1f * count));
							_player.AddGold(zombieGold, false);
						} else {
							_player.AddGold(zombieGold, false);
						}
					} else {
                        _player.AddGold(zombieGold, false);
					}
				}

				if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwAccessorys.Bag.ToString())) {
					int count = Singleton<Player>.GetInstance.zwCount[en_zwAccessorys.Bag.ToString()];
					// Comparing Range(0, 10000) with probability × 100 reads
					// scratchCardProbability as a percent: 2 gives 200 in 10000, or 2%, and 2 Bags
					// raise that by half to 3%.
					if (UnityEngine.Random.Range(0, 10000) < ConfigGame.scratchCardProbability * 100f * (1 + 0.25f * count)) {
						_player.ProductionAddScratchCard((Camera.main.WorldToScreenPoint(zombieTrans.position + Vector3.up * -0.75f) - ConfigGame.screenWidthOffset) * ConfigGame.heightOffset);
						_sound.PlaySFX(en_effectSound.se_item_get);
					}
				} else {
					if (UnityEngine.Random.Range(0, 10000) < ConfigGame.scratchCardProbability * 100f) {
						_player.ProductionAddScratchCard((Camera.main.WorldToScreenPoint(zombieTrans.position + Vector3.up * -0.75f) - ConfigGame.screenWidthOffset) * ConfigGame.heightOffset);
						_sound.PlaySFX(en_effectSound.se_item_get);
					}
				}
			}
		}
	}

	/// <summary>
	/// Swings if the target can still fight; otherwise it retries the walk in 1 s, which re-picks a
	/// target because this one is null or groggy.
	/// </summary>
	public void StartAttack () {
		if (targetGunner != null && targetGunner.status != en_gunnerStatus.groggy) {
			// Stopping first keeps only one attack loop running.
			StopCoroutine("AttackZombieAni");
			StartCoroutine("AttackZombieAni");
		} else {
			CancelInvoke("MoveZombie");
			Invoke("MoveZombie", 1);
		}
	}

	/// <summary>
	/// Clip names match the enum names. Footstep shakes stop on every change and restart only for a
	/// walking boss, and only while the object is active.
	/// </summary>
	public void PlayAnimation (en_zombieAnimation anim) {
		zombieAnim.Stop();
		zombieAnim.Play(anim.ToString());
		StopCoroutine("ShakeZombieFootprint");
		if (isBoss == true) {
			if (anim == en_zombieAnimation.walk) {
				if (gameObject.activeInHierarchy) {
					StartCoroutine("ShakeZombieFootprint");
				}
			}
		}
	}

	/// <summary>
	/// Plays two boss footfalls per walk cycle: a clip of length 2 at speed 0.5 makes a 4 s cycle,
	/// and fractions 0.25 and 0.75 shake at 1 s and 3 s. After the last second it replays the walk
	/// through PlayAnimation, which restarts this coroutine in step with the clip.
	/// </summary>
	IEnumerator ShakeZombieFootprint () {
		float walkLength = zombieAnim[en_zombieAnimation.walk.ToString()].length / zombieAnim[en_zombieAnimation.walk.ToString()].speed;
		float firstStep = zombieWalkTime[0] * walkLength;
		float secondStop = zombieWalkTime[1] * walkLength;

		yield return new WaitForSeconds(firstStep);
		Singleton<CameraController>.GetInstance.ShakeCamera(Vector3.one * 0.02f, 0.2f);
		_sound.PlaySFX(en_effectSound.se_bossWalk);

		yield return new WaitForSeconds(secondStop - firstStep);
		Singleton<CameraController>.GetInstance.ShakeCamera(Vector3.one * 0.02f, 0.2f);
		_sound.PlaySFX(en_effectSound.se_bossWalk);


		yield return new WaitForSeconds(walkLength - secondStop);
		PlayAnimation(en_zombieAnimation.walk);
	}

	/// <summary>
	/// One attack cycle: halves the swing clip speed, so a 1 s clip takes 2 s, and hits when the
	/// clip ends. It then waits out the rest of attackDelay and calls StartAttack, which loops
	/// while the target stands. A dead enemy does nothing.
	/// </summary>
	public IEnumerator AttackZombieAni () {
		if (zombieState != en_zombieAnimation.die) {
			isZombieAttackAnim = true;

			zombieAnim[en_zombieAnimation.attack.ToString()].speed = 0.5f;
			float attackTime = zombieAnim[en_zombieAnimation.attack.ToString()].length / zombieAnim[en_zombieAnimation.attack.ToString()].speed;

			zombieState = en_zombieAnimation.attack;
			PlayAnimation(zombieState);

			yield return new WaitForSeconds(attackTime);

			// A boss hits every gunner still standing; others hit only their target, 15% less per
			// Tshirt.
			if (isBoss) {
				for (int i = 0; i < Singleton<Player>.GetInstance.listGunner.Count; i++) {
					if (Singleton<Player>.GetInstance.listGunner[i].status != en_gunnerStatus.groggy) {
						Singleton<Player>.GetInstance.listGunner[i].UnderAttack(attackPoint, this);
					}
				}
			} else {
				if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwCloths.Tshirt.ToString())) {
					int count = Singleton<Player>.GetInstance.zwCount[en_zwCloths.Tshirt.ToString()];
					targetGunner.UnderAttack(attackPoint * (1 - (0.15f * count)), this);
				} else {
					targetGunner.UnderAttack(attackPoint, this);
				}
			}

			isZombieAttackAnim = false;

			// With attackDelay 3 and a 2 s swing, this waits 1 s.
			yield return new WaitForSeconds(attackDelay - attackTime);
			StartAttack();
		}
	}
	
	/// <summary>
	/// Hit reaction, skipped mid-swing and for bosses; after the clip it goes back to walking
	/// unless the enemy died or began attacking meanwhile.
	/// </summary>
	public IEnumerator UnderAttackZombieAni () {
		if (!isZombieAttackAnim && isKnockback) {
			zombieState = en_zombieAnimation.underAttack;
			PlayAnimation(zombieState);
			
			yield return new WaitForSeconds(zombieAnim[en_zombieAnimation.underAttack.ToString()].length);
			
			if (currentHealthPoint > 0 && zombieState != en_zombieAnimation.attack) {
				zombieState = en_zombieAnimation.walk;
				PlayAnimation(zombieState);
			}
		}
	}

	/// <summary>
	/// Non-boss death: drops any tween and resets the gauge for reuse, then lies still for 1.5 s. A
	/// 1-unit sink at speed 0.05 starts and is stopped after 1 s; stats are restored from the saved
	/// dictionary and the object is parked inactive under its type's pool node.
	/// </summary>
	public IEnumerator DieZombieAni () {
		Destroy(GetComponent<iTween>());
		zombieUICompo.SetVisibleHpGage(false);
		zombieUICompo.SetHpGageUI(1);

		yield return _delay_15;
		iTween.MoveBy(gameObject, iTween.Hash("y", -1, "speed", 0.05f, "easetype", iTween.EaseType.linear));
		
		yield return _delay_10;
		iTween.Stop(gameObject);
		InitZombie(saveZombieDict);
		gameObject.SetActive(false);
		
		zombieTrans.parent = Singleton<ZombiePool>.GetInstance.transformPool.GetChild((int)zombieType);
		zombiePlace = Zombie.en_palce.pool;
		// Resets the 1.3 gold scale that InitZombie just applied.
		zombieTrans.localScale = Vector3.one;
	}

	/// <summary>
	/// Boss death keeps the body in place: tweens stop and the gauge is hidden and reset.
	/// </summary>
	public void DieBossZombieAni () {
		Destroy(GetComponent<iTween>());
		zombieUICompo.SetVisibleHpGage(false);
		zombieUICompo.SetHpGageUI(1);
	}

	/// <summary>
	/// Boss counterpart of the end of DieZombieAni; it leaves the scale as InitZombie sets it.
	/// </summary>
	public void DieBossZombieDestroy () {
		InitZombie(saveZombieDict);
		gameObject.SetActive(false);
		
		transform.parent = Singleton<ZombiePool>.GetInstance.transformPool.GetChild((int)zombieType);
		zombiePlace = Zombie.en_palce.pool;
	}
}
