/*
 * Drives the zombie library popup. It shows the selected zombie's name, number and description
 * from localization keys built on its sprite name, and spawns a walking 3D model of that zombie on
 * a popup layer. It pays one diamond per claimed entry and records the claim as a bit in the
 * player's per-type flags. On disable it compares unlocked and claimed flags to set the top bar's
 * new marker, then destroys the model.
 */
using UnityEngine;
using System.Collections;

public class ZombieLibrary : MonoBehaviour {

	#region Fields
	public GameObject closeButton;

	public UISprite zombieIcon;

	public UILabel zombieName;

	public UILabel zombieNO;

	public UILabel zombieDesc;

	public GameObject zombieParents;

	private Player _player;

	private SoundManager _soundManager;

	private GameObject _zombieObj;
	#endregion

	#region OnClickEvent
	private void OnEnable(){
		_player = Player.GetInstance;
		_soundManager = SoundManager.GetInstance;

		DefaultZombie();
	}

	/// <summary>
	/// Opens on the first BoyZombie variant. The walk animation runs on a component set not to
	/// pause when the game is paused.
	/// </summary>
	private void DefaultZombie() {
		zombieIcon.spriteName = "zp_BoyZombie0";

		zombieName.text = Localization.Get(zombieIcon.spriteName);
		zombieNO.text = Localization.Get(zombieIcon.spriteName+"_no");
		zombieDesc.text = Localization.Get(zombieIcon.spriteName+"_desc");

		_zombieObj = ContentLoader.GetInstance.CreateZombies(en_zombieType.BoyZombie, 0);
		_zombieObj.transform.parent = zombieParents.transform;
		// The layer is set on every child, not just on the root.
		GameUtil.GetInstance.SetLayerRecursively(_zombieObj, en_layer.Popup_3D);
		_zombieObj.GetComponent<Animation>().playAutomatically = true;
		_zombieObj.transform.localPosition = Vector3.zero;
		
		TimeScaleIndependentAnimation	imdepend = _zombieObj.AddComponent<TimeScaleIndependentAnimation>();
		imdepend.pauseWhenGameIsPaused = false;
		imdepend.playOnStart = true;
		imdepend.playOnStartStateName = "walk";
		
		_zombieObj.SetActive(true);
		_soundManager.PlaySFX(en_effectSound.se_zombie1);
	}
	
	public void OnClickZombie(UISprite image, GameObject zombie) {
		if(!image.gameObject.activeInHierarchy) return;

		zombieIcon.spriteName = image.spriteName;
		zombieName.text = Localization.Get(zombieIcon.spriteName);
		zombieNO.text = Localization.Get(zombieIcon.spriteName+"_no");
		zombieDesc.text = Localization.Get(zombieIcon.spriteName+"_desc");

		// The zombie object's name is read as type_variant; "GirlZombie_2" gives GirlZombie,
		// variant 2 and sound se_zombie2. Enum.Parse throws on a name that is not an
		// en_zombieType, and int.Parse throws on a missing or non-numeric variant.
		string[] zombieTypeInfo = zombie.name.Split('_');
		en_zombieType zombieType = en_zombieType.BoyZombie;
		en_effectSound zombieSFX = en_effectSound.se_zombie1;
		// GoldZombie has no sound of its own and keeps the first zombie sound.
		switch((en_zombieType)System.Enum.Parse(typeof(en_zombieType), zombieTypeInfo[0])){
		case en_zombieType.BoyZombie:
			zombieType = en_zombieType.BoyZombie;
			zombieSFX = en_effectSound.se_zombie1;
			break;
		case en_zombieType.GirlZombie:
			zombieType = en_zombieType.GirlZombie;
			zombieSFX = en_effectSound.se_zombie2;
			break;
		case en_zombieType.DogZombie: 
			zombieType = en_zombieType.DogZombie;
			zombieSFX = en_effectSound.se_zombie3;
			break;
		case en_zombieType.DoctorZombie: 
			zombieType = en_zombieType.DoctorZombie;
			zombieSFX = en_effectSound.se_zombie4;
			break;
		case en_zombieType.CrazyZombie: 
			zombieType = en_zombieType.CrazyZombie;
			zombieSFX = en_effectSound.se_zombie5;
			break;
		case en_zombieType.HungryZombie: 
			zombieType = en_zombieType.HungryZombie;
			zombieSFX = en_effectSound.se_zombie6;
			break;
		case en_zombieType.BoxerZombie: 
			zombieType = en_zombieType.BoxerZombie;
			zombieSFX = en_effectSound.se_zombie7;
			break;
		case en_zombieType.GiantZombie: 
			zombieType = en_zombieType.GiantZombie;
			zombieSFX = en_effectSound.se_zombie8;
			break;
		case en_zombieType.HunchbackZombie: 
			zombieType = en_zombieType.HunchbackZombie;
			zombieSFX = en_effectSound.se_zombie9;
			break;
		case en_zombieType.GoldZombie:
			zombieType = en_zombieType.GoldZombie;
			break;
		}

		// SetActive(false) hides the old model at once, because Destroy only removes it at the end
		// of the frame.
		if(_zombieObj != null) {
			_zombieObj.SetActive(false);
			Destroy(_zombieObj);
		}
		_zombieObj = ContentLoader.GetInstance.CreateZombies(zombieType, int.Parse(zombieTypeInfo[1]));
		_zombieObj.transform.parent = zombieParents.transform;
		GameUtil.GetInstance.SetLayerRecursively(_zombieObj, en_layer.Popup_3D);
		_zombieObj.GetComponent<Animation>().playAutomatically = true;
		_zombieObj.transform.localPosition = Vector3.zero;
		
		TimeScaleIndependentAnimation	imdepend = _zombieObj.AddComponent<TimeScaleIndependentAnimation>();
		imdepend.pauseWhenGameIsPaused = false;
		imdepend.playOnStart = true;
		imdepend.playOnStartStateName = "walk";
		
		_zombieObj.SetActive(true);
		_soundManager.PlaySFX(zombieSFX);
	}

	public void OnClickDiaIcon(GameObject diabg, GameObject diaScale, GameObject diaObj, GameObject zombie) {		
		// Both colliders are turned off so the close button and the diamond cannot be hit during
		// the claim. Only the close button's collider is turned back on, at the end of
		// DiaIconAnim.
		closeButton.GetComponent<BoxCollider>().enabled = false;
		diabg.GetComponent<BoxCollider>().enabled = false;

		StartCoroutine(DiaIconAnim(diabg, diaScale, diaObj, zombie));
	}

	private IEnumerator DiaIconAnim(GameObject diabg, GameObject diaScale, GameObject diaObj, GameObject zombie) {
		SoundManager.GetInstance.PlaySFX(en_effectSound.getItem);

		diabg.GetComponent<TweenAlpha>().ResetToBeginning();
		diabg.GetComponent<TweenAlpha>().PlayForward();
		diaObj.GetComponent<TweenScale>().ResetToBeginning();
		diaObj.GetComponent<TweenScale>().PlayForward();
		diaObj.GetComponent<TweenPosition>().ResetToBeginning();
		diaObj.GetComponent<TweenPosition>().PlayForward();

		// The wait is given a deadline on the real-time clock, now plus 0.3 seconds.
		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + .3f));
		
		diaScale.GetComponent<TweenAlpha>().ResetToBeginning();
		diaScale.GetComponent<TweenAlpha>().PlayForward();

		// The variant number becomes a bit in that type's claimed-diamond flags; "DogZombie_3" ORs
		// in 1<<3 = 8, and claiming it again leaves the flags unchanged. GoldZombie sets no bit.
		string[] type_no = zombie.name.Split('_');
		en_zombieType zombieType = (en_zombieType)System.Enum.Parse(typeof(en_zombieType), type_no[0]);
		switch(zombieType) {
		case en_zombieType.BoyZombie:
			_player.zlBoyZombieDia |= (en_boyZombie)(1<<int.Parse(type_no[1]));
			break;
		case en_zombieType.GirlZombie:
			_player.zlGirlZombieDia |= (en_girlZombie)(1<<int.Parse(type_no[1]));
			break;
		case en_zombieType.DogZombie:
			_player.zlDogZombieDia |= (en_dogZombie)(1<<int.Parse(type_no[1]));
			break;
		case en_zombieType.DoctorZombie:
			_player.zlDoctorZombieDia |= (en_doctorZombie)(1<<int.Parse(type_no[1]));
			break;
		case en_zombieType.CrazyZombie:
			_player.zlCrazyZombieDia |= (en_crazyZombie)(1<<int.Parse(type_no[1]));
			break;
		case en_zombieType.HungryZombie:
			_player.zlHungryZombieDia |= (en_hungryZombie)(1<<int.Parse(type_no[1]));
			break;
		case en_zombieType.BoxerZombie:
			_player.zlBoxerZombieDia |= (en_boxerZombie)(1<<int.Parse(type_no[1]));
			break;
		case en_zombieType.GiantZombie:
			_player.zlGiantZombieDia |= (en_giantZombie)(1<<int.Parse(type_no[1]));
			break;
		case en_zombieType.HunchbackZombie:
			_player.zlHunchbackZombieDia |= (en_hunchbackZombie)(1<<int.Parse(type_no[1]));
			break;
		case en_zombieType.GoldZombie:
			break;
		}

		// The diamond is added for every type, GoldZombie included.
		_player.AddDiamond(1);

		// One frame passes before the close button accepts clicks again.
		yield return null;
		closeButton.GetComponent<BoxCollider>().enabled = true;
	}
	
	private void CheckGetDiamond() {
		// XOR is nonzero when any bit differs between unlocked and claimed flags. Unlocked 0b101
		// with claimed 0b001 gives 0b100, so the marker shows; all nine pairs at zero hide it.
		if((_player.zlBoyZombie ^ _player.zlBoyZombieDia) != 0 ||
		   (_player.zlGirlZombie ^ _player.zlGirlZombieDia) != 0 ||
		   (_player.zlDogZombie ^ _player.zlDogZombieDia) != 0 ||
		   (_player.zlDoctorZombie ^ _player.zlDoctorZombieDia) != 0 ||
		   (_player.zlCrazyZombie ^ _player.zlCrazyZombieDia) != 0 ||
		   (_player.zlHungryZombie ^ _player.zlHungryZombieDia) != 0 ||
		   (_player.zlBoxerZombie ^ _player.zlBoxerZombieDia) != 0 ||
		   (_player.zlGiantZombie ^ _player.zlGiantZombieDia) != 0 ||
		   (_player.zlHunchbackZombie ^ _player.zlHunchbackZombieDia) != 0) {
			TopUIController.GetInstance.NewZombieLibrary(true);
		} else {
			TopUIController.GetInstance.NewZombieLibrary(false);
		}
	}

	private void OnDisable() {
		
		// Any exception from the check or the destroy is ignored, so disabling goes on.
		try {
			CheckGetDiamond();
			if(_zombieObj != null) {
				_zombieObj.SetActive(false);
				Destroy(_zombieObj);
			}
		} catch(System.Exception) {
		}
	}
	#endregion

}
