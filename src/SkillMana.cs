/*
 * Tracks the player's skill mana. InitMana derives the maximum and the per-tick regeneration from
 * the player's upgrade levels, resets the pool to zero and starts a coroutine that adds mana once
 * per second up to the cap. UseMana, SetCurentMana, UpgradeMaxMana and each regeneration tick push
 * the new values to ManaController.
 */
using UnityEngine;
using System.Collections;

public class SkillMana : Singleton<SkillMana>
{
	private float maxMana;
	private float currentMana;
	private float manaRegenInterval;
	private float manaRegenAmount;

	private int maxManaLevel;
	private int manaRegenLevel;
	public ManaController manaUIControl;
	Player player;

	void Awake ()
	{
		manaUIControl = GetComponent<ManaController> ();
		player = Player.GetInstance;		
	}

	public void InitMana ()
	{
		maxManaLevel = Player.GetInstance.maxManaLevel;
		manaRegenLevel = Player.GetInstance.manaRecoveryLevel;

		SetMaxMana (CalculateMaxMana (maxManaLevel));
		currentMana = 0;

		manaRegenInterval = 1f;
		SetManaFillAmount (CalculateManaRegen (manaRegenLevel));
		// Started by name, so StopCoroutine("ManaRegen") can halt it.
		StartCoroutine ("ManaRegen");
	}

	public float GetMaxMana ()
	{
		return this.maxMana;
	}

	public void SetMaxMana (float mana)
	{
		this.maxMana = mana;
	}

	public void SetManaFillAmount (float amount)
	{
		this.manaRegenAmount = amount;
	}

	public float GetCurrentMana ()
	{
		return currentMana;
	}

	public void SetCurentMana (float mana)
	{
		currentMana = Mathf.Clamp (mana, 0, maxMana);
		manaUIControl.UpdateUI (currentMana, maxMana);
	}

	public bool UseMana (float mana)
	{
		// Deducts only when the whole cost is available; otherwise mana is unchanged and false is
		// returned.
		if (currentMana >= mana) {
			currentMana -= mana;
			manaUIControl.UpdateUI (currentMana, maxMana);
			return true;
		}
		return false;
	}

	public bool IsMaxMana ()
	{
		return currentMana >= maxMana;
	}

	public void SetCurrentManaMax ()
	{
		SetCurentMana (maxMana);
	}

	IEnumerator ManaRegen ()
	{
		// The wait is built once, so a later change to manaRegenInterval does not alter the tick
		// length; manaRegenAmount is read on every tick, so UpgradeManaRegen takes effect on the
		// next one.
		WaitForSeconds waitSec = new WaitForSeconds (manaRegenInterval);
		while (true) {
			yield return waitSec;
			if (currentMana < maxMana) {
				currentMana += manaRegenAmount;
			}
			if (currentMana >= maxMana) {
				currentMana = maxMana;	
			}
			manaUIControl.UpdateUI (currentMana, maxMana);
		}
	}

	public float CalculateMaxMana (int maxManaLevel)
	{
		float baseMaxMana = 50f;
		// Level 1 gives 50 and each further level adds 20: level 3 gives 90.
		return baseMaxMana + 20 * (maxManaLevel - 1);
	}

	public float CalculateManaRegen (int manaRegenLevel)
	{
		float baseManaRegens = 1f;
		// Level 1 gives 1 per tick and each further level adds 0.2: level 6 gives 2.
		return baseManaRegens + 0.2f * (manaRegenLevel - 1);
	}


	public void UpgradeMaxMana (int level)
	{
		maxManaLevel = level;		
		SetMaxMana (CalculateMaxMana (level));
		manaUIControl.UpdateUI (currentMana, maxMana);
	}

	public void UpgradeManaRegen (int level)
	{
		manaRegenLevel = level;
		SetManaFillAmount (CalculateManaRegen (level));
	}
}
