/*
 * Bundles the play, stage, skill, gunner and tutorial sections into one serializable object: the
 * constructor gives each a new default instance, and UpdateData calls each section's own
 * UpdateData in a fixed order.
 */
using System;
using UnityEngine;

[Serializable]
public class AllData
{
	public PlayData playData;

	public StageData stageData;

	public SkillData skillData;

	public Gunnerdata gunnerData;

	public TutorialData tutorialData;

	public AllData()
	{
		this.playData = new PlayData();
		this.stageData = new StageData();
		this.skillData = new SkillData();
		this.gunnerData = new Gunnerdata();
		this.tutorialData = new TutorialData();
	}

	public void UpdateData()
	{
		this.playData.UpdateData();
		this.stageData.UpdateData();
		this.skillData.UpdateData();
		this.gunnerData.UpdateData();
		this.tutorialData.UpdateData();
	}
}
