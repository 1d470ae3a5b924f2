/*
 * Shows one wallet balance chosen by payType. On enable it picks the matching icon sprite, then a
 * coroutine rewrites the count label every frame from the player's current values, so the label
 * follows spending and rewards without being told. Unity stops the coroutine when the GameObject
 * is deactivated, and OnEnable starts a new one with fresh singleton references.
 */
using UnityEngine;
using System.Collections;

public class CheckInven : MonoBehaviour {

	#region Field
	public en_wallet 		payType;

	public UISprite			icon;

	public UILabel 			count;

	private GameUtil 		_gameUtil;

	private Player 			_player;
	#endregion

	private void OnEnable() {
		_gameUtil = GameUtil.GetInstance;
		_player = Player.GetInstance;

		SetIcon();
		StartCoroutine( UpdateCount() );
	}

	/// <summary>
	/// Wallet types without a case here, runePoint among them, leave the icon sprite as it was set
	/// in the scene.
	/// </summary>
	private void SetIcon() {
		switch(payType) {
		case en_wallet.gold:
			icon.spriteName = "icon_coin";
			break;
		case en_wallet.dia:
			icon.spriteName = "icon_diamond";
			break;
		case en_wallet.zombieBrain:
			icon.spriteName = "icon_brain";
			break;
		case en_wallet.skillPoint:
			icon.spriteName = "icon_sp";
			break;
		case en_wallet.dna_dan:
			icon.spriteName = "dna_dan";
			break;
		case en_wallet.dna_larry:
			icon.spriteName = "dna_larry";
			break;
		case en_wallet.dna_phil:
			icon.spriteName = "dna_phil";
			break;
		case en_wallet.dna_chelsey:
			icon.spriteName = "dna_chelsey";
			break;
		case en_wallet.dna_ben:
			icon.spriteName = "dna_ben";
			break;
		}
	}

	/// <summary>
	/// Runs for as long as the object is active and yields one frame per pass; types with no case
	/// show "0".
	/// </summary>
	private IEnumerator UpdateCount() {
		while(true) {
			switch(payType) {
			case en_wallet.gold:
				count.text = _player.GetGold();
				break;
			case en_wallet.dia:
				count.text = _gameUtil.GetNumberFormat(_player.diamond);
				break;
			case en_wallet.zombieBrain:
				count.text = _gameUtil.GetNumberFormat(_player.zombieBrain);
				break;
			case en_wallet.skillPoint:
				count.text = _gameUtil.GetNumberFormat(_player.skillPoint);
				break;
			case en_wallet.runePoint:
				count.text = _gameUtil.GetNumberFormat(_player.runePoint);
				break;
			case en_wallet.dna_dan:
				// The DNA entries index gunnerDNA by fixed position, from dna_dan at 0 through
				// dna_ben at 4.
				count.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[0]);
				break;
			case en_wallet.dna_larry:
				count.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[1]);
				break;
			case en_wallet.dna_phil:
				count.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[2]);
				break;
			case en_wallet.dna_chelsey:
				count.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[3]);
				break;
			case en_wallet.dna_ben:
				count.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[4]);
				break;
			default:
				count.text = "0";
				break;
			}
			yield return null;
		}
	}
}
