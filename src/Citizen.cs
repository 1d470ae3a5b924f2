/*
 * Base behaviour for a rescuable citizen. StartRun places it at z 15 and tweens it to local z 3.
 * If it gets there, EventMotion shows a thanks bubble, awards a random gift and, after three
 * seconds, RunMore carries it on to z 0. If a zombie hits it first, UnderAttack stops the tween
 * and Die runs once the hit clip ends. Both paths end in MoveToPool, which reparents the citizen
 * and deactivates it once its gift icon is hidden. Animation clip names must equal the
 * en_citizenState names, and subclasses fill in the sounds and soundMng in Awake.
 */
using UnityEngine;
using System.Collections;
using System;

public abstract class Citizen: MonoBehaviour
{
	public en_citizen citizenType;						//시민의 종류
	public en_citizenState citizemState;				//시민들의 상태
	public en_effectSound helpSound;
	public en_effectSound thanksSound;
	public en_effectSound dieSound;
	public float runSpeed;								//시민들이 달릴 때 속도
	public Animation zombieAnim;								//시민 좀비 애니메이션
	/// <summary>
	/// Enabled only while the citizen is running; UnderAttack and EventMotion turn it off so the
	/// citizen is not hit again.
	/// </summary>
	public SphereCollider collider;							//} 좀비가 가로막혀 있을 때 사용할 충돌체
	public TweenAlpha hitTween;								//공격당할 때 보여줄 알파 변화

	public CitizenUI uiCompo;								//좀비 시민이 공격당했을 시 누워있는 텍스트 정보
	public GameObject giftObject;							//선물상자
	public UILabel giftNumLabel;
	public GameObject brainParticle;						//뇌 스프라이트가 회전 애니메이션을 재생할 때 쓰일 파티클
	public Transform poolTrans;
	public SoundManager soundMng;

	enum GiftType {
		brain,
		dna,
		gold,
		scratchCard,
		dia,
		ware
	}

	/* 초기화 */
	void OnEnable()
	{
		try {
			// If no object named Sprite_Hit exists, the exception is discarded and hitTween keeps
			// its previous value.
			hitTween = GameObject.Find("Sprite_Hit").GetComponent<TweenAlpha>();
		} catch (Exception) {
		}
	}

	/* 달리기 시작 */
	public void StartRun()
	{
		// Each run starts at a random lane offset between -0.5 and 0.5 on x.
		transform.position = new Vector3 (UnityEngine.Random.Range(-0.5f, 0.5f), 0.0f, 15.0f);
		gameObject.SetActive(true);
		collider.enabled = true;

		// Reaching local z 3 without being attacked counts as a rescue and triggers EventMotion.
		iTween.MoveTo(this.gameObject, iTween.Hash("z", 3, "speed", runSpeed, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "EventMotion"));

		citizemState = en_citizenState.walk;
		PlayAnimation(citizemState);

		soundMng.PlaySFX(helpSound);
	}

	/* 좀비에게 공격 당했을 때 */
	public void UnderAttack()
	{
		// Exceptions are swallowed, so a missing clip can leave the citizen half-updated and Die
		// never invoked; a missing hitTween only skips the flash.
		try {
			if (hitTween != null) {
				hitTween.ResetToBeginning();
				hitTween.PlayForward();
			}

			collider.enabled = false;
			citizemState = en_citizenState.underAttack;
			PlayAnimation(citizemState);

			// Stops the MoveTo tween so EventMotion cannot fire for a citizen that is already
			// dying.
			iTween.Stop(this.gameObject);
			// Die is delayed by the length of the clip named after the underAttack state.
			Invoke("Die", zombieAnim[citizemState.ToString()].length);
		} catch (Exception) {
		}
	}

	/* 쓰러져 죽었을 때 */
	public void Die()
	{
		citizemState = en_citizenState.die;
		PlayAnimation(citizemState);
		soundMng.PlaySFX(dieSound);

		//14.02.19 : 신고하기 말풍선, HP 움직임
		if (transform.localPosition.z < 5 && gameObject.activeInHierarchy) {
			// The bubble only appears if the citizen fell near the front (local z below 5) and is
			// active, since a coroutine cannot start on an inactive object.
			StartCoroutine(uiCompo.ShowBubble(true));
		}
		// The body sinks by 0.3 after one second, and MoveToPool follows at two seconds.
		iTween.MoveBy(gameObject, iTween.Hash("y", -0.3f, "delay", 1));
		Invoke("MoveToPool", 2.0f);
	}

	/* 환호 */
	void EventMotion()
	{
		collider.enabled = false;	//충돌체 끄기

		citizemState = en_citizenState.eventMotion;
		PlayAnimation(citizemState);
		soundMng.PlaySFX(thanksSound);

		//13.10.21 : 구출하기 말풍선
		StartCoroutine(uiCompo.ShowBubble(false));

		//13.10.07 : 시민 구함 선물 보상 
		StartCoroutine(GiveGift());

		Invoke("RunMore", 3.0f);
	}

	IEnumerator GiveGift() {
		// No gift is given once every gunner is dead, but the thanks motion still plays.
		if (!Singleton<Player>.GetInstance.isGunnerAllDeath()) {
			GiftType gift = GetGift();
			BigNumbers.BigNumber giftNum = GetGiftNum(gift);

			giftObject.GetComponent<UISprite>().spriteName = GetGiftSpriteName(gift);
			giftNumLabel.text = "x " + Singleton<GameUtil>.GetInstance.GetNumberFormat(giftNum);
			// A single item shows only the icon, with no count.
			if (giftNum == 1)
				giftNumLabel.text = string.Empty;

			// Converts the citizen's world position to a UI position using the game's screen
			// offsets.
			Vector3 startPos = (Camera.main.WorldToScreenPoint(transform.position) - ConfigGame.screenWidthOffset) * ConfigGame.heightOffset;
			Vector3 endPos = GetEndPos(gift);
			// Scratch cards, DNA and wares fly to a world position, while brain, gold and diamonds
			// fly to a local position (see GetEndPos); AniGetCitizenItem receives the inverse
			// flag.
			bool isLocal = gift == GiftType.scratchCard || gift == GiftType.dna || gift == GiftType.ware;

			// The reward is added only after the fly-to-UI animation finishes.
			yield return StartCoroutine(Singleton<TopUIController>.GetInstance.AniGetCitizenItem(startPos, endPos, !isLocal, giftObject, brainParticle));

			switch (gift) {
				case GiftType.brain:
					Singleton<Player>.GetInstance.AddZombieBrain(giftNum);
					break;
				case GiftType.dna:
					// A DNA gift adds the full amount to each of the five gunners listed.
					Singleton<Player>.GetInstance.AddDNA(en_gunners.DoctorDan, giftNum);
					Singleton<Player>.GetInstance.AddDNA(en_gunners.LumberjackLarry, giftNum);
					Singleton<Player>.GetInstance.AddDNA(en_gunners.FamerPhil, giftNum);
					Singleton<Player>.GetInstance.AddDNA(en_gunners.CheerleaderChelsey, giftNum);
					Singleton<Player>.GetInstance.AddDNA(en_gunners.BabyBen, giftNum);
					break;
				case GiftType.gold:
					Singleton<Player>.GetInstance.AddGold(giftNum, false);
					break;
				case GiftType.scratchCard:
					Singleton<Player>.GetInstance.AddScratchCard(giftNum);
					break;
				case GiftType.dia:
					Singleton<Player>.GetInstance.AddDiamond(giftNum);
					break;
				case GiftType.ware:
					ZombieWareInfo info = Singleton<Player>.GetInstance.CreateCompensationZombieware();
					Singleton<Player>.GetInstance.AddZombieware(info);
					break;
			}
		}
	}

	/* 10.21 : 말풍선 종료 후 다시 뛰어가기 */
	void RunMore()
	{	
		// Continues from z 3 to z 0 and then returns to the pool.
		iTween.MoveTo(this.gameObject, iTween.Hash("z", 0, "speed", runSpeed, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToPool"));
		citizemState = en_citizenState.walk;
		PlayAnimation(citizemState);
	}

	/* 풀에 보관하기 */
	public void MoveToPool()
	{
		iTween.Stop(this.gameObject);
		// Moving under poolTrans takes the citizen out of the stage controller's hierarchy that
		// SpwanCitizen put it in.
		transform.parent = poolTrans;

		// The citizen stays active until the gift icon is hidden, so a gift animation still
		// running is not cut off.
		StartCoroutine(CheckBrainAnim());
	}

	IEnumerator CheckBrainAnim() {
		WaitForSeconds waitSec = new WaitForSeconds(1);
		while (true) {
			
			// Checked once per second, so deactivation can lag the icon by up to a second.
			if (!giftObject.activeInHierarchy) {
				gameObject.SetActive(false);
				break;
			}

			yield return waitSec;
		}
	}

	/* 애니메이션 재생하기*/
	public void PlayAnimation(en_citizenState animName)
	{
		// Stopping first makes a clip that is already playing restart from its beginning.
		zombieAnim.Stop();
		zombieAnim.Play(animName.ToString());
	}

	//시민 구출 보상 리턴
	GiftType GetGift() {
		// Range is inclusive on both ends. For example, 60 passes the 25 and 50 checks and stops
		// at 70, so it gives gold.
		float random = UnityEngine.Random.Range(0.0f, 100.0f);
		if (random <= 25) {		//25%
			return GiftType.brain;
		} else if (random <= 50) {	//25%
			return GiftType.dna;
		} else if (random <= 70) {	//20%
			return GiftType.gold;
		} else if (random <= 90) {	//20%
			return GiftType.scratchCard;
		} else if (random <= 99) {	//9%
			return GiftType.dia;
		} else {	//1%
			return GiftType.ware;
		}
	}

	//시민 구출 보상 양 리턴
	BigNumbers.BigNumber GetGiftNum(GiftType giftType) {
		BigNumbers.BigNumber giftNum = 1;

		switch (giftType) {
			case GiftType.brain:
				// Brain grows 11% per day: day 1 gives 10, and day 11 gives 10 × 1.11^10 ≈ 28.4
				// before ToIntString.
				giftNum = 10 * Math.Pow(1.11f, Singleton<StageController>.GetInstance.currentDay - 1);
				break;
			case GiftType.dna:
				// DNA grows linearly; day 10 gives 2 + 10 × 0.2 = 4.
				giftNum = 2 + Singleton<StageController>.GetInstance.currentDay * 0.2f;
				break;
			case GiftType.gold:
				StageController stageController = Singleton<StageController>.GetInstance;
				// Gold is thirty times the stage's base gold for the current day.
				giftNum = stageController._stageInfo.GetBaseGold(stageController.currentDay) * 30;
				break;
			case GiftType.scratchCard:
				giftNum = 1;
				break;
			case GiftType.dia:
				giftNum = 1;
				break;
			case GiftType.ware:
				giftNum = 1;
				break;
		}

		return giftNum.ToIntString();
	}

	//시민 선물 스프라이트 이름 리턴
	string GetGiftSpriteName(GiftType giftType) {
		string spriteName = string.Empty;

		switch (giftType) {
			case GiftType.brain:
				spriteName = "icon_brain";
				break;
			case GiftType.dna:
				spriteName = "dna_all";
				break;
			case GiftType.gold:
				spriteName = "icon_coin";
				break;
			case GiftType.scratchCard:
				spriteName = "icon_scratchCard2";
				break;
			case GiftType.dia:
				spriteName = "icon_diamond";
				break;
			case GiftType.ware:
				spriteName = "icon_zombieWareBox";
				break;
			default :
				// Reached only by a value outside the six GiftType members.
				spriteName = "icon_brain";
				break;
		}

		return spriteName;
	}

	//시민 선물 도착 좌표 리턴
	Vector3 GetEndPos(GiftType giftType) {
		Vector3 endPos = new Vector3();

		switch (giftType) {
			case GiftType.brain:
			case GiftType.gold:
			case GiftType.dia:
				// Brain, gold and diamonds all target a point 15 units above the inventory scale's
				// local position.
				endPos = Singleton<TopUIController>.GetInstance.invenScale.transform.localPosition + Vector3.up*15;
				break;
			case GiftType.scratchCard:
				endPos = Singleton<TopUIController>.GetInstance.scratchCardCenter.transform.position;
				break;
			case GiftType.ware:
				endPos = Singleton<TopUIController>.GetInstance.zombieWareIcon.transform.position;
				break;
			case GiftType.dna:
				endPos = Singleton<TopUIController>.GetInstance.gunnerInfoIcon.transform.position;
				break;
		}

		return endPos;
	}
}
