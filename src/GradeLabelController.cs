/*
 * Grades a position by its distance from the perfect line at z −12.5 and shows the matching
 * animated label. It also tracks the current and total combo and reports each grade to
 * BonusPlayer.
 */
using UnityEngine;
public class GradeLabelController : Singleton<GradeLabelController> {

	public UILabel[] labelGradeArr;
	public TweenPosition[] tweenPosArr;
	public TweenAlpha[] tweenAlphaArr;
	
	public UILabel labelCombo;
	public UILabel labelComboNum;
	public TweenScale tweenScaleCombo;
	
	int combo;
	bool isCombo;
	
	int totalCombo;
	
	float perfectLine;
	
	void Awake()
	{
		combo = 0;
		totalCombo = 0;
		
		perfectLine = -12.5f;
	}
	
	public void JudgeGrade(float z_pos)
	{
		float err_range = perfectLine - z_pos;
		err_range = System.Math.Abs(err_range);
		StaticSet.en_grade grade;
		
		// The thresholds apply to the absolute distance: 0.05 gives Perfact, 0.25 gives Good, and
		// 0.45 gives Miss.
		if(err_range < 0.1f)
		{
			grade = StaticSet.en_grade.Perfact;
		}else if(err_range < 0.2f)
		{
			grade = StaticSet.en_grade.Great;
		}else if(err_range < 0.3f)
		{
			grade = StaticSet.en_grade.Good;
		}else if(err_range < 0.4f)
		{
			grade = StaticSet.en_grade.Bad;
		}else
		{
			grade = StaticSet.en_grade.Miss;
		}
		
		
		ShowGradeLable(grade);
		// The combo check reads the count after ShowGradeLable has already updated it for this
		// grade.
		Singleton<BonusPlayer>.GetInstance.StackGradeNum(grade, combo > 0);
	}
	
	public void ShowGradeLable(StaticSet.en_grade grade)
	{
		// The three arrays are indexed by the grade's enum value and must follow the enum order.
		labelGradeArr[(int)grade].gameObject.SetActive(true);
		tweenPosArr[(int)grade].ResetToBeginning();
		tweenPosArr[(int)grade].PlayForward();
		tweenAlphaArr[(int)grade].ResetToBeginning();
		tweenAlphaArr[(int)grade].PlayForward();
		
		// Grades whose value is at or below Good extend the combo; any worse grade resets it to
		// zero and hides the combo labels.
		if((int)grade <= (int)StaticSet.en_grade.Good)
		{
			// The first good grade only arms the combo, and the counter rises from the second one
			// on, so three good grades in a row show 2.
			if(isCombo)
			{
				combo++;
				totalCombo++;
				Singleton<BonusPlayer>.GetInstance.totalComboNum = totalCombo;
				labelComboNum.text = combo.ToString();
				SetVisibleComboLabel(true);
				tweenScaleCombo.ResetToBeginning();
				tweenScaleCombo.PlayForward();
			}else
			{
				isCombo = true;
			}
		}else
		{
			isCombo = false;
			combo = 0;
			labelComboNum.text = combo.ToString();
			SetVisibleComboLabel(false);
		}
	}
	
	public void SetVisibleComboLabel(bool visible)
	{
		labelCombo.gameObject.SetActive(visible);
		labelComboNum.gameObject.SetActive(visible);
	}
}
