/*
 * Cycles a speed button through three steps and publishes the result in static fields that other
 * code reads. Each change of CurrentSpeedIndex refreshes the button sprite and re-issues movement
 * for active zombies.
 */
using UnityEngine;

public class QuickZombieButton : MonoBehaviour {
	#region Field
	public static float		advenceSpeed = 1f;
	public static float     advenceSpawnSpeed = 1f;

	public UISprite			buttonSprite;
	
	private string[]		_buttonSpriteArr;
	
	private float[]			_speedArr;

	private int				_currentSpeedIndex;
	public int CurrentSpeedIndex {
		get {
			return _currentSpeedIndex;
		}
		set {
			_currentSpeedIndex = value;
			UpdateSpeed();
		}
	}
	#endregion

	#region MonoBehaviour
	private void Awake() {
		_buttonSpriteArr = new string[] { "btn_speed1", "btn_speed2", "btn_speed3" };
		_speedArr = new float[] { 1f, 0.5f, 0.25f };

		CurrentSpeedIndex = 0;
	}
	#endregion

	/// <summary>
	/// The index goes 0, 1, 2 and then wraps back to 0.
	/// </summary>
	private void OnClick() {
		if(CurrentSpeedIndex < 2) {
			CurrentSpeedIndex++;
		} else {
			CurrentSpeedIndex = 0;
		}
	}

	public void ResetSpeed() {
		CurrentSpeedIndex = 0;
		UpdateSpeed();
	}

	public void UpdateSpeed() {
		try {
			// Two to the power of the index gives a move speed of 1, 2 or 4, while the spawn value
			// falls to 1, 0.5 or 0.25. Only zombies whose SphereCollider is enabled get
			// UpdateMoveZombie. Any exception is swallowed, keeping the values already set before
			// it.
			advenceSpeed = Mathf.Pow(2f, CurrentSpeedIndex);
			advenceSpawnSpeed = _speedArr[CurrentSpeedIndex];
			
			buttonSprite.spriteName = _buttonSpriteArr[CurrentSpeedIndex];
			
			for(int i = 0; i < ZombieController.GetInstance.ListStageZombiesCompo.Count; i++) {
				if(ZombieController.GetInstance.ListStageZombiesCompo[i].GetComponent<SphereCollider>().enabled) {
					ZombieController.GetInstance.ListStageZombiesCompo[i].UpdateMoveZombie();
				}
			}
		} catch(System.Exception) {
		}
	}

	#region OnClick
	public void OnClckExit() {
		Player.GetInstance.ExitTraningMode(true);
	}
	#endregion
}
