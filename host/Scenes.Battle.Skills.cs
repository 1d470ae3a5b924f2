// Battle_UI's skill parts (JOBS C17-C19): the floor the drag skills are thrown on, each drag
// button's ItemDrag parts (its icon, the floor target, the missile and the hit and end effects),
// the mine the mine skill throws, and the mana potion button. The skill buttons themselves, the
// mana group and the tooltip are made with the battle (Scenes.Battle.cs).
using UnityEngine;

public static partial class Scenes
{
	static partial void BattleUISkills(Transform ui, DialogManager dm)
	{
		// ItemDrag's ray meets the floor (layer 8 = en_layer.Floor) within 20 units. The stand-in
		// camera looks along +z, so the floor stands just behind the zombies' field: a throw lands
		// there (z 7), among the zombies that have just come up.
		GameObject floor = Obj("Floor", null, typeof(BoxCollider));
		floor.layer = 8;
		floor.transform.position = new Vector3(0f, 0f, 12f);
		floor.GetComponent<BoxCollider>().size = new Vector3(40f, 40f, 10f);

		// Each drag button: the icon under the finger, the target on the floor, the missile flying
		// from the gunners along a three-node path, and the hit and end effects at the target.
		UIRoot root = ui.GetComponent<UIRoot>();
		foreach (GameObject button in ui.GetComponentInChildren<DragItemGroup>().dragUIArr)
		{
			ItemDrag d = button.GetComponent<ItemDrag>();
			string n = button.name;
			d._Root = root;
			d.dragItemTrans = Hidden(Obj("DragIcon", button.transform, typeof(UISprite))).transform;
			d.floorTarget = Hidden(Obj(n + "_FloorTarget", null)).transform;
			d.missileObject = Hidden(Obj(n + "_Missile", null, typeof(iTweenPath))).transform;
			d.hitEffect = Hidden(Obj(n + "_HitEffect", null));
			d.endEffect = Hidden(Obj(n + "_EndEffect", null));
			d.startPos = new Vector3(0f, 1f, 0f);
			d.flyTime = 0.5f;
		}
		Engine.RegisterPrefab("3DModelPrefab/Mine/Mine", m =>
		{
			Mine mine = m.GetComponent<Mine>();
			m.AddComponent<iTweenPath>();
			mine.anim = m.AddComponent<Animation>();
			mine.collider = m.AddComponent<SphereCollider>();
			mine.collider.isTrigger = true;
			mine.effectOn = Hidden(Obj("EffectOn", m.transform));
			mine.effectHit = Hidden(Obj("EffectHit", m.transform));
		});

		// The mana potion button next to the mana gauge.
		Transform mana = ui.Find("BottomUI/StatusTab/ManaGroup");
		Button(Obj("Button_manaPotion", mana), mana.GetComponent<ManaController>(), "OnClickManaPotion");
	}
}
