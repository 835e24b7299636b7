/*
 * Builds the game's prefabs and scenes in code and registers them with UnityPlayer. Register must
 * run first. It fills the static prefab fields, and the scene builders it registers read those
 * fields when a scene is built. Each builder is assembled from small helpers: Obj makes a named,
 * tagged and placed object, and Label, Button and Reach add a Text, a Button with its click
 * action, or a trigger capsule. Round lays out what every played scene shares and returns its
 * GameManager, and Tutorial and Stage add their players, crates and arena on top. Objects placed
 * at 9999 count as out of view for Game.InView until a script moves them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes and prefabs, built in code with the objects, components and field values that the scripts look
// up, wired as Unity's inspector would wire them. Art (sprites, materials, clips) is a blank placeholder.
public static class Scenes
{
	/// <summary>
	/// Filled once by Register and handed to each GameManager that Manager builds; jetpack is also
	/// read by Hero.
	/// </summary>
	static GameObject[] skins, hats, items, weaponSkins;
	static GameObject boxAir, jetpack, deathEffect, point;

	public static void Register()
	{
		// The prefab crate sits at height 0; the tutorial builds its own crate at 30 instead.
		boxAir = UnityPlayer.Prefab(() => Crate(0f));
		jetpack = UnityPlayer.Prefab(() => Obj("jetpack"));
		jetpack.AddComponent<MeshRenderer>();
		deathEffect = UnityPlayer.Prefab(() => Obj("deathEffect"));
		point = UnityPlayer.Prefab(() => Obj("point"));
		point.AddComponent<SpriteRenderer>();
		skins = new GameObject[4];
		hats = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Copied on each pass because a C# for loop shares one i across passes. A lambda that
			// runs after the loop would otherwise see 4 and build hero4 every time.
			int n = i;
			skins[i] = UnityPlayer.Prefab(() => Hero("hero" + n));
			hats[i] = UnityPlayer.Prefab(() => Obj("hat" + n));
			// Hat 0 is the one index set apart here, as in Shop, where button 0 gets no lock.
			if (i > 0) hats[i].AddComponent<MeshRenderer>();
		}
		string[] itemNames = { "Knife", "Shotgun", "Flamegun", "Sawchain", "Speed", "Cam", "Shield", "Jetpack" };
		// Eight prefabs tagged Item, each named as in the list and given a trigger reach of 0.6.
		items = Array.ConvertAll(itemNames, name => UnityPlayer.Prefab(() => Reach(Obj(name, null, "Item"), 0.6f)));
		// The weapons in the hand are scaled down by Controll (0.008, 0.005): their reach is in their own units.
		weaponSkins = new[] { null, UnityPlayer.Prefab(() => Reach(Obj("shotgun"), 200f)),
			UnityPlayer.Prefab(() => Reach(Obj("flamethrower"), 300f)), UnityPlayer.Prefab(() => Reach(Obj("chainsaw"), 125f)) };
		// firstScene's TurnTo is given MainMenu as its next scene, which is the scene Game.Boot
		// steps frames until it reaches.
		UnityPlayer.AddScene("start", () => Obj("TurnToFirst").AddComponent<TurnToFirst>());
		UnityPlayer.AddScene("firstScene", () =>
		{
			TurnTo turnTo = Obj("TurnTo").AddComponent<TurnTo>();
			turnTo.nextSceneName = "MainMenu";
			turnTo.timeB = 0.5f;
		});
		UnityPlayer.AddScene("MainMenu", MainMenu);
		UnityPlayer.AddScene("tutorial", Tutorial);
		// Stage scenes are named "1" to "4"; stage is copied per pass for the same reason as n
		// above.
		for (int i = 1; i <= 4; i++)
		{
			int stage = i;
			UnityPlayer.AddScene("" + i, () => Stage(stage));
		}
	}

	/// <summary>
	/// Parents the object before setting localPosition, so x, y and z are relative to the parent
	/// when there is one and world coordinates otherwise.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0f, float y = 0f, float z = 0f)
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A trigger capsule gets OnTriggerStay from any overlapping collider under another root, so
	/// radius is the weapon's or item's reach.
	/// </summary>
	static GameObject Reach(GameObject go, float radius)
	{
		CapsuleCollider reach = go.AddComponent<CapsuleCollider>();
		reach.isTrigger = true;
		reach.radius = radius;
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "", float y = 0f)
	{
		Text label = Obj(name, parent, y: y).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// onClick is a plain Action that Game.Tap calls directly once the button is enabled and in
	/// view.
	/// </summary>
	static GameObject Button(string name, GameObject parent, Action onClick)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Button>().onClick = onClick;
		return go;
	}

	/// <summary>
	/// Each name becomes a top-level object of that name holding one AudioSource.
	/// </summary>
	static void Sounds(params string[] names)
	{
		foreach (string name in names) Obj(name).AddComponent<AudioSource>();
	}

	// A player: every skin prefab, the tutorial's player and its enemy.
	static GameObject Hero(string name)
	{
		// Tagged Player. In the tutorial the name passed in is later replaced by RefreshName's
		// Start.
		GameObject hero = Obj(name, null, "Player");
		hero.AddComponent<Rigidbody>();
		hero.AddComponent<CapsuleCollider>();
		Controll controll = hero.AddComponent<Controll>();
		controll.attackDelay = 1f;
		controll.attackMoveMax = 0.4f;
		controll.jetpackPlayer = jetpack;
		// The sprite is named after the hero; miniMap puts this Icon on the hero's marker.
		controll.Icon = new Sprite { name = name };
		GameObject skin = Obj("skin", hero);
		skin.AddComponent<Animator>();
		skin.AddComponent<SkinnedMeshRenderer>().material = new Material { name = name };
		// Game.Screen takes any root object with a deadAnim child to be a player and reads this
		// child's activeSelf as dead or alive.
		Obj("deadAnim", hero);
		GameObject texture = Obj("texture", hero);
		texture.AddComponent<MeshRenderer>();
		texture.AddComponent<CopyMaterial>().fromMaterial = skin;
		Obj("downCircle", hero).AddComponent<SpriteRenderer>();
		Obj("effect_speed", hero);
		Obj("effect_slash", hero).AddComponent<TrailRenderer>();
		Obj("wayCircle", hero);
		// RefreshName names the hero on Start, from Menu.names for a bot or from the Nickname pref
		// otherwise, and keeps the label on the hero.
		Label("playerName", hero, y: 2f).gameObject.AddComponent<RefreshName>();
		Obj("bar", Obj("RefreshSlash", hero)).AddComponent<RefreshSlash>();
		Obj("bar", Obj("RefreshKiller", hero)).AddComponent<RefreshKiller>();
		Obj("shieldEffect", hero);
		// The hand sits at local (0, 1, 0.5), so the weapon's transform.root is the hero.
		controll.weapon = Obj("weapon", Obj("hand", hero, y: 1f, z: 0.5f));
		controll.weapon.AddComponent<Animation>();
		return hero;
	}

	static GameObject Crate(float y)
	{
		GameObject crate = Obj("Box_air", y: y);
		BoxAir box = crate.AddComponent<BoxAir>();
		box.parachute = Obj("parachute", crate);
		box.box = Obj("box", crate);
		// Rotate adds speed times deltaTime to the box's Y angle each frame, so it turns 90
		// degrees a second.
		box.box.AddComponent<Rotate>().speed = 90f;
		box.box.AddComponent<Animation>();
		box.shadow = Obj("shadow", crate);
		box.shadow.AddComponent<SpriteRenderer>();
		return crate;
	}

	static GameObject MainCamera()
	{
		// Tagged MainCamera so the stub's Camera.main finds it. The name "Main Camera" is where
		// the Android answers are sent.
		GameObject camera = Obj("Main Camera", null, "MainCamera", 0f, 30f, -15f);
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>
	/// The levelShow label goes under the given hud or menu screen. Every manager gets the same
	/// prefab arrays that Register built.
	/// </summary>
	static GameManager Manager(bool inMenu, GameObject hud)
	{
		GameObject go = Obj("GameManager");
		go.AddComponent<AudioSource>();
		GameManager manager = go.AddComponent<GameManager>();
		manager.inMenu = inMenu;
		manager.levelShow = Label("levelShow", hud);
		manager.playerSpeed = 25f;
		manager.Skins = skins;
		manager.Hats = hats;
		manager.BoxAir = boxAir;
		manager.Items = items;
		manager.WeaponSkins = weaponSkins;
		manager.Effects = new[] { deathEffect };
		manager.startClip = new AudioClip();
		return manager;
	}

	static void MainMenu()
	{
		// Service sits on the camera so that it receives the Android answers sent to "Main
		// Camera".
		Service service = MainCamera().AddComponent<Service>();
		Obj("ADS").AddComponent<AdsManager>();
		Obj("IAP").AddComponent<Purchaser>();
		Sounds("s_click", "s_rewardWindow");
		GameObject main = Obj("mainScreen");
		GameManager manager = Manager(true, main);
		Menu menu = manager.gameObject.AddComponent<Menu>();
		menu.Levels = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		menu.LevelHeader = new[] { "草原", "沙漠", "雪山", "熔岩" };
		Obj("level_bg").AddComponent<SpriteRenderer>();
		Obj("level_lock").AddComponent<SpriteRenderer>();
		Label("t_stage", main);
		Label("t_description", main);
		Label("t_gold", main);
		// Game.Type sets this field's text and then calls onEndEdit, which reaches
		// ChangedNickname.
		Obj("InputField", main).AddComponent<InputField>().onEndEdit = menu.ChangedNickname;
		Button("b_Play", main, menu.ButtonPlay).AddComponent<ButtonZfix>();
		Button("b_left", main, () => menu.ChangeLevel(-1)).AddComponent<ButtonLeftRightAnimation>().invers = -1;
		Button("b_right", main, () => menu.ChangeLevel(1)).AddComponent<ButtonLeftRightAnimation>().invers = 1;
		Button("b_name", main, menu.GetInputName);
		Button("b_skins", main, menu.ButtonSkin).AddComponent<ButtonClickEffect>();
		Button("b_hats", main, menu.ButtonHat).AddComponent<ButtonClickEffect>();
		Button("b_noAds", main, menu.ButtonNoADSbuy);
		menu.freeGold1 = Button("freeGold1", main, menu.ButtonReward200);
		Button("b_info", main, service.OpenInfo);
		// The close button's lambda captures information. Because the panel starts inactive,
		// Game.InView hides both the panel and b_closeInfo until OpenInfo shows them.
		GameObject information = Obj("Information", Obj("Canvas"));
		Button("b_closeInfo", information, () => information.SetActive(false));
		information.SetActive(false);
		Button("b_back", null, menu.ButtonExit);
		SkinPlace place = Obj("SkinPlace", null, "Untagged", 0f, -3f, -20f).AddComponent<SkinPlace>();
		Shop("skinScreen", true, place.RefreshSkin, menu.ButtonUnlockSkin, place.VideoSkin, menu.ButtonBuySkins);
		// Found by name, so it depends on the Shop call just above having built skinScreen.
		menu.freeGold2 = Button("freeGold2", GameObject.Find("skinScreen"), menu.ButtonReward200);
		Shop("hatScreen", false, place.RefreshSkinHat, menu.ButtonUnlockHat, place.VideoHat, menu.ButtonBuyHats);
		Obj("Loading", null, "Untagged", 0f, 9999f);
		// Parked at 9999 until RewardWindow.ShowRewardWindow moves it to local zero. Only then do
		// its three buttons pass Game.InView.
		GameObject window = Obj("rewardWindow2", null, "Untagged", 0f, 9999f);
		window.AddComponent<RewardWindow>();
		Button("b_rewardKiller", window, menu.ButtonRewardKiller);
		Button("b_rewardSpeed", window, menu.ButtonRewardSpeed);
		Button("b_noThanks", window, menu.ButtonNoThx);
	}

	// The skin or hat screen: a button for each, named by its index, each but 0 with its lock.
	static void Shop(string name, bool skin, Action<GameObject> choose, Action unlock, Action video, Action buy)
	{
		// The screen starts at x 9999, outside Game.InView's 900 limit, and its buttons are named
		// 0 to 3.
		GameObject screen = Obj(name, null, "Untagged", 9999f);
		for (int i = 0; i < 4; i++)
		{
			GameObject button = Obj("" + i, screen);
			// button is declared inside the loop body, so each click hands choose its own object.
			button.AddComponent<Button>().onClick = () => choose(button);
			if (i == 0) continue;
			// Purchaser.Unlock looks up this child by the name "lock" and reruns its Start after a
			// purchase.
			LockSkin lockSkin = Obj("lock", button).AddComponent<LockSkin>();
			lockSkin.skin = skin;
			lockSkin.hat = !skin;
		}
		Button("b_unlock", screen, unlock);
		Button("b_video", screen, video);
		Button("b_buyAll", screen, buy);
	}

	// What every round holds: the tutorial's and each stage's.
	static GameManager Round()
	{
		// Round must run before the tutorial or stage adds its objects, since they look up the
		// camera and hud it makes.
		GameObject camera = MainCamera();
		camera.AddComponent<CameraMovement>().speed = 3f;
		camera.AddComponent<Service>();
		Obj("ADS").AddComponent<AdsManager>();
		GameObject hud = Obj("hud");
		GameManager manager = Manager(false, hud);
		miniMap map = Obj("map", hud).AddComponent<miniMap>();
		map.point = point;
		// Markers are drawn at a tenth of world distance: an item at world (10, 0, -20) gets a
		// marker at local (1, -2).
		map.scale = 0.1f;
		Sounds("s_steps", "s_slide", "s_getSword", "s_gunreload", "s_flame", "s_chainsaw", "s_speedUp", "s_iOther", "s_iShield",
			"s_kill", "s_shotgun", "s_kickHit", "s_death", "s_timer", "s_startPlaying", "s_createPlayer", "s_victory");
		Label("t_countPlayers", hud);
		Label("waitPlayers", hud, "等待玩家…");
		Label("t_textStarting", Obj("gameStarting", hud));
		Label("tutorialMove", hud, "按住屏幕移动，松开冲刺");
		Label("t_levelL", hud);
		Label("t_levelR", hud);
		for (int i = 1; i < 10; i++) Obj("c" + i, hud);
		Label("t_itemUp", Obj("itemUp", hud, y: 9999f));
		GameObject board = Obj("GameFinished");
		foreach (string name in new[] { "t_endStatus", "t_goldEarn", "t_killsMax", "t_killsRow" }) Label(name, board);
		Button("b_nothx", board, manager.ButtonNoThx).AddComponent<ButtonClickEffect>();
		GameObject claim = Button("b_claim", board, manager.ButtonClaim3);
		claim.AddComponent<ButtonZfix>();
		Label("text_claim", claim, "免费奖励 x3");
		// Twelve board rows, place1 at y -1 down to place12 at y -12.
		for (int i = 1; i <= 12; i++)
		{
			GameObject row = Obj("place" + i, board, y: -i);
			placePlaneMenu place = row.AddComponent<placePlaneMenu>();
			place.placeText = Label("t_place", row);
			place.nameText = Label("t_name", row);
			place.killsText = Label("t_kills", row);
		}
		// In a round, RewardWindow also sets timeScale to 0 when it brings this panel into view,
		// because inMenu is false.
		manager.FreeVideoPanel = Obj("FreeVideoPanel", null, "Untagged", 0f, 9999f);
		manager.FreeVideoPanel.AddComponent<RewardWindow>();
		Button("b_revivalYes", manager.FreeVideoPanel, manager.freeVideoRevivalYes);
		Button("b_revivalNo", manager.FreeVideoPanel, manager.freeVideoRevivalNo);
		return manager;
	}

	// A placed player, a crate that drops a knife, an enemy to kill with it, and the hints.
	static void Tutorial()
	{
		Round();
		GameObject player = Hero("Player");
		player.transform.position = new Vector3(0f, 0f, -6f);
		// Camera.main finds the camera Round just tagged MainCamera.
		Camera.main.GetComponent<CameraMovement>().hero = player;
		Crate(30f);
		GameObject enemy = Hero("Enemy");
		// With Bot set, RefreshName names the enemy from Menu.names instead of the Nickname pref.
		enemy.GetComponent<Controll>().Bot = true;
		enemy.transform.position = new Vector3(0f, 0f, 5f);
		Obj("arrowWeapon");
		GameObject hud = GameObject.Find("hud");
		// The three hints start at y 9999, out of view.
		Label("tutor1", hud, "捡起武器", 9999f);
		Label("tutor2", hud, "击败敌人", 9999f);
		Label("tutor3", hud, "做得好！", 9999f);
	}

	// A stage: spawn points round the arena, the area where crates drop, the bots' way points and walls.
	static void Stage(int stage)
	{
		Round();
		for (int i = 0; i < 8; i++)
		{
			// Eight spawns 45 degrees apart on a circle of radius 9; i = 2 gives π/2 and a spawn
			// at (0, 0, 9).
			double angle = i * Math.PI / 4;
			Obj("Respawn", null, "Respawn", 9f * (float)Math.Cos(angle), 0f, 9f * (float)Math.Sin(angle)).AddComponent<Respawn>();
		}
		// The crate-drop area is scaled to 16 by 16 on the ground.
		Obj("ItemRespawn", null, "ItemRespawn").transform.localScale = new Vector3(16f, 1f, 16f);
		// Nine way points on a 3 by 3 grid at -8, 0 and 8 in x and z.
		for (int x = -8; x <= 8; x += 8)
			for (int z = -8; z <= 8; z += 8) Obj("Pivot", null, "Pivot", x, 0f, z);
		for (int i = -1; i <= 1; i += 2)
		{
			// Two walls at x -4 and 4, moved in z with the stage number: stage 1 puts them at
			// -1.5, stage 4 at 1.5.
			GameObject wall = Obj("Wall", null, "Untagged", 4f * i, 0f, stage - 2.5f);
			// NameToLayer gives 8 here, which is the bit that a Raycast mask for Wall selects.
			wall.layer = LayerMask.NameToLayer("Wall");
			wall.AddComponent<CapsuleCollider>().radius = 1f;
		}
	}
}
