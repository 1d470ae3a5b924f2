// Intro: the sound and save managers that live through every scene, the logo fade and the
// first-run prologue (PrologueController, its skip button).
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterIntro()
	{
		Engine.RegisterScene("Intro", () =>
		{
			// Kept across scenes (Dontdestroy, GameDataManager.Awake).
			GameObject sound = Obj("SoundManager", null, typeof(SoundManager), typeof(Dontdestroy));
			SoundManager sm = sound.GetComponent<SoundManager>();
			sm.sfxSource = Add<AudioSource>("sfx", sound.transform);
			sm.bgmSource = Add<AudioSource>("bgm", sound.transform);
			sm.bgmSource.loop = true; // the music loops, as its source is set in the scene
			Array clips = Enum.GetValues(typeof(en_effectSound));
			sm.soundClipSound = new AudioClip[clips.Length];
			foreach (en_effectSound s in clips)
				sm.soundClipSound[(int)s] = new AudioClip { name = s.ToString() };
			Obj("GameDataManager", null, typeof(GameDataManager));

			// The logo fades in, then out (Intro.Start), then the load fade goes to the battle.
			Intro intro = Add<Intro>("IntroUI", null);
			intro.fadeInTweener = Add<TweenAlpha>("Logo", intro.transform);
			intro.tweenAlphaLoad = Add<TweenAlpha>("LoadFade", intro.transform);
			intro.tweenAlphaLoad.enabled = false;
			intro.tweenAlphaLoad.AddOnFinished(new EventDelegate(intro, "GoToBattleScene"));

			PrologueController prologue = Add<PrologueController>("Prologue", null);
			prologue.prologueUI = Add<PrologueUI>("PrologueUI", prologue.transform);
			prologue.skipButton = Obj("Button_skip", prologue.transform, typeof(BoxCollider), typeof(UIButton));
			prologue.skipButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(prologue, "OnClickSkipButton"));
			prologue.skipButton.SetActive(false);
			// Each picture and text fades in when its step comes (off until then); the third cut
			// scene also slides in, and the zombies of the fourth shake their parent.
			Transform zombies = Obj("Zombies", prologue.prologueUI.transform).transform;
			foreach (var f in typeof(PrologueUI).GetFields())
			{
				bool slides = f.Name == "labelDesc2" || f.Name.StartsWith("spriteCutScene3_");
				GameObject g = Obj(f.Name, f.Name.StartsWith("spriteCutScene4_") ? zombies : prologue.prologueUI.transform, f.FieldType, typeof(TweenAlpha));
				if (slides)
					g.AddComponent<TweenPosition>();
				Component w = g.GetComponent(f.FieldType);
				f.SetValue(prologue.prologueUI, w);
				w.gameObject.SetActive(false);
			}
		});
	}
}
