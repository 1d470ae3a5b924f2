// Battle_UI for the collections (JOBS D20-D25): the achievements panel's claim buttons, the zombie
// library and zombieware pages, the calendar's day and month cells with its clear-ticket and time
// travel dialogs, and the normal and premium scratch cards (each a cover texture that a camera's ray
// reaches, away from the other UI colliders). The gold-zombie dialog is made in Scenes.Bonus.cs.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static partial void BattleUICollections(Transform ui, DialogManager dm)
	{
		// ---- achievements: the panel is the dialog's content; each row's claim button ----
		AchievementsManager am = UnityEngine.Object.FindObjectOfType<AchievementsManager>();
		am.AchievePanel.transform.SetParent(dm.dialog_achievements.transform, false);
		am.AchievePanel.SetActive(true);
		foreach (AchievementsItem item in am.achivementItemArr)
		{
			item.receiveDiaGroup.GetComponent<UIWidget>().alpha = 0f;
			Button(item.receiveDiaBG, item, "OnReceiveButton");
			item.receiveDiamond = Obj("ReceiveDiamond", item.transform, typeof(UISprite), typeof(TweenPosition));
		}

		// ---- zombie library: a page per zombie type, a slot per variant (named "<type>_<n>") ----
		ZombieLibrary lib = dm.dialog_zombieLibrary.AddComponent<ZombieLibrary>();
		Button(lib.closeButton = Obj("Button_close", dm.dialog_zombieLibrary.transform), dm, "DisableZombieLibrary");
		foreach (en_zombieType t in Enum.GetValues(typeof(en_zombieType)))
		{
			if (t == en_zombieType.GoldZombie)
				continue;
			ZombieLibItem page = Add<ZombieLibItem>("Page_" + t, dm.dialog_zombieLibrary.transform);
			page.zl_type = t;
			page.zombie = new GameObject[13];
			page.diaArr = new GameObject[13];
			page.btnSpriteArr = new UISprite[13];
			for (int n = 0; n < 13; n++)
			{
				Transform slot = Obj("Slot" + n, page.transform).transform;
				page.zombie[n] = Obj(t + "_" + n, slot, typeof(UISprite));
				page.zombie[n].GetComponent<UISprite>().spriteName = "zp_" + t + n;
				page.btnSpriteArr[n] = Add<UISprite>("Locked", slot);
				Button(page.zombie[n], lib, "OnClickZombie", page.zombie[n].GetComponent<UISprite>(), page.zombie[n]);
				GameObject dia = page.diaArr[n] = Obj("Dia_" + t + "_" + n, slot, typeof(TweenAlpha));
				GameObject diaScale = Obj("DiaScale", dia.transform, typeof(TweenAlpha));
				GameObject diaObj = Obj("Diamond", dia.transform, typeof(TweenScale), typeof(TweenPosition));
				Button(dia, lib, "OnClickDiaIcon", dia, diaScale, diaObj, page.zombie[n]);
				page.zombie[n].SetActive(false);
				dia.SetActive(false);
			}
		}

		// ---- zombieware: a page per category, a button per item (its child 0 the "new" dot) ----
		dm.dialog_ZombieWare.AddComponent<ZombieWareDialog>();
		Button(Obj("Button_close", dm.dialog_ZombieWare.transform), dm, "DisableZombieWare");
		Type[] wares = { typeof(en_zwCloths), typeof(en_zwAccessorys), typeof(en_zwElectronics), typeof(en_zwHousehold), typeof(en_zwMedicines), typeof(en_zwFoods) };
		foreach (en_zombieWareType t in Enum.GetValues(typeof(en_zombieWareType)))
		{
			ZombieWare page = Add<ZombieWare>("Page_" + t, dm.dialog_ZombieWare.transform);
			page.type = t;
			page.zwTypeColor = new Color[wares.Length];
			int count = Enum.GetValues(wares[(int)t]).Length - 2;
			page.zombieWareButton = new UISprite[count];
			page.spriteNoti = new UISprite[count];
			page.zombieWareLevelGroup = new ZombieWareLevel[count];
			for (int i = 0; i < count; i++)
			{
				page.zombieWareButton[i] = Add<UISprite>("Item" + i, page.transform);
				page.spriteNoti[i] = Add<UISprite>("New", page.zombieWareButton[i].transform);
				page.spriteNoti[i].gameObject.SetActive(false);
				Button(page.zombieWareButton[i].gameObject, dm.dialog_ZombieWare.GetComponent<ZombieWareDialog>(), "OnClickItem", page.zombieWareButton[i]);
				page.zombieWareLevelGroup[i] = Add<ZombieWareLevel>("Level" + i, page.zombieWareButton[i].transform);
				page.zombieWareLevelGroup[i].levelSprite = Many<UISprite>(5, page.zombieWareLevelGroup[i].transform, "Level");
			}
		}

		// ---- calendar: 42 day cells, 12 month cells, the clear-ticket dialog and time travel ----
		// Its managers stay on at the UI root (GameManager starts them); what it shows is the
		// calendar dialog's content: the labels, the grids and the clear-ticket ask window.
		GameObject cal = GameObject.Find("Calendar");
		CalendarUIcontroller cui = cal.GetComponent<CalendarUIcontroller>();
		CalendarUIinput input = cal.GetComponent<CalendarUIinput>();
		input.buttonColor = new Color[3];
		Transform view = dm.dialog_calender.transform;
		foreach (FieldInfo f in typeof(CalendarUIcontroller).GetFields())
			if (f.FieldType == typeof(UILabel))
				f.SetValue(cui, Add<UILabel>(f.Name, view));
		cui.gridDay = Add<UIGrid>("Grid_day", view);
		for (int i = 0; i < 42; i++)
		{
			ItemDay day = Add<ItemDay>("Day" + i, cui.gridDay.transform);
			Button(day.gameObject, day, "OnClickDay");
			(day.clearIcon = Add<UISprite>("clearIcon", day.transform)).enabled = false;
		}
		cui.gridMonth = Add<UIGrid>("Grid_month", view);
		for (int i = 1; i <= 12; i++)
		{
			GameObject month = Obj("Month" + i, cui.gridMonth.transform, typeof(UISprite));
			Add<UILabel>("Num", month.transform);
			Add<UILabel>("Text", month.transform);
		}
		// Use() runs its effect on the ClearTicketDialog while the calendar closes, so it sits on the
		// calendar's object; clearDailog is the ask window with the yes/no buttons.
		ClearTicketDialog clear = cal.AddComponent<ClearTicketDialog>();
		cal.GetComponent<CalendarManager>().clearDialog = clear;
		cui.clearDailog = Obj("ClearDialog", view);
		clear.gridIcons = Add<UIGrid>("Grid_icons", cui.clearDailog.transform);
		clear.clearIcon = Obj("ClearIcon", clear.gridIcons.transform);
		clear.boomCount = Add<UILabel>("Label_boomCount", clear.clearIcon.transform);
		clear.diaIcon = Obj("DiaIcon", clear.gridIcons.transform);
		clear.diaCount = Add<UILabel>("Label_diaCount", clear.diaIcon.transform);
		Button(Obj("Button_YES", cui.clearDailog.transform), input, "OnClickYes");
		Button(Obj("Button_NO", cui.clearDailog.transform), input, "OnClickNo");
		cui.clearDailog.SetActive(false);
		TimeTravelPopup travel = dm.dialog_Timetravel.AddComponent<TimeTravelPopup>();
		Button(Obj("Button_YES", dm.dialog_Timetravel.transform), travel, "OnClickYES");
		Button(Obj("Button_NO", dm.dialog_Timetravel.transform), travel, "OnClickNO");
		Add<TimeTravel>("TimeTravel", ui);

		// ---- scratch cards: the normal and the premium tab ----
		ScratchCardDialog scratch = dm.dialog_scratchCard.AddComponent<ScratchCardDialog>();
		scratch.buttonSpriteColor = new Color[2];
		ScratchControl normal = Add<ScratchControl>("NormalScratchCard", dm.dialog_scratchCard.transform);
		scratch.normalScratchCardDialog = normal.gameObject;
		ScratchCover(normal.transform, new Vector3(100f, 0f, 0f), out normal.currentCamera, out normal.scratchImageObj, out normal.currentTexture, out normal.currentRender);
		Button(normal.confirmButton = Obj("Button_confirm", normal.transform), normal, "OnClickConfirmButton");
		normal.infoPopup = Obj("InfoPopup", normal.transform, typeof(UIPanel));
		normal.infoPopup.SetActive(false);
		Button(Obj("Button_buy", normal.transform), normal, "OnClickScratchCardBuyButton");
		PremiumScratchCardControl premium = Add<PremiumScratchCardControl>("PremiumScratchCard", dm.dialog_scratchCard.transform);
		scratch.premiumScratchCardDialog = premium.gameObject;
		ScratchCover(premium.transform, new Vector3(200f, 0f, 0f), out premium.currentCamera, out premium.scratchImageObj, out premium.currentTexture, out premium.currentRender);
		Button(premium.confirmButton = Obj("Button_confirm_premium", premium.transform), premium, "OnClickConfirmButton");
		premium.infoPopup = Obj("InfoPopup", premium.transform, typeof(UIPanel));
		premium.infoPopup.SetActive(false);
		premium.buyButtonGroup = Obj("BuyButtons", premium.transform);
		Button(premium.buyButton_1 = Obj("Button_buy_premium", premium.buyButtonGroup.transform, typeof(UISprite)), premium, "OnClickScratchCardBuyButton");
		Button(premium.buyButton_10 = Obj("Button_buy10_premium", premium.buyButtonGroup.transform, typeof(UISprite)), premium, "OnClickScratchCardBuyButton_10");
		premium.zw_effect = Obj("zw_effect", premium.transform, typeof(ParticleSystem));
		Button(normal.premiumScratchCardButton = Obj("Button_premium", normal.transform), scratch, "OnClickPremiumButton");
		Button(premium.normalScratchCardButton = Obj("Button_normal", premium.transform), scratch, "OnClickNormalButton");
		Button(Obj("Button_close", dm.dialog_scratchCard.transform), dm, "DisableScratchCard");
	}

	/// <summary>
	/// A scratch cover at a world spot of its own: a camera 10 units before it and the cover's box
	/// (4x4 units, the whole screen's middle) that the camera's ray meets; two opaque 128x128 covers
	/// (with cards, without) and the renderer that shows the copy being scratched.
	/// </summary>
	static void ScratchCover(Transform card, Vector3 at, out Camera cam, out GameObject cover, out Texture2D[] textures, out Renderer shown)
	{
		cover = Obj("ScratchImage", card, typeof(BoxCollider));
		cover.transform.position = at;
		cover.GetComponent<BoxCollider>().size = new Vector3(4f, 4f, 0.1f);
		cam = Add<Camera>("ScratchCamera", card);
		cam.transform.position = at - new Vector3(0f, 0f, 10f);
		textures = new Texture2D[2];
		for (int i = 0; i < 2; i++)
		{
			textures[i] = new Texture2D(128, 128);
			Color[] px = new Color[128 * 128];
			for (int p = 0; p < px.Length; p++)
				px[p] = Color.white;
			textures[i].SetPixels(px);
			textures[i].Apply();
		}
		shown = Add<Renderer>("Cover", cover.transform);
	}
}
