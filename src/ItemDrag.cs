/*
 * Lets the player drag a skill item from the UI onto the floor and launches it there. OnDragStart
 * checks that the skill can be used. OnDrag moves the icon and a floor marker under the touch.
 * OnDragEnd fires only when the drop lies beyond a minimum z line, and mana is spent then.
 * ShotMissle flies an object along a three-point arc, places the mine or the impact effects, and
 * hands the target and both effects to SkillTrigger.StartSkill. isShot stays set for the whole
 * flight, so no new drag can begin until the skill has started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemDrag : MonoBehaviour {
    public UIRoot _Root;

    private RaycastHit hit;

    public Transform floorTarget;
    public Transform missileObject;
	
	public GameObject hitEffect;
	public GameObject endEffect;

    public Transform dragItemTrans;

    public List<Vector3> nodeList;
    public Vector3 startPos;
    private Vector3 endPos;
    public float flyTime;

    public Vector3 shakeAmount;
    public float shakeTime;

    private string pathName;

    private bool isDragble;
    private bool isShot;

    private BoxCollider _collider;
    private SkillTrigger skillTrigger;
    private SkillMana _skillMana;

    /// <summary>
    /// Drops at a z of 2.5 or less are refused, and the floor marker is hidden there too.
    /// </summary>
    private readonly float DROP_MIN_LINE = 2.5f;

    void Start() {
        _collider = GetComponent<BoxCollider>();
        skillTrigger = GetComponent<SkillTrigger>();
        _skillMana = SkillMana.GetInstance;
    }
    void OnDragStart()
    {
	    // The result is kept for the whole gesture, so OnDrag and OnDragEnd do nothing after a
	    // refused start.
	    isDragble = IsDragable();
	    if (isDragble)
	    {
		    // Places the icon under the finger using the origin of the UI camera's ray.
		    dragItemTrans.position = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos).origin;
		    dragItemTrans.gameObject.SetActive(true);
		    floorTarget.position = Vector3.zero;
		    floorTarget.gameObject.SetActive(true);
		    SoundManager.GetInstance.PlaySFX(en_effectSound.DargStart);
	    }
	    else
	    {
		    SoundManager.GetInstance.PlaySFX(en_effectSound.reject);
	    }
    }

	private bool IsDragable()
	{
		// Checks run in order and stop at the first failure. Only a mana shortfall or training
		// mode shows a message, so a skill that is cooling down or at level 0 is refused with just
		// the reject sound.
		if (isShot) { return false; }
		if (skillTrigger._currentSkill.status != en_status.ready) { return false; }
		if (skillTrigger._currentSkill.level == 0) { return false; }
		if (_skillMana.GetCurrentMana() < skillTrigger._currentSkill.needMana)
		{
			DialogManager.GetInstance.NotificationMessage(Localization.Get("ManaNotEnough"));
			return false;
		}
		if (StageController.GetInstance.gameMode == en_mode.TraningMode)
		{
			DialogManager.GetInstance.NotificationMessage(Localization.Get("canNotUseInTraningMode"));
			return false;
		}
		return true;
	}

	void OnDrag(Vector2 delta)
	{
		if (!isDragble)
		{
			return;
		}

		// Previews the cost as a share of the mana bar, for example 30 of 100 gives 0.3; it is
		// reset to 0 when the drag ends.
		ManaController.useManaGage = skillTrigger._currentSkill.needMana / _skillMana.GetMaxMana();

		dragItemTrans.localPosition += (Vector3)delta * _Root.pixelSizeAdjustment;

		// Hits only the floor layer within 20 units. On a miss the marker moves to the origin,
		// whose z of 0 falls short of the line, so releasing there launches nothing.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(UICamera.lastTouchPosition), out hit, 20f, (int) en_layer.Floor))
		{
			floorTarget.position = hit.point;
			floorTarget.gameObject.SetActive((floorTarget.position.z > DROP_MIN_LINE));
		}
		else
		{
			floorTarget.position = Vector3.zero;
		}
	}

	void OnDragEnd()
	{
		if (!isDragble)
		{
			return;
		}

		ManaController.useManaGage = 0f;
		// The last marker position becomes the target, so a drop off the floor or short of the
		// line spends no mana.
		endPos = floorTarget.position;
		dragItemTrans.gameObject.SetActive(false);

		if (endPos.z > DROP_MIN_LINE) {
			isShot = true;
			StartCoroutine(ShotMissle());
			// Mana is spent at release, before the flight finishes; IsDragable checked it when the
			// drag started.
			SkillMana.GetInstance.UseMana(skillTrigger._currentSkill.needMana);
			PlayShotSound();
		}
	}

	private IEnumerator ShotMissle() {
		if (skillTrigger.skill == en_skill.d_Mine)
		{
			// Every mine launch creates a new instance from Resources, while other skills reuse
			// the assigned missileObject.
			missileObject = Instantiate(Resources.Load("3DModelPrefab/Mine/Mine") as GameObject).transform;
		} else {
			hitEffect.SetActive(false);
		}
		
		// Move missle object
		nodeList = missileObject.GetComponent<iTweenPath>().nodes;
		// The path is looked up by this name in the MoveTo call below, after its three nodes have
		// been rewritten.
		pathName = GameUtil.GetInstance.GetPathName();
		missileObject.GetComponent<iTweenPath>().pathName = pathName;

		missileObject.position = startPos;
		Vector3 targetPosition = endPos;
		missileObject.gameObject.SetActive(true);
		nodeList[0] = missileObject.transform.position;
		// The arc's peak sits halfway between start and target at a height of 1: from (0,0,0) to
		// (2,0,6), the middle node is (1,1,3).
		nodeList[1] = new Vector3((Mathf.Lerp(missileObject.position.x, targetPosition.x, .5f)), 1f, (Mathf.Lerp(missileObject.position.z, targetPosition.z, .5f)));
		nodeList[2] = targetPosition;
		iTween.MoveTo(missileObject.gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", flyTime, "easetype", iTween.EaseType.linear));

		// 날라가는 시간만큼 기다리기
		yield return new WaitForSeconds(flyTime);

		// 스킬 사용
		floorTarget.gameObject.SetActive(false);
		// Stops any tween still on the object before the object is placed or hidden.
		iTween.Stop(missileObject.gameObject);
		if (skillTrigger.skill == en_skill.d_Mine) {
			missileObject.GetComponent<Mine>().SetDamage(Player.GetInstance.listSkill[(int)skillTrigger.skill].itemMine_area);
			missileObject.GetComponent<Mine>().SetMine();
		} else {
			missileObject.gameObject.SetActive(false);
			CameraController.GetInstance.ShakeCamera(shakeAmount, shakeTime);
            hitEffect.transform.position = targetPosition;
            hitEffect.SetActive(true);
			endEffect.transform.position = targetPosition;
            // The end effect is placed but left off; the fire, gas and ice Use methods turn it on
            // on their own schedule.
            endEffect.SetActive(false);
		}

		// hitEffect and endEffect arrive in Use as effectONobj and effectOFFobj.
		skillTrigger.StartSkill(targetPosition, hitEffect, endEffect);
		isShot = false;
	}
	
	void PlayShotSound() {
		// Mine, gas and black hole share the flying sound; a skill not listed here plays nothing.
		switch (skillTrigger.skill) {
			case en_skill.d_Fire:
				SoundManager.GetInstance.PlaySFX(en_effectSound.fireSkill);
				break;
			case en_skill.d_Ice:
				SoundManager.GetInstance.PlaySFX(en_effectSound.iceSkill);
				break;
			case en_skill.d_Mine:
				SoundManager.GetInstance.PlaySFX(en_effectSound.itemFly);
				break;
			case en_skill.d_Gas:
				SoundManager.GetInstance.PlaySFX(en_effectSound.itemFly);
				break;
			case en_skill.d_Blackhole:
				SoundManager.GetInstance.PlaySFX(en_effectSound.itemFly);
				break;
		}
	}
}
