/*
 * Builds the menu scenes and the objects that outlive scene loads. UIMain lays out one root whose
 * panels sit at different x offsets, and it plays position clips on that root to bring one panel
 * into view. LevelPanel also serves as the standalone level menu, and EpisodeSelect, Intermediate
 * and Intro each build one small scene. Persistent's objects last across loads either through
 * DontDestroyOnLoad here or through their own Start.
 */
using UnityEngine;

// The menu scenes and the objects that live across scenes.
public static partial class Scenes
{
	public static void Persistent()
	{
		// InAppHandler, UpsightAdmanager and SharedPrefHandler keep their objects themselves, in Start.
		Make.Obj("InAppHandler", null, 0, 0, typeof(InAppHandler));
		UpsightAdmanager upsight = Make.Obj("UpsightManager").Tagged("UpsightManager").Add<UpsightAdmanager>();
		upsight.androidAppToken = "YOUR_UPSIGHT_APP_TOKEN";
		upsight.androidAppSecret = "YOUR_UPSIGHT_APP_SECRET";
		// BGMusic, the sound manager and Flurry are kept across loads right here.
		Object.DontDestroyOnLoad(Make.Obj("BGMusic", null, 0, 0, typeof(AudioSource)).Tagged("BGMusic"));
		SoundManagerScript sound = Make.Obj("SoundManager").Tagged("SoundManager").Add<SoundManagerScript>();
		// There is one AudioSource per Constant.Sounds value, all on the SoundManager object, so a
		// value's position in the enum indexes its source.
		sound.sounds = new AudioSource[System.Enum.GetValues(typeof(Constant.Sounds)).Length];
		for (int i = 0; i < sound.sounds.Length; i++) sound.sounds[i] = sound.gameObject.Add<AudioSource>();
		Object.DontDestroyOnLoad(sound.gameObject);
		Object.DontDestroyOnLoad(Make.Obj("Flurry", null, 0, 0, typeof(FlurryManager)).Tagged("Flurry"));
		Make.Obj("SharedPrefHandler", null, 0, 0, typeof(SharedPrefHandler));
	}

	static void UIMain()
	{
		GameObject root = Make.Obj("UIMain", null, 0, 0, typeof(UIMainMenu));
		UIMainMenu menu = root.GetComponent<UIMainMenu>();
		// The menu slides to x -960 to show LevelPanel, to x 960 to show the store; a button plays each move.
		Vector3 levels = new Vector3(-960, 0, 0), onStore = new Vector3(960, 0, 0);
		// Setting .clip to null undoes Anim's default, so no move plays on its own.
		// StoreToPlayAnim runs from the store position straight to the level position, 960 to
		// -960.
		root.Anim(Make.Clip("OpenSelectEpisode", 0.5f, Vector3.zero, levels), Make.Clip("StoreToPlayAnim", 1, onStore, levels), Make.Clip("OpenStoreAnim", 1, Vector3.zero, onStore)).clip = null;
		menu.CharacterButtonsPanel = Make.Obj("CharacterButtonsPanel", root.transform, 240, 300).transform;
		menu.BottomBar = Make.Obj("BottomBar", root.transform, 240, 60).transform;
		menu.EpisodePanel = Make.Obj("EpisodePanel", root.transform, 480, 0);
		menu.LevelPanel = LevelPanel(root.transform, 960);

		GameObject store = Make.Obj("StoreMain", root.transform, -960, 0, typeof(StoreMain));
		StoreMain storeMain = store.GetComponent<StoreMain>();
		menu.storeView = storeMain;
		storeMain.StoreMainView = Make.Obj("StoreMainView", store.transform);
		// StoreWeapon and StoreUpgrades start hidden, and the weapon card is built under
		// StoreWeapon.
		storeMain.StoreWeapon = Make.Obj("StoreWeapon", store.transform).Inactive();
		storeMain.StoreUpgrades = Make.Obj("StoreUpgrades", store.transform).Inactive();
		storeMain.WeaponView = WeaponView(storeMain.StoreWeapon.transform);
		Make.Text("WeaponCountText", storeMain.WeaponView.transform);
		Make.Sprite("BtnSelected", storeMain.WeaponView.transform, "btn-selected");
		// BuyText is a child of BuyButton, not of the card itself.
		Make.Text("BuyText", Make.Obj("BuyButton", storeMain.WeaponView.transform).transform, "Buy");
		storeMain.coinsText = Make.Text("CoinsText", store.transform);
		storeMain.cashText = Make.Text("CashText", store.transform);

		// The in-app view shares the store's offset and starts inactive.
		GameObject inApp = Make.Obj("InAppView", root.transform, -960, 0, typeof(InAppScreenHandler)).Inactive();
		inApp.GetComponent<InAppScreenHandler>().currentCurrency = Make.Text("CurrentCurrency", inApp.transform);
		menu.InAppView = inApp;

		// The gift object and both of its panels start inactive.
		GameObject gift = Make.Obj("DailyGift", root.transform, 0, 0, typeof(DailyGiftManager)).Inactive();
		DailyGiftManager giftManager = gift.GetComponent<DailyGiftManager>();
		giftManager.DailyGiftExitPanel = Make.Obj("DailyGiftExitPanel", gift.transform).Inactive();
		giftManager.DailyGiftLoadPanel = Make.Obj("DailyGiftLoadPanel", gift.transform).Inactive();
		Make.Text("DayText", giftManager.DailyGiftLoadPanel.transform);
		Make.Text("GiftCount", giftManager.DailyGiftLoadPanel.transform);
		Make.Sprite("GiftSprite", giftManager.DailyGiftLoadPanel.transform, "icon-coins");
		menu.mDailyGiftManager = giftManager;

		GameObject topBar = Make.Obj("TopBar", root.transform, 240, 770, typeof(TopBar));
		// The top bar slides down from y 860 to its resting y 770 in 0.8 s.
		topBar.Anim(Make.Clip("TopBarSlideIn", 0.8f, new Vector3(240, 860, 0), new Vector3(240, 770, 0)));
		topBar.GetComponent<TopBar>().slideInButton = Make.Sprite("SlideButton", topBar.transform, "multi-buttons-bg_arrow_right");
	}

	// The weapon card of the stores: StoreMain's and the level-complete offer's.
	static GameObject WeaponView(Transform parent)
	{
		GameObject view = Make.Obj("WeaponView", parent, 240, 400);
		Make.Text("CashText", view.transform);
		Make.Sprite("CashIcon", view.transform, "cash-icon");
		Make.Sprite("WeaponImg", view.transform, "RocketI");
		Make.Text("WeaponText", view.transform);
		Make.Text("WeaponDetails", view.transform);
		return view;
	}

	// PlayScreen and its level buttons "1".."10".
	static GameObject LevelPanel(Transform parent, float x)
	{
		GameObject panel = Make.Obj("LevelPanel", parent, x, 0, typeof(PlayScreen));
		for (int level = 1; level <= Constant.LEVEL_PER_EPISODE; level++)
			Make.Obj(level.ToString(), panel.transform, 90 + (level - 1) % 5 * 75, 500 - (level - 1) / 5 * 100, typeof(LevelButtonScript))
				.GetComponent<LevelButtonScript>().PlayView = panel.GetComponent<PlayScreen>();
		return panel;
	}

	static void EpisodeSelect()
	{
		GameObject panel = Make.Obj("EpisodePanel");
		for (int episode = 1; episode <= 5; episode++)
			Make.Obj(episode.ToString(), panel.transform, 240, 700 - episode * 120, typeof(EpisodeButtonScript));
	}

	static void LevelMenu()
	{
		// As a scene of its own, the panel has no parent and sits at x 0.
		LevelPanel(null, 0);
	}

	static void Intermediate()
	{
		Make.Obj("WaitScene", null, 0, 0, typeof(WaitSceneScript));
	}

	static void Intro()
	{
		GameObject intro = Make.Obj("IntroScene", null, 0, 0, typeof(IntroSceneScript));
		for (int line = 1; line <= 11; line++)
			Make.Obj("text" + line, intro.transform, 20, 700 - line * 40, typeof(TextMesh));
	}
}
