/*
 * Runs a scrolling radio ticker. Each pass puts the label at the right anchor, picks a random
 * localized message and moves it left with iTween, whose completion calls RadioEnd to start the
 * next pass.
 */
using UnityEngine;
using System.Text;

public class RadioControl : MonoBehaviour {

	public UILabel			radioText;

	public Transform		rightPosition;

	public Transform		leftPosition;
	public Transform		tempPosition;

	private StringBuilder	radioString;

	private void Awake() {
		radioString = new StringBuilder();
	}

	private void OnEnable () {
		MakeRadioText();
	}
	
	public void MakeRadioText() {
		try {
			radioText.transform.position = rightPosition.position;
			radioString.Length = 0;
			
			// Random.Range on ints excludes the upper bound, so the category is 1 to 4 and the
			// number is 1 to 10, or 1 to 11 for tips, as in radio_tip_11.
			switch(Random.Range(1, 4+1)) {
			case 1: // DIARY
				radioString.Append("radio_diary_");
				radioString.Append(Random.Range(1, 11));
				break;
			case 2: // FUN
				radioString.Append("radio_fun_");
				radioString.Append(Random.Range(1, 11));
				break;
			case 3: // Gunner
				radioString.Append("radio_gunner_");
				radioString.Append(Random.Range(1, 11));
				break;
			case 4: // TIP
				radioString.Append("radio_tip_");
				radioString.Append(Random.Range(1, 12));
				break;
			default:
				radioString.Append("radio_tip_");
				radioString.Append(Random.Range(1, 12));
				break;
			}
			radioText.text = Localization.Get(radioString.ToString());
			// The target adds the label width past the left anchor so the text scrolls fully off,
			// and ignoreTimescale keeps it moving while paused. If anything throws, the loop ends
			// because no completion callback is set.
			iTween.MoveTo(radioText.gameObject,
			              iTween.Hash("islocal",true, 
			            	"position",leftPosition.localPosition + Vector3.left * radioText.width,
			              	"ignoreTimescale",true,
			              	"speed",100f,
			              	"easetype",iTween.EaseType.linear,
			              	"oncompletetarget",this.gameObject,
			              	"oncomplete","RadioEnd")
			              );
		} catch(System.Exception) {}
	}

	public void RadioEnd(){
		MakeRadioText();
	}
}
