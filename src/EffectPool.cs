/*
 * Holds scene-assigned particle systems and NGUI tween labels and plays them on demand as
 * round-robin pools. Each Show method moves the next entry of its array to the given position,
 * plays it, and advances that array's index, wrapping to 0 at the end, so the oldest instance is
 * reused instead of a new one being created. Start fills the headshot and miss text arrays from
 * the children of two named scene groups. Fever and headshot-skill effects are switched on and off
 * by index instead of played, and the single skill effects are plain fields that skill classes
 * activate directly.
 */
using UnityEngine;


	public class EffectPool : Singleton<EffectPool> {
		



	
	
	
		public ParticleSystem[] deathBloodArr;		//effect
		/// <summary>
		/// Index of the next deathBloodArr entry to use; each index field below works the same way
		/// for its own array.
		/// </summary>
		private int bloodEffIndex =0;
		public ParticleSystem[] deathGoldArr;		//effect
		private int goldEffIndex =0;
		public ParticleSystem[] groundBloodArr;		//effect
		private int groundBloodEffIndex=0;
		public ParticleSystem[] groundGoldBloodArr;		//effect
		private int groundGoldBloodEffIndex=0;
		public ParticleSystem[] coinEffArr;		//effect
		private int coinEffIndex=0;
		public ParticleSystem[] sliceBolldArr;		//effect
		public Transform sliceParent;		//effect
		private int sliceBolldIndex=0;


		public ParticleSystem[] dustArr;		//effect
		private int dustIndex=0;


		public ParticleSystem[] headShotArr;		//effect
		/// <summary>
		/// Filled in Start from HeadshotDamageGroup children and read with headShotIndex, so it
		/// needs at least as many entries as headShotArr.
		/// </summary>
		public UILabel[] headshotDamageArr;
		public TweenPosition[] headshotPosition;
		public TweenAlpha[] headshotAlpha;
		private int headShotIndex=0;
	
		public TweenPosition[] missPosition;
		public TweenAlpha[] missAlpha;
		private int missShotIndex=0;


		public ParticleSystem[] jackpotCoinArr;		//effect
		private int jackpotIndex=0;

		//UI
		public ParticleSystem[] feverArr;
		public ParticleSystem[] headShotSkillArr;
	
		//升级
		public ParticleSystem[] levelUpArr;		//effect
		private int levelUpIndex=0;

		public ParticleSystem[] resurectionArr;		//effect
		private int resurectioIndex=0;

		//skill
		public ParticleSystem autoslash;		
		public ParticleSystem airAttack;		
		public ParticleSystem shield;		
		public ParticleSystem push;		
		public ParticleSystem small;		
		public ParticleSystem blizzard;		
		public ParticleSystem timeSleepOn;
		public ParticleSystem timeSleepOff;

		//dwarf
		public ParticleSystem[] dwarfEffArr;		//effect
	
	
		// Use this for initialization

		void Start () {
			// Allocates fixed five-slot arrays, replacing any inspector values; the loops below
			// fill one slot per child of each group, so each group is expected to hold at most
			// five children.
			headshotDamageArr= new UILabel[5];
			headshotPosition= new TweenPosition[5];
			headshotAlpha= new TweenAlpha[5];

		// The bonus stage (BonusStage2) has no headshot or miss groups, so those arrays stay empty
		// of components there.
		if(Application.loadedLevelName.Equals("BonusStage2"))
			return;
		
			// GameObject.Find only returns active objects, so these groups must exist and be
			// active in every scene other than BonusStage2.
			Transform headshotGroup = GameObject.Find ("HeadshotDamageGroup").transform;
			for( int i = 0 ; i < headshotGroup.childCount; i ++){
				headshotDamageArr [i] = headshotGroup.GetChild (i).GetComponent<UILabel> ();
				headshotPosition[i] = headshotGroup.GetChild (i).GetComponent<TweenPosition> ();
				headshotAlpha[i] = headshotGroup.GetChild (i).GetComponent<TweenAlpha> ();
			}

			missPosition = new TweenPosition[5];
			missAlpha = new TweenAlpha[5];
			Transform missGroup = GameObject.Find ("MissShotGroup").transform;
			for( int i = 0 ; i < missGroup.childCount; i ++){
				missPosition[i] = missGroup.GetChild (i).GetComponent<TweenPosition> ();
				missAlpha[i] = missGroup.GetChild (i).GetComponent<TweenAlpha> ();
			}
		
		}
	
	
		//시체
		public void ShowDeathBlood(Vector3 _pos){
			deathBloodArr[bloodEffIndex].transform.position = _pos;
			deathBloodArr [bloodEffIndex].Play();
			// Pre-increment then compare: with 3 entries the index goes 0, 1, 2, 0, so a fourth
			// call moves and replays the first system.
			if(++bloodEffIndex >= deathBloodArr.Length )
				bloodEffIndex = 0;
		}

		//금화시체
		public void ShowGoldBlood(Vector3 _pos){
			deathGoldArr[goldEffIndex].transform.position = _pos;
			deathGoldArr [goldEffIndex].Play();
			if(++goldEffIndex >= deathGoldArr.Length )
				goldEffIndex = 0;
		}


		//쓰러질때 피
		public void ShowGroundBlood(Vector3 _pos){
			groundBloodArr[groundBloodEffIndex].transform.position = _pos;
			groundBloodArr [groundBloodEffIndex].Play();
			if(++groundBloodEffIndex >= groundBloodArr.Length )
				groundBloodEffIndex = 0;
		}

		//쓰러질때 금피
		public void ShowGroundGoldBlood(Vector3 _pos){
			groundGoldBloodArr[groundGoldBloodEffIndex].transform.position = _pos;
			groundGoldBloodArr [groundGoldBloodEffIndex].Play();
			if(++groundGoldBloodEffIndex >= groundGoldBloodArr.Length )
				groundGoldBloodEffIndex = 0;
		}

		//코인
		public void ShowCoinEff(Vector3 _pos){
			// The height is overwritten with 0.04, so coin effects sit just above ground level
			// whatever y the caller passed.
			_pos.y = 0.04f;
			coinEffArr[coinEffIndex].transform.position = _pos;
			coinEffArr [coinEffIndex].Play();
			if(++coinEffIndex >= coinEffArr.Length )
				coinEffIndex = 0;
		}
		//슬라이드할때 피
		public void ShowSliceBlood(Vector3 _pos, Vector3 _rot){
			sliceBolldArr[sliceBolldIndex].transform.position = _pos;
			// Rotate turns relative to the current rotation, so the caller's angles plus an
			// 80-degree turn about the back axis add onto whatever rotation the reused system kept
			// from earlier calls.
			sliceBolldArr[sliceBolldIndex].transform.Rotate(_rot + Vector3.back*80);
			sliceBolldArr [sliceBolldIndex].Play();
			if(++sliceBolldIndex >= sliceBolldArr.Length )
				sliceBolldIndex = 0;
		}
		
		//먼지
		public void ShowDust(Vector3 _pos){
			dustArr[dustIndex].transform.position = _pos;
			dustArr [dustIndex].Play();
			if(++dustIndex >= dustArr.Length )
				dustIndex = 0;
		}


		//헤드샷
		public void ShowHeadShot(Vector2 _pos,string damage){
			// _pos is a UI-space position and is applied as localPosition, not as a world
			// position.
			headShotArr[headShotIndex].transform.localPosition = _pos;
			headShotArr [headShotIndex].Play();

			// The damage text gets a leading minus: damage "25" shows as "-25".
			headshotDamageArr [headShotIndex].text = "-"+damage;
			headshotPosition[headShotIndex].ResetToBeginning();
			// The number rises 100 units: for _pos (100,200) it tweens from (100,230) to
			// (100,330), restarting from the beginning even if the previous tween is still
			// running.
			headshotPosition[headShotIndex].from = _pos + Vector2.up * 30;
			headshotPosition[headShotIndex].to = _pos + Vector2.up * 130;
			headshotPosition[headShotIndex].PlayForward();

			headshotAlpha[headShotIndex].ResetToBeginning();
			headshotAlpha[headShotIndex].PlayForward();

			// The wrap uses headShotArr.Length, so the label and tween arrays share this index and
			// must be at least as long.
			if(++headShotIndex >= headShotArr.Length )
				headShotIndex = 0;
		}

		public void MissShot(Vector2 _pos){
		

			missPosition[missShotIndex].ResetToBeginning();
			missPosition[missShotIndex].from = _pos + Vector2.up * 30;
			missPosition[missShotIndex].to = _pos + Vector2.up * 130;
			missPosition[missShotIndex].PlayForward();
			
			missAlpha[missShotIndex].ResetToBeginning();
			missAlpha[missShotIndex].PlayForward();
			
			// Wraps on missPosition.Length; missAlpha shares the same index.
			if(++missShotIndex >= missPosition.Length )
				missShotIndex = 0;
		}
		//금화
		public void ShowJackpotCoin(Vector3 _pos){
			
			jackpotCoinArr[jackpotIndex].transform.position = _pos;
			jackpotCoinArr [jackpotIndex].Play();
			if(++jackpotIndex >= jackpotCoinArr.Length )
				jackpotIndex = 0;
		}
		//피버모드
		public void ShowFeverEff(en_gunners gunner,bool isShow){
		
			// The index is the gunner enum's numeric value, so feverArr must be ordered to match
			// en_gunners; the effect stays active until called again with false.
			feverArr[(int)gunner].gameObject.SetActive(isShow);
		}

	public void ShowHeadShotSkillEff(int index, bool isShow){
		
		headShotSkillArr[index].gameObject.SetActive(isShow);
	}

	public void ShowLevelUpEff(Vector3 _pos){
		
		levelUpArr[levelUpIndex].transform.position = _pos;
		levelUpArr [levelUpIndex].Play();
		if(++levelUpIndex >= levelUpArr.Length )
			levelUpIndex = 0;
	}

		public void ShowResurectionEff(Vector3 _pos){
			
			resurectionArr[resurectioIndex].transform.position = _pos;
			resurectionArr [resurectioIndex].Play();
			if(++resurectioIndex >= resurectionArr.Length )
				resurectioIndex = 0;
		}

	/// <summary>
	/// Returns a new copy of the given system through Instantiate, outside the round-robin arrays.
	/// </summary>
	ParticleSystem CopyEffect( ParticleSystem _effect){
			return Instantiate(_effect);		
		}

		
	}
