using UnityEngine;

// The parts of scene_main the chest jobs run through that MainScene leaves out: the unlock dialog's labels and
// buttons, the reveal's item card, summary cards and glows, and the store page the dialog opens when diamonds are short.
public static class ChestScene
{
	// scene_main with the chest dialogs filled in, started, and the player gone to the chest shelf (tap on the shelf)
	public static UI_main Shelf()
	{
		UI_main ui = Build();
		// One frame runs the scene's Start, which has to happen before the tap so the shelf's
		// click handler is in place.
		Host.Step();
		Click(ui.shelvesCollider);
		// Gives the move to the chest shelf time to finish before callers tap the slots.
		Host.RunFor(1.2f);
		return ui;
	}

	// scene_main with the chest dialogs filled in, before its Start
	public static UI_main Build()
	{
		UI_main ui = MainScene.Build();
		// The unlock dialog is reached through its static instance, so MainScene.Build has to run
		// first for that instance to exist.
		Fill(UI_boxUnlock.instcance);
		Fill(ui.ui_newBox);
		// The store sits under the same root as the hub, because the unlock dialog opens it when
		// diamonds are short.
		Store(ui.transform.root);
		return ui;
	}

	static void Fill(UI_boxUnlock d)
	{
		Transform t = d.transform;
		d.exit = Node(t, "exit"); d.diban = Node(t, "diban");
		d.box_name = Add<UILabel>(t, "box_name"); d.diamond_num = Add<UILabel>(t, "diamond_num"); d.weapon_num = Add<UILabel>(t, "weapon_num");
		d.time_1 = Add<UILabel>(t, "time_1"); d.time_2 = Add<UILabel>(t, "time_2"); d.anotherUnlocking = Add<UILabel>(t, "anotherUnlocking");
		d.open_1 = Add<UILabel>(t, "open_1"); d.open_2 = Add<UILabel>(t, "open_2"); d.open_3 = Add<UILabel>(t, "open_3");
		d.open_2_cost = Add<UISprite>(t, "open_2_cost"); d.chestSpirite = Add<UISprite>(t, "chest"); d.openSprite = Add<UISprite>(t, "open");
	}

	static void Fill(UI_newBox b)
	{
		Transform t = b.transform;
		b.itemDiban = Node(t, "itemDiban");
		b.itemUI = Card(t, "itemUI");
		b.totalItemUI = Node(t, "totalItemUI");
		for (int i = 0; i < 3; i++) b.openTexiao[i] = Add<ParticleSystem>(t, "glow_" + i).transform;
		b.dialogItemShowINstance = Card(t, "itemCard");
		b.dialogItemShowINstance.gameObject.SetActive(false);
		b.dialogGoldShow = Money(t, "goldCard");
		b.dialogDiamondShow = Money(t, "diamondCard");
	}

	// an item card: name, icon, HP/attack and power, five stars
	static DialogItemShow Card(Transform parent, string name)
	{
		DialogItemShow c = Add<DialogItemShow>(parent, name);
		Transform t = c.transform;
		c.itemName = Add<UILabel>(t, "name"); c.itemIcon = Add<UISprite>(t, "icon");
		c.atkLife = Add<UISprite>(t, "atkLife"); c.atkLifeNum = Add<UILabel>(t, "atkLifeNum");
		c.power = Add<UISprite>(t, "power"); c.powerNum = Add<UILabel>(t, "powerNum");
		c.starTotal = Node(t, "stars");
		// The card's stars array is filled in place and is expected to hold five entries.
		for (int i = 0; i < 5; i++) c.stars[i] = Node(c.starTotal, "star_" + i);
		return c;
	}

	static DialogGoldShow Money(Transform parent, string name)
	{
		DialogGoldShow c = Add<DialogGoldShow>(parent, name);
		c.itemName = Add<UILabel>(c.transform, "name"); c.itemIcon = Add<UISprite>(c.transform, "icon");
		c.gold = Add<UISprite>(c.transform, "gold"); c.gold_num = Add<UILabel>(c.transform, "num");
		return c;
	}

	// the store page: tabs type_0..2 and six goods with the children MyStoreManager.Awake finds
	static void Store(Transform root)
	{
		GameObject store = new GameObject("UI_store");
		store.transform.parent = root;
		for (int i = 0; i < 3; i++) Add<UISprite>(Node(store.transform, "type_" + i), "Sprite");
		Transform all = Node(store.transform, "UI_gouMaiJieMian_diBan_da");
		for (int i = 1; i <= 6; i++)
		{
			Transform goods = Node(all, "UI_gouMaiJieMian_diBan_" + i);
			Add<UISprite>(goods, "UI_gouMaiJieMian_diBan_qian_1");
			Transform button = Node(goods, "UI_gouMaiJieMian_anNiu_1");
			Add<UILabel>(button, "Label_shuLiang"); Add<UILabel>(button, "Label_qian"); Node(button, "icon_qian");
			Node(Node(goods, "Sprite"), "Sprite");
		}
		// AddComponent on an active object runs Awake at once, so the goods and tabs must exist
		// before this line for MyStoreManager.Awake to find them.
		store.AddComponent<MyStoreManager>();
	}

	// a chest won in a quick battle, as JieSuan hands it over: UI_main.FixedUpdate shelves it in the first empty slot
	public static Chest Deliver(int key, float seconds)
	{
		Chest chest = new Chest(key, seconds, BoxState.locked);
		// The chest is set before the flag is raised, so the next FixedUpdate never sees the flag
		// without a chest.
		MyGameData.newLockedChest = chest;
		MyGameData.isNewLockedBoxReaward = true;
		// One step runs UI_main.FixedUpdate, which shelves the chest. The same object is returned,
		// so tests can check it with Assert.Same.
		Host.Step();
		return chest;
	}

	public static void Click(Transform t) { Click(t.gameObject); }
	public static void Click(Component c) { Click(c.gameObject); }
	/// <summary>
	/// Calls the registered onClick delegate directly, with no collider, camera or raycast. If the
	/// target's script has not registered a handler, the null delegate throws.
	/// </summary>
	public static void Click(GameObject go) { UIEventListener.Get(go).onClick(go); }

	static Transform Node(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.transform;
	}

	static T Add<T>(Transform parent, string name) where T : Component
	{
		// Each component gets its own child object, named as the scene scripts look it up.
		return Node(parent, name).gameObject.AddComponent<T>();
	}
}
