/*
 * One reward slot of the boss-kill roulette: on enable it picks its off and obtained sprites from
 * the itemType name, and GiveCompensationItem credits itemCount of that reward to the Player
 * singleton.
 */
using UnityEngine;

public class BossKillCompensationItem : CompensationItem {
	public en_slotCompensationItem itemType;

	private Player _player;

	protected override void OnEnable()
	{
		base.OnEnable ();
		// _player is looked up on every enable, so GiveCompensationItem needs the slot to have
		// been enabled at least once.
		_player = Singleton<Player>.GetInstance;

		// Sprite names come from the enum text, so the atlas needs both a name_off sprite and a
		// plain-name sprite for each type used.
		sprite_itemIcon.spriteName = itemType.ToString () + "_off";
		item_get.spriteName = itemType.ToString ();
	}

	public void GiveCompensationItem()
	{
		// A type without a case gives nothing; the five DNA cases differ only in which gunner
		// receives the DNA.
		switch(itemType){
		case en_slotCompensationItem.icon_coin:
			_player.AddGold(itemCount, false);
			break;
		case en_slotCompensationItem.mana_potion:
			_player.AddManaPotion(itemCount);
			break;
		case en_slotCompensationItem.icon_sweep:
			_player.AddClearTicket(itemCount);
			break;
		case en_slotCompensationItem.icon_brain:
			_player.AddZombieBrain(itemCount);
			break;
		case en_slotCompensationItem.icon_diamond:
			_player.AddDiamond(itemCount);
			break;
		case en_slotCompensationItem.icon_scratchCard2:
			_player.AddScratchCard(itemCount);
			break;
		case en_slotCompensationItem.dna_dan:
			_player.AddDNA(en_gunners.DoctorDan, itemCount);
			break;
		case en_slotCompensationItem.dna_larry:
			_player.AddDNA(en_gunners.LumberjackLarry, itemCount);
			break;
		case en_slotCompensationItem.dna_phil:
			_player.AddDNA(en_gunners.FamerPhil, itemCount);
			break;
		case en_slotCompensationItem.dna_chelsey:
			_player.AddDNA(en_gunners.CheerleaderChelsey, itemCount);
			break;
		case en_slotCompensationItem.dna_ben:
			_player.AddDNA(en_gunners.BabyBen, itemCount);
			break;
		}
	}
}
