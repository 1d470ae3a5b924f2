using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Drag and touch skills, mana and the mana potion (JOBS C17-C19), run from the host as a player.</summary>
public class SkillTests : GameRun
{
	const string Confirm = "call:NoticeManager.OnClickConfrim", Potion = "call:ManaController.OnClickManaPotion";

	static SkillMana Mana => Singleton<SkillMana>.GetInstance;
	static string Notice => Singleton<DialogManager>.GetInstance.notiMSG.text;

	static AllData ReadSave() { return GameDataManager.Deserialize<AllData>(PlayerPrefs.GetString("gamedatas")); }

	/// <summary>A returning player whose save has these skills learned (level 1), the mana level, mana and potions.</summary>
	void Learned(int manaLevel, float mana, int potions, params en_skill[] skills)
	{
		ToBattle();
		// One who has seen the tip boxes (the first one pauses the first spawn of the day).
		foreach (en_tutoBoxType t in Enum.GetValues(typeof(en_tutoBoxType)))
			UnityEngine.Object.FindObjectOfType<TutoUtil>().ClearTuto(t);
		Engine.Quit();
		AllData d = ReadSave();
		foreach (en_skill s in skills)
			d.skillData.skillSaveArr[(int)s].level = 1;
		d.skillData.maxManaLevel = manaLevel;
		d.stageData.currentMana = mana.ToString();
		d.stageData.manaPotion = potions.ToString();
		PlayerPrefs.SetString("gamedatas", GameDataManager.Serialize(d));
		PlayerPrefs.Save();
		Start("frames:300", Confirm, "frames:2");
	}

	/// <summary>A zombie that has just come up near the floor (z 7), where a throw lands.</summary>
	Zombie Fresh()
	{
		for (int k = 0; k < 100; k++)
		{
			Zombie z = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.FirstOrDefault(x => x.zombieState == en_zombieAnimation.walk && x.transform.position.z > 6f);
			if (z != null)
				return z;
			Steps("frames:5");
		}
		throw new InvalidOperationException("no zombie came up");
	}

	/// <summary>Drags the skill's button out to the zombie's place on the screen and lets go.</summary>
	void Throw(en_skill skill, Zombie z)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(z.transform.position);
		Steps("touch:60,100:Skill_" + skill, "drag:" + (int)p.x + "," + (int)p.y, "release");
	}

	[Fact]
	public void IceThrownOnAZombieFreezesItCostsManaCoolsDownAndTheCoolingIsSaved()
	{
		Learned(2, 70f, 0, en_skill.d_Ice);
		Skill ice = Player.listSkill[(int)en_skill.d_Ice];
		Zombie z = Fresh();
		long t0 = DateTime.Now.Ticks;
		Throw(en_skill.d_Ice, z);
		Assert.InRange(Mana.GetCurrentMana(), 40f, 41f);
		Steps("frames:20");
		long t1 = DateTime.Now.Ticks;
		Assert.True(z.isZombieFrezee);
		Assert.True(Singleton<IcePool>.GetInstance.iceList[0].iceEff.activeSelf);
		Assert.Equal(en_status.run, ice.status);
		// The freeze lasts 6.2 s; the cooldown of 30 s follows it.
		Assert.InRange(ice.skillCoolEndTime, t0 + 362000000L, t1 + 362000000L);
		Steps("frames:240");
		Assert.False(z.isZombieFrezee);
		Assert.Equal(en_status.cool, ice.status);
		Assert.True(ice.skillTrigger.skillGage_sprite.gameObject.activeSelf);
		Assert.Matches("^00:[23][0-9]$", ice.skillTrigger.label_coolDown.text);

		Engine.Quit();
		Assert.Equal(en_status.cool, ReadSave().skillData.skillSaveArr[(int)en_skill.d_Ice].status);
		Start("frames:300", Confirm, "frames:20");
		ice = Player.listSkill[(int)en_skill.d_Ice];
		Assert.Equal(en_status.cool, ice.status);
		Assert.True(ice.skillTrigger.label_coolDown.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FireBurnsGasSlowsBlackHolePullsAndAMineBlowsUp()
	{
		Learned(7, 170f, 0, en_skill.d_Fire, en_skill.d_Mine, en_skill.d_Gas, en_skill.d_Blackhole);
		// The mine goes off on the first zombie it meets and takes its toll.
		Zombie z = Fresh();
		Throw(en_skill.d_Mine, z);
		Mine mine = (Mine)UnityEngine.Object.FindObjectOfType(typeof(Mine));
		Assert.NotNull(mine);
		Steps("frames:150");
		Assert.True(mine == null);
		Assert.Contains(Singleton<ZombieController>.GetInstance.ListStageZombiesCompo, x => x.currentHealthPoint < x.healthPoint);

		z = Fresh();
		Throw(en_skill.d_Gas, z);
		Steps("frames:20");
		Assert.True(z.isZombieSlow);
		Assert.True(z.currentHealthPoint < z.healthPoint);

		z = Fresh();
		Throw(en_skill.d_Blackhole, z);
		Steps("frames:20");
		float at = z.transform.position.z;
		Steps("frames:20");
		Assert.True(z.transform.position.z > at);

		z = Fresh();
		Throw(en_skill.d_Fire, z);
		BigNumbers.BigNumber hp = z.currentHealthPoint;
		Steps("frames:45");
		Assert.True(z.currentHealthPoint < hp);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AirStrikeHitsEveryZombieShowsItsTipAndCannotBeUsedAgainWhileCooling()
	{
		Learned(1, 0f, 0, en_skill.t_AirStrike);
		Skill strike = Player.listSkill[(int)en_skill.t_AirStrike];
		Fresh();
		Steps("touch:60,100:Skill_t_AirStrike", "frames:10");
		Assert.Equal("[339034FF]t_AirStrike_desc[-]\n[149CCFFF](0MP)[-]", Singleton<ToolTip>.GetInstance.labelToolTip.text);
		Zombie[] zs = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.Where(z => z.zombieState == en_zombieAnimation.walk).ToArray();
		Steps("release", "frames:40");
		Assert.False(Singleton<ToolTip>.GetInstance.labelToolTip.gameObject.activeSelf);
		Assert.All(zs, z => Assert.True(z.currentHealthPoint < z.healthPoint));
		Assert.Equal(en_status.cool, strike.status);
		Assert.StartsWith("09:5", strike.skillTrigger.label_coolDown.text);

		// Pressed again while cooling, and a skill not learned: nothing starts.
		Zombie next = Fresh();
		BigNumbers.BigNumber hp = next.currentHealthPoint;
		Steps("touch:60,100:Skill_t_AirStrike", "release", "touch:60,100:Skill_t_Shield", "release", "frames:40");
		Assert.Equal(hp, next.currentHealthPoint);
		Assert.Equal(en_status.wait, Player.listSkill[(int)en_skill.t_Shield].status);
		Assert.False(Player.isShildON);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ManaRefillsOverTimeAndFromAPotionWithFullAndEmptyNotices()
	{
		Learned(2, 70f, 1, en_skill.d_Ice, en_skill.d_Mine);
		Steps(Potion, "frames:2");
		Assert.Equal("ManaPotionFull", Notice);
		Assert.Equal("1", Player.manaPotion.ToIntString());

		// A throw anywhere past the line spends 30; the mine (50) is then refused.
		Steps("touch:60,100:Skill_d_Ice", "drag:360,512", "release");
		float mana = Mana.GetCurrentMana();
		Assert.InRange(mana, 40f, 40.8f);
		Steps("touch:60,100:Skill_d_Mine", "drag:360,512", "release", "frames:1");
		Assert.Equal("ManaNotEnough", Notice);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(Mine)));
		Assert.InRange(Mana.GetCurrentMana(), mana, mana + 0.8f);

		// 0.8 a second at the first recovery level.
		mana = Mana.GetCurrentMana();
		Steps("frames:150");
		Assert.InRange(Mana.GetCurrentMana(), mana + 3.1f, mana + 4.1f);
		Steps(Potion, "frames:2");
		Assert.Equal(70f, Mana.GetCurrentMana());
		Assert.Equal("70", Mana.manaUIControl.manaLabel.text);
		Assert.Equal("0", Mana.manaUIControl.label_manapotionCount.text);
		Steps(Potion, "frames:2");
		Assert.Equal("ManaPotionEmpty", Notice);
		Assert.Empty(Engine.Errors);
	}
}
