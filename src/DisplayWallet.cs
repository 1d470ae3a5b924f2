/*
 * Shows one of the player's wallet values in a label, refreshing it every checkDelay seconds from
 * OnEnable until OnDisable stops the loop.
 */
using UnityEngine;
using System.Collections;
using System;

public class DisplayWallet : MonoBehaviour {

	/// <summary>
	/// Zero-valued enum member by default; set it per label to pick the value shown.
	/// </summary>
	public en_wallet walletType = new en_wallet();

	public UILabel displayLabel;

	WaitForSeconds _delay;

	Player _player;

	GameUtil _gameUtil;

	public float checkDelay = 0.1F;

	void OnEnable()
	{
		// Any exception while fetching singletons or starting the loop is swallowed, leaving the
		// label as it was.
		try{

			_player = Singleton<Player>.GetInstance;
			_gameUtil = Singleton<GameUtil>.GetInstance;

			// Rebuilt on each enable, so a changed checkDelay applies from the next enable.
			_delay = new WaitForSeconds(checkDelay);

			StartCoroutine(UpdateWallet());
		}catch(Exception){}
	}

	IEnumerator UpdateWallet()
	{
		while(true){
			switch (walletType){
				case en_wallet.gold:
					// Gold comes from the player already as text; the other values go through
					// GetNumberFormat.
					displayLabel.text = _player.GetGold();
					break;
				case en_wallet.dia:
					displayLabel.text = _gameUtil.GetNumberFormat(_player.diamond) ;
					break;
				case en_wallet.zombieBrain:
					displayLabel.text = _gameUtil.GetNumberFormat(_player.zombieBrain);
					break;
				case en_wallet.skillPoint:
					displayLabel.text = _gameUtil.GetNumberFormat(_player.skillPoint);
					break;
                case en_wallet.runePoint:
					displayLabel.text = _gameUtil.GetNumberFormat(_player.runePoint);
					break;
                case en_wallet.dna_dan: 
					// Indices 0 to 4 of gunnerDNA map to the five dna cases in order.
					displayLabel.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[0]);
					break;
                case en_wallet.dna_larry: 
					displayLabel.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[1]);
					break;
                case en_wallet.dna_phil: 
					displayLabel.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[2]);
					break;
                case en_wallet.dna_chelsey: 
					displayLabel.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[3]);
					break;
                case en_wallet.dna_ben: 
					displayLabel.text = _gameUtil.GetNumberFormat(_player.gunnerDNA[4]);
					break;
			}

			yield return _delay;
		}

	}

	void OnDisable()
	{
		StopAllCoroutines();
	}
}
