// Battle_UI for guidance and dialogs (JOBS G35-G36): the exit dialog's buttons and the toast panel.
// The first-battle tutorial and the tip boxes are made in Scenes.Battle.cs.
using UnityEngine;

public static partial class Scenes
{
	static partial void BattleUIGuidance(Transform ui, DialogManager dm)
	{
		// The back key opens dialog_exitGame when no dialog is open (GameManager.Update).
		Button(Obj("Button_YES", dm.dialog_exitGame.transform), dm, "ExitDialog_Button_YES");
		Button(Obj("Button_NO", dm.dialog_exitGame.transform), dm, "ExitDialog_Button_NO");

		// The toast (NotificationMessage): hidden until a message fades it in.
		dm.notiDialog = Add<UIPanel>("NotiDialog", dm.transform);
		dm.notiDialog.alpha = 0f;
		dm.notiMSG = Add<UILabel>("Label_noti", dm.notiDialog.transform);
	}
}
