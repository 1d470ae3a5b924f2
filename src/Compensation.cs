/*
 * Holds the fixed reward tables. Awake fills one entry per boss-kill reward type and one per DNA
 * type, each with an empty icon name and a probability figure. Both arrays stay null until Awake
 * has run.
 */
using UnityEngine;

public class Compensation : MonoBehaviour
{
	public enum en_compensationItem
	{
		gold = 0,
		manaPotion,
		sweepTicket,
		zombieBrain,
		diamond,
		scratchCard,
		goldZombiePiece,
		premiumScratchCard,
		dna,
		zombieware
	}

	public enum en_dnaType
	{
		dna_dan = 0,
		dna_larry,
		dna_phil,
		dna_chelsey,
		dna_ben
	}

	public struct BossKillItem
	{
		public en_compensationItem item;
		public string icon_spriteName;

		public float probability;
		public int limit;

		public BossKillItem(en_compensationItem item, string icon_spriteName, float probability, int limit)
		{
			this.item = item;
			this.icon_spriteName = icon_spriteName;
			this.probability = probability;
			this.limit = limit;
		}
	}

	public struct BonusStageItem
	{
		public en_dnaType item;
		public string icon_spriteName;
		
		public float probability;

		public BonusStageItem(en_dnaType item, string icon_spriteName, float probability)
		{
			this.item = item;
			this.icon_spriteName = icon_spriteName;
			this.probability = probability;
		}
	}

	public BossKillItem[] bossKillItemLIst;
	public BonusStageItem[] bonusStageItemLIst;

	void Awake()
	{
		// The array is sized from the enum, and each slot below is filled at the index equal to
		// its enum value (gold is 0, zombieware is 9). A new en_compensationItem member therefore
		// needs its own line, or its slot stays a default struct with probability 0.
		bossKillItemLIst = new BossKillItem[System.Enum.GetValues(typeof(en_compensationItem)).Length];

		// The ten probabilities add up to 10000: gold's 5000 is half the total and zombieware's 10
		// is a thousandth of it.
		bossKillItemLIst[0] = new BossKillItem(Compensation.en_compensationItem.gold, string.Empty, 5000f, 2);
		bossKillItemLIst[1] = new BossKillItem(Compensation.en_compensationItem.manaPotion, string.Empty, 2500f, 1);
		bossKillItemLIst[2] = new BossKillItem(Compensation.en_compensationItem.sweepTicket, string.Empty, 1300f, 1);
		bossKillItemLIst[3] = new BossKillItem(Compensation.en_compensationItem.zombieBrain, string.Empty, 600f, 1);
		bossKillItemLIst[4] = new BossKillItem(Compensation.en_compensationItem.diamond, string.Empty, 300f, 1);
		bossKillItemLIst[5] = new BossKillItem(Compensation.en_compensationItem.scratchCard, string.Empty, 150f, 2);
		bossKillItemLIst[6] = new BossKillItem(Compensation.en_compensationItem.goldZombiePiece, string.Empty, 80f, 5);
		bossKillItemLIst[7] = new BossKillItem(Compensation.en_compensationItem.premiumScratchCard, string.Empty, 40f, 2);
		bossKillItemLIst[8] = new BossKillItem(Compensation.en_compensationItem.dna, string.Empty, 20f, 5);
		bossKillItemLIst[9] = new BossKillItem(Compensation.en_compensationItem.zombieware, string.Empty, 10f, 1);

		// All five DNA types get the same figure of 2000, which also totals 10000.
		bonusStageItemLIst = new BonusStageItem[System.Enum.GetValues(typeof(en_dnaType)).Length];
		bonusStageItemLIst[0] = new BonusStageItem(Compensation.en_dnaType.dna_dan, string.Empty, 2000f);
		bonusStageItemLIst[1] = new BonusStageItem(Compensation.en_dnaType.dna_larry, string.Empty, 2000f);
		bonusStageItemLIst[2] = new BonusStageItem(Compensation.en_dnaType.dna_phil, string.Empty, 2000f);
		bonusStageItemLIst[3] = new BonusStageItem(Compensation.en_dnaType.dna_chelsey, string.Empty, 2000f);
		bonusStageItemLIst[4] = new BonusStageItem(Compensation.en_dnaType.dna_ben, string.Empty, 2000f);
	}
}
