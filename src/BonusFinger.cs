/*
 * Turns finger drags into slash hits. Each drag moves a trail renderer and raycasts from the main
 * camera at the touch point. Any collider hit is treated as a BonusZombie and damaged with an
 * attack value derived from the saved finger level.
 */
using UnityEngine;
using BigNumbers;

public class BonusFinger : MonoBehaviour {
	RaycastHit hit;
	public UIRoot _Root;
	public TrailRenderer trailRender;
	public Transform trailRenderTransform;
	GameObject lastZombie;
	float nextTime;
	SoundManager _sound;
		
	public BigNumber currentAttackPoint;
	
	BigNumber slashAttackPointCoefficient = 1.15f;

	void Start()
	{
		_sound 			= Singleton<SoundManager>.GetInstance;
		// Attack is 1.15 raised to (finger level − 1): level 1 gives 1, and level 3 gives 1.3225.
		currentAttackPoint = slashAttackPointCoefficient.Pow(Singleton<BonusStagePlayer>.GetInstance.GetFingerLevel() - 1);
	}
	
	void OnPress(bool isDown)
	{
		trailRender.transform.position = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos).origin;
	}
	
	void OnDrag(Vector2 delta)
	{
		// The drag delta is in screen pixels; pixelSizeAdjustment converts it into UI root units.
		trailRenderTransform.localPosition += (Vector3)delta * _Root.pixelSizeAdjustment;	    
		
		if(Physics.Raycast(Camera.main.ScreenPointToRay(UICamera.lastTouchPosition), out hit))
		{
			// The same collider cannot be hit again within 0.1 seconds, while a different collider
			// is hit at once.
			if(lastZombie == hit.collider.gameObject && nextTime > Time.time)
			{
				return;
			}
			hit.collider.transform.GetComponent<BonusZombie>().UnderAttack(currentAttackPoint);
			_sound.PlaySFX(en_effectSound.se_slash);
			
			lastZombie = hit.collider.gameObject;
			nextTime = Time.time + 0.1f;
		}
	}
}
