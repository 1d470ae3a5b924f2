/*
 * Colors a grade button's sub-grade pips.
 */
using UnityEngine;

public class GradeButtonControl : MonoBehaviour 
{
	public UISprite	button;
	public Color[] levelColor;
	public UISprite[] subGradeSprite;
	public UISprite sprite_price;
	public UILabel label_price;
	public GameObject masterLabel;
	private Player _player;

	public void SetButtonSprite(string spriteName)
	{
		button.spriteName = spriteName;
	}

	/// <summary>
	/// Pips below subGrade mod 6 take levelColor[i+1] and the rest take levelColor[0]; for example,
	/// subGrade 8 lights the first two pips.
	/// </summary>
	public void SetSubGrade(int subGrade)
	{
		for(int i = 0; i < subGradeSprite.Length; ++i)
		{
			if(i < subGrade % 6)
				subGradeSprite[i].color = levelColor[i+1];
			else
				subGradeSprite[i].color = levelColor[0];
		}
	}
}
