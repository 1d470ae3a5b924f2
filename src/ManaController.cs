using UnityEngine;

public class ManaController : MonoBehaviour {
	// 마나 표시 UI들 
	public UISlider			manaSlider;
	public UISlider			backManaSlider;
	public UILabel			manaLabel;
	public UILabel			label_manapotionCount;
	// 마나 비눗방울 표시 효과 
	public ParticleSystem 	bubleParticle;
	// 사용 마나 계산용
	public static float		useManaGage = 0;
	private Player			_player;
	private SkillMana		skillMana;
	// UI표시용 게이지 량
	private float 			gage;

	void OnEnable(){
		_player = Singleton<Player>.GetInstance;
		skillMana = Singleton<SkillMana>.GetInstance;
	}

	public void SetManaSlider(float sliderGage){
		// The front bar is the back bar minus useManaGage, so the gap between them previews mana
		// about to be spent; the subtraction is not clamped, so the front value can go below 0.
		manaSlider.value 		= Mathf.Clamp(sliderGage, 0, 1) - useManaGage;
		backManaSlider.value 	= Mathf.Clamp(sliderGage, 0, 1);
	}

	public void UpdateUI(float curMana, float maxMana){
		// maxMana of 0 gives Infinity or NaN here, which then reaches the sliders and the particle
		// lifetime.
		gage = curMana / maxMana;
		SetManaSlider(gage);
		// 마나 숫자 표시 
		manaLabel.text = System.Math.Round(curMana, 1).ToString();
		// 마나 포션 표시 
		label_manapotionCount.text = _player.manaPotion.ToIntString();
		// 마나 비눗방울 위치/속도 설정
		bubleParticle.startLifetime = gage;
	}

	// 마나포션 버튼 클릭시. 
	public void OnClickManaPotion(){
		// Refill happens only when a potion was actually consumed, so a click with none left does
		// nothing.
		if (_player.UseManaPotion()){ // 마나 포션 하날 소비에 성공 하면... 
			skillMana.SetCurrentManaMax();
			Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.manaPostion);
		}
	}

	public void SetVisibleUI(bool visible){
		// Toggles the direct children only; this object itself stays active so its methods keep
		// being callable.
		for (int i = 0; i < transform.childCount; i++){
			transform.GetChild(i).gameObject.SetActive(visible);
		}
	}

	public void SetVisibleBubble(bool visible){
		bubleParticle.gameObject.SetActive(visible);
	}
}
