// Builds the menu scene ("MainMenu_new", "PropHouse": the prop house) as the Unity scene holds it:
// the objects, components, fields and NGUI wiring the menu's scripts read, with blank placeholder
// art. Buttons are named after what they do (the README's `click OBJECT METHOD` lines use them).
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static class MenuScene
{
	public static void Build()
	{
		// "UI Root" parents the whole UI tree, and Obj copies its layer to each child; scene-wide
		// scripts are created as roots.
		GameObject ui = Comp<UIRoot>("UI Root").gameObject;
		Comp<GameManager>("GameManager");

		// Top bar: counters, shop buttons, settings, leaderboard, quit.
		UILabel stars = Comp<Stars_Num>("Stars_Num", ui).gameObject.AddComponent<UILabel>();
		// Each counter script and the UILabel it holds share one object. These two labels are then
		// handed to nearly every purchase, closer and wheel script below, so all of them refer to
		// the same two labels.
		stars.GetComponent<Stars_Num>().m_Star_Num = stars;
		UILabel diamonds = Comp<Diamond_Num>("Diamond_Num", ui).gameObject.AddComponent<UILabel>();
		diamonds.GetComponent<Diamond_Num>().m_Diamond_Num = diamonds;
		// Each Add fills only the field for its own kind, star or diamond, with its own object;
		// the other field stays unset.
		Add addStar = Comp<Add>("Add_Star", ui);
		addStar.m_Star_Add_Btn_GameObject = addStar.gameObject;
		Add addDiamond = Comp<Add>("Add_Diamond", ui);
		addDiamond.m_Diamond_Add_Btn_GameObject = addDiamond.gameObject;
		Comp<Quit_Game>("Quit_Game", ui);
		Comp<Top_Board>("Top_Board", ui);
		ToTop_Rank rank = Comp<ToTop_Rank>("Rank", ui);
		// Top1 to Top5 are added in order, so list index 0 is Top1.
		rank.m_ToTop5 = new List<UILabel>();
		for (int i = 1; i <= 5; i++) rank.m_ToTop5.Add(Label("Top" + i, rank.gameObject));
		rank.m_MyRank = Label("MyRank", rank.gameObject);
		PropsNum propsNum = Comp<PropsNum>("PropsNum", ui);
		// One label per game prop, numbered from 1: with GAME_PROPS_COUNT of 3, PropNum1 to
		// PropNum3 fill indices 0 to 2.
		propsNum.m_csPropsNumUILables = new UILabel[GameProperty.GAME_PROPS_COUNT];
		for (int i = 0; i < propsNum.m_csPropsNumUILables.Length; i++)
			propsNum.m_csPropsNumUILables[i] = Label("PropNum" + (i + 1), propsNum.gameObject);
		Comp<Button99>("Button99", ui).pn = propsNum;

		Settings_Choose settings = Comp<Settings_Choose>("Settings", ui);
		settings.m_Music_GameObject = Obj("Music_On", settings.gameObject);
		settings.m_SoundEffect_GameObject = Obj("SoundEffect_On", settings.gameObject);
		settings.m_MusicVolume = Comp<UISlider>("MusicVolume", settings.gameObject);
		// Each volume slider's object also carries the BoxCollider that the settings script holds
		// for it.
		settings.m_Music_BoxCollider = settings.m_MusicVolume.gameObject.AddComponent<BoxCollider>();
		settings.m_SoundEffectVolume = Comp<UISlider>("SoundEffectVolume", settings.gameObject);
		settings.m_SoundEffect_BoxCollider = settings.m_SoundEffectVolume.gameObject.AddComponent<BoxCollider>();

		// The props box: character and pet choice, consumables, wheel button, Begin.
		GameObject box = Obj("PropsBox", ui, false);
		// These panels, and the props box above, start inactive. GameObject.Find and
		// FindObjectsOfType therefore skip them and everything under them until they are set
		// active.
		GameObject upLevelPanel = Obj("UpLevel", ui, false);
		GameObject noEnoughPanel = Obj("No_Enough", ui, false);
		GameObject shopPanel = Obj("Shop", ui, false);
		GameObject success = Obj("Purchase_Success", ui, false);

		// No_Enough sits on its own panel and holds that panel as itself. Its shop script is set
		// only further down, once the shop exists.
		No_Enough noEnough = noEnoughPanel.AddComponent<No_Enough>();
		noEnough.m_Self_GameObject = noEnoughPanel;
		noEnough.m_NoEnough_UISprite = noEnoughPanel.AddComponent<UISprite>();
		noEnough.m_Purchase_Interface = shopPanel;
		// Closer takes the button name, its parent, the panel to close and the panel to open. Both
		// dismiss buttons close their own panel and open the props box.
		Closer("NoEnough_Close", noEnoughPanel, noEnoughPanel, box, stars, diamonds);
		Closer("Success_Close", success, success, box, stars, diamonds);

		UpLevel upLevel = upLevelPanel.AddComponent<UpLevel>();
		upLevel.m_UpLevel_Box = Sprite("bt_UpLevel", upLevelPanel);
		upLevel.m_Role_Photo = Sprite("RolePhotoBox", upLevelPanel);
		// Role_Level is the only label in this panel given starting text.
		upLevel.m_Role_Level = Label("Role_Level", upLevelPanel, "0");
		upLevel.m_Role_Name = Label("Role_Name", upLevelPanel);
		upLevel.m_Left_00 = Label("Left_00", upLevelPanel);
		upLevel.m_Left_01 = Label("Left_01", upLevelPanel);
		upLevel.m_Left_02 = Label("Left_02", upLevelPanel);
		upLevel.m_Left_03 = Label("Left_03", upLevelPanel);
		upLevel.m_Right_00 = Label("Right_00", upLevelPanel);
		upLevel.m_Right_01 = Label("Right_01", upLevelPanel);
		upLevel.m_Right_02 = Label("Right_02", upLevelPanel);
		upLevel.m_Right_03 = Label("Right_03", upLevelPanel);
		upLevel.m_NeedStar = Label("Need_Star", upLevelPanel);
		upLevel.m_StarCount = stars;
		upLevel.m_DiamondCount = diamonds;
		upLevel.m_NoEnough_GameObject = noEnoughPanel;
		upLevel.m_NoEnough_CS = noEnough;
		Closer("UpLevel_Close", upLevelPanel, upLevelPanel, box, stars, diamonds);

		// The manager's object parents the roles, name labels, arrows, chip counters and purchase
		// buttons.
		Player_Pet_Manager manager = Comp<Player_Pet_Manager>("Player_Pet_Manager", box);
		GameObject m = manager.gameObject;
		// Each role starts inactive, with a Role_Info holding its own transform and a SoundPlayer
		// that the out parameter stores on the manager.
		manager.p_Susan_GameObject = Role("Susan", m, out manager.m_Susan_SoundPlayer);
		manager.p_IdeaMore_GameObject = Role("IdeaMore", m, out manager.m_IdeaMore_SoundPlayer);
		manager.p_Prince_GameObject = Role("Prince", m, out manager.m_Prince_SoundPlayer);
		manager.p_SnowWhite_GameObject = Role("SnowWhite", m, out manager.m_SnowWhite_SoundPlayer);
		manager.p_Hercules_GameObject = Role("Hercules", m, out manager.m_Hercules_SoundPlayer);
		// GoldenWing and GodBird also get a SoundPlayer, but it is discarded rather than stored on
		// the manager.
		manager.p_GoldenWing_GameObject = Role("GoldenWing", m, out _);
		manager.p_Dobby_GameObject = Role("Dobby", m, out manager.m_Dobby_SoundPlayer);
		manager.p_GodBird_GameObject = Role("GodBird", m, out _);

		Player_Name playerName = Comp<Player_Name>("Player_Name", m);
		playerName.m_Player_Name = playerName.gameObject.AddComponent<UILabel>();
		playerName.p_Player_Pet_Manager = manager;
		Pet_Name petName = Comp<Pet_Name>("Pet_Name", m);
		petName.m_Pet_Name = petName.gameObject.AddComponent<UILabel>();
		// The same two arrow types serve both rows: the player arrows get only p_Player_Name, and
		// the pet arrows only p_Pet_Name.
		Comp<Arrow_Left>("Arrow_Left_Player", m).p_Player_Name = playerName;
		Comp<Arrow_Right>("Arrow_Right_Player", m).p_Player_Name = playerName;
		Comp<Arrow_Left>("Arrow_Left_Pet", m).p_Pet_Name = petName;
		Comp<Arrow_Right>("Arrow_Right_Pet", m).p_Pet_Name = petName;

		manager.c_Player_Clip_Num = Clip("Player_Clip", m);
		manager.p_Player_Clip_GameObject = manager.c_Player_Clip_Num.gameObject;
		manager.c_Pet_Clip_Num = Clip("Pet_Clip", m);
		manager.p_Pet_Clip_GameObject = manager.c_Pet_Clip_Num.gameObject;
		manager.p_Player_Purchased_GameObject = Obj("Player_Purchased", m);
		manager.p_Pet_Purchased_GameObject = Obj("Pet_Purchased", m);

		// Both up-level buttons start inactive. Each closes the props box and opens the one shared
		// UpLevel panel.
		manager.m_Player_UpLevel_CS = UpLevelButton("Player_UpLevel", m, box, upLevelPanel, upLevel);
		manager.m_Player_UpLevel_GameObject = manager.m_Player_UpLevel_CS.gameObject;
		manager.m_Pet_UpLevel_CS = UpLevelButton("Pet_UpLevel", m, box, upLevelPanel, upLevel);
		manager.m_Pet_UpLevel_GameObject = manager.m_Pet_UpLevel_CS.gameObject;

		// Player and pet purchases are wired alike, sharing the no-enough panel, props box,
		// counters and success panel. They differ only in the up-level button they hold: the
		// player's here and the pet's below.
		Player_Purchase playerPurchase = Comp<Player_Purchase>("Player_Purchase", m);
		playerPurchase.m_UIButton = playerPurchase.gameObject.AddComponent<UIButton>();
		playerPurchase.m_Count = Label("Count", playerPurchase.gameObject);
		playerPurchase.m_NoEnough_GameObjec = noEnoughPanel;
		playerPurchase.m_NoEnough = noEnough;
		playerPurchase.m_PropsBox_GameObject = box;
		playerPurchase.m_Star_Num = stars;
		playerPurchase.m_Diamond_Num = diamonds;
		playerPurchase.m_PurchaseSuccess_GameObject = success;
		playerPurchase.m_UpLevel_GameObject = manager.m_Player_UpLevel_GameObject;
		playerPurchase.m_UpLevel_CS = upLevel;
		manager.p_Player_Purchase_CS = playerPurchase;
		manager.p_Player_Purchase_GameObject = playerPurchase.gameObject;

		Pet_Purchase petPurchase = Comp<Pet_Purchase>("Pet_Purchase", m);
		petPurchase.m_UIButton = petPurchase.gameObject.AddComponent<UIButton>();
		petPurchase.m_Count = Label("Count", petPurchase.gameObject);
		petPurchase.m_NoEnough_GameObjec = noEnoughPanel;
		petPurchase.m_NoEnough = noEnough;
		petPurchase.m_PropsBox_GameObject = box;
		petPurchase.m_Star_Num = stars;
		petPurchase.m_Diamond_Num = diamonds;
		petPurchase.m_PurchaseSuccess_GameObject = success;
		petPurchase.m_UpLevel_GameObject = manager.m_Pet_UpLevel_GameObject;
		petPurchase.m_UpLevel_CS = upLevel;
		manager.p_Pet_Purchase_CS = petPurchase;
		manager.p_Pet_Purchase_GameObject = petPurchase.gameObject;

		Begin begin = Comp<Begin>("Begin", box);
		begin.p_Player_Pet_Manager = manager;
		begin.p_Player_Purchase = playerPurchase;
		begin.p_Pet_Purchase = petPurchase;
		Comp<Hand_Act>("Hand", box);

		// Consumables: Props_Manager gives slot i its consumable (4 is Life, 5 ChangeCharacter).
		Props_Manager props = Comp<Props_Manager>("Props_Manager", box);
		props.m_Choose_List = new List<Choose_Props>();
		// This order fixes the slot each consumable lands in, from DoubleStar at 0 to MoreProp at
		// 6. Reordering the names moves consumables to other slots.
		foreach (string name in new[] { "DoubleStar", "DoubleScore", "DoubleDiamond", "Sprint", "Life", "ChangeCharacter", "MoreProp" })
		{
			Choose_Props choose = Comp<Choose_Props>("Choose_" + name, props.gameObject);
			// Each choice has its own inactive "Chosen" marker as a child.
			choose.m_Choose_GameObject = Obj("Chosen", choose.gameObject, false);
			choose.m_StarNum = stars;
			choose.m_DiamondNum = diamonds;
			choose.m_NoEnough_GameObject = noEnoughPanel;
			choose.m_NoEnough_CS = noEnough;
			choose.m_Close_GameObject = box;
			props.m_Choose_List.Add(choose);
		}

		// The shop: four offers, stars for diamonds or diamonds for money.
		Purchase_Interface shop = shopPanel.AddComponent<Purchase_Interface>();
		shop.m_Self_GameObject = shopPanel;
		shop.m_UISprite = shopPanel.AddComponent<UISprite>();
		// The shop's script, sprite and Diamond_want all sit on the panel object itself. All four
		// offers share that one Diamond_want.
		Diamond_want want = shopPanel.AddComponent<Diamond_want>();
		GameObject shopSuccess = Obj("Shop_Success", shopPanel, false);
		// This success panel's close button opens nothing, unlike the other dismiss buttons.
		Closer("Shop_Success_Close", shopSuccess, shopSuccess, null, stars, diamonds);
		shop.m_Purchase_CS = new List<User_Purchase>();
		for (int i = 1; i <= 4; i++)
		{
			// Offers are named User_Purchase1 to User_Purchase4 and listed in that order; index 0
			// is the one AndroidMessenger receives below.
			User_Purchase offer = Comp<User_Purchase>("User_Purchase" + i, shopPanel);
			offer.m_UIButton = offer.gameObject.AddComponent<UIButton>();
			offer.m_UILabel = Label("Price", offer.gameObject);
			offer.m_UILabel_Star = stars;
			offer.m_UILabel_Diamond = diamonds;
			offer.m_PurchaseSuccess_GameObject = shopSuccess;
			offer.m_NoEnough_GameObject = noEnoughPanel;
			offer.m_NoEnough_CS = noEnough;
			offer.Diamonds_want_to_buy = want;
			shop.m_Purchase_CS.Add(offer);
		}
		// The shop's close button also gets the shop panel as m_Purchase_GameObject.
		Closer("Shop_Close", shopPanel, shopPanel, box, stars, diamonds).m_Purchase_GameObject = shopPanel;
		noEnough.m_Purchase_Interface_CS = shop;
		// Both top-bar add buttons open the same shop and name the props box as the panel to
		// close.
		foreach (Add add in new[] { addStar, addDiamond })
		{
			add.m_Purchase_Interface_GameObject = shopPanel;
			add.m_Purchase_Interface_CS = shop;
			add.m_Close_GameObject = box;
		}

		// The lucky wheel (paid, from the props box) and the day-7 award wheel (one free spin).
		GameObject wheel = Wheel("Turnplate", "", ui, box, manager, stars, diamonds, noEnoughPanel, noEnough, true);
		// The paid wheel's opening button sits in the props box. The award wheel, made with the
		// "_Award" suffix so its child names stay apart, is handed only to Get_SpecialAward below.
		Turnplate_Btn wheelButton = Comp<Turnplate_Btn>("Turnplate_Btn", box);
		wheelButton.m_PropsBox = box;
		wheelButton.m_Turnplate_GameObject = wheel;
		GameObject awardWheel = Wheel("Turnplate_Award", "_Award", ui, box, manager, stars, diamonds, noEnoughPanel, noEnough, false);

		// Daily sign-in award and the gift pack.
		GameObject award = Obj("Award", ui, false);
		// The award and gift panels start inactive, each with a disabled pop-in tween from Pop.
		Award_Interface awardUI = award.AddComponent<Award_Interface>();
		awardUI.m_Award_Tween = Pop(award);
		awardUI.m_StarCount = stars;
		awardUI.m_Button_List = new List<Button_Get>();
		// Day1 to Day7 are listed in order, so day i is index i-1.
		for (int i = 1; i <= 7; i++)
		{
			Button_Get day = Comp<Button_Get>("Day" + i, award);
			day.m_Button_Transform = day.transform;
			day.m_UISprite = day.gameObject.AddComponent<UISprite>();
			day.m_UIButton = day.gameObject.AddComponent<UIButton>();
			awardUI.m_Button_List.Add(day);
		}
		awardUI.m_Border_Choose = Comp<Border_Choose>("Border_Choose", award);
		awardUI.m_Border_Choose.m_Border_Transform = awardUI.m_Border_Choose.transform;
		// The special award starts inactive and holds both its panel and the award wheel.
		Get_SpecialAward special = Comp<Get_SpecialAward>("Get_SpecialAward", award, false);
		special.m_Local_GameObject = award;
		special.m_Turnplate__GameObject = awardWheel;
		awardUI.m_SpecialAward_GameObject = special.gameObject;

		GameObject gift = Obj("Gift_Packs", ui, false);
		gift.AddComponent<Gift_Packs>().m_Gift_Tween = Pop(gift);
		Gift_Close giftClose = Comp<Gift_Close>("Gift_Close", gift);
		giftClose.m_GitfPacks_GameObject = gift;
		giftClose.m_Choose_GameObject = box;
		Gitf_Purchase giftPurchase = Comp<Gitf_Purchase>("Gitf_Purchase", gift);
		giftPurchase.m_UISprite = giftPurchase.gameObject.AddComponent<UISprite>();
		giftPurchase.m_UISprite.spriteName = "购买";
		giftPurchase.m_PurSuc_CS = giftClose;
		giftPurchase.m_UILabel_Star = stars;
		giftPurchase.m_UILabel_Diamond = diamonds;

		// Award_Close holds the award panel to close, plus the gift panel and the props box.
		Award_Close awardClose = Comp<Award_Close>("Award_Close", award);
		awardClose.m_Close_GameObject = award;
		awardClose.m_GitfPacks_GamObject = gift;
		awardClose.m_Choose_GameObject = box;

		// RegisterToday is a root object holding the award, gift and props-box panels, and the
		// SoundPlayer of the separate root object snd_BGM.
		RegisterToday register = Comp<RegisterToday>("RegisterToday");
		register.m_Award_GameObject = award;
		register.m_Gift_GameObject = gift;
		register.m_Choose_GameObject = box;
		register.m_SoundPlayer = Comp<SoundPlayer>("snd_BGM");

		// Beside the UI: sounds, the Android messenger, the leaderboard, the test panels.
		EffectSound effects = Comp<EffectSound>("EffectSound");
		effects.gameObject.AddComponent<AudioSource>();
		effects.gameObject.AddComponent<SoundPlayer>();   // effects off mutes the tap sound too
		// The clips load from Resources paths; the prop-use path comes from TagMessager.
		effects.tapSound = (AudioClip)Resources.Load("Sound/UI/Tap");
		effects.UsePropSound = (AudioClip)Resources.Load(TagMessager.Path_Snd_Prop_UseProp);
		effects.PauseSound = (AudioClip)Resources.Load("Sound/UI/Pause");

		AndroidMessenger messenger = Comp<AndroidMessenger>("AndroidMessenger");
		// The messenger's purchase is the first shop offer, User_Purchase1, and its gift purchase
		// is the gift panel's buy button.
		messenger.m_pur = shop.m_Purchase_CS[0];
		messenger.m_gp = giftPurchase;

		// WebManager keeps itself across loads (DontDestroyOnLoad): made once, then given this
		// scene's rank board.
		WebManager web = WebManager.GetInstance();
		// The comparison uses Unity's ==, so a destroyed instance also counts as missing.
		if (web == null) web = Comp<WebManager>("WebManager");
		// my_rank is set on every build, so it names this build's Rank board rather than one from
		// an earlier build.
		web.my_rank = rank;

		// The test objects are roots; TestWeb holds a UILabel on its own object.
		Comp<testsdk>("testsdk");
		TestWeb testWeb = Comp<TestWeb>("TestWeb");
		testWeb.label = testWeb.gameObject.AddComponent<UILabel>();
	}

	static GameObject Role(string name, GameObject parent, out SoundPlayer voice)
	{
		GameObject role = Obj(name, parent, false);
		role.AddComponent<Role_Info>().m_Role_Transform = role.transform;
		voice = role.AddComponent<SoundPlayer>();
		return role;
	}

	static Clip_Num Clip(string name, GameObject parent)
	{
		Clip_Num clip = Comp<Clip_Num>(name, parent);
		clip.m_Clip_Num_UILabel = clip.gameObject.AddComponent<UILabel>();
		return clip;
	}

	/// <summary>
	/// Besides the close and open panels, the button holds its own object and the UpLevel script.
	/// </summary>
	static Just_Close UpLevelButton(string name, GameObject parent, GameObject box, GameObject panel, UpLevel upLevel)
	{
		Just_Close button = Comp<Just_Close>(name, parent, false);
		button.m_Close_GameObject = box;
		button.m_Open_GameObject = panel;
		button.m_Self_GameObject = button.gameObject;
		button.m_UpLevel_CS = upLevel;
		return button;
	}

	// A close button: hides one panel, shows another and refreshes the counters.
	static Just_Close Closer(string name, GameObject parent, GameObject close, GameObject open, UILabel stars, UILabel diamonds)
	{
		// Callers pass null as the panel to open for the shop-success and wheel-gain closers. The
		// button is returned so callers can set more fields, as the shop's close button does.
		Just_Close c = Comp<Just_Close>(name, parent);
		c.m_Close_GameObject = close;
		c.m_Open_GameObject = open;
		c.m_StarCount = stars;
		c.m_DiamondCount = diamonds;
		return c;
	}

	// A panel's pop-in tween.
	static TweenScale Pop(GameObject panel)
	{
		// Scales up from zero over 0.3 s. It starts disabled, so it does not play until a script
		// enables it.
		TweenScale t = panel.AddComponent<TweenScale>();
		t.from = Vector3.zero;
		t.duration = 0.3f;
		t.enabled = false;
		return t;
	}

	static GameObject Wheel(string name, string suffix, GameObject ui, GameObject box, Player_Pet_Manager manager,
		UILabel stars, UILabel diamonds, GameObject noEnoughPanel, No_Enough noEnough, bool paid)
	{
		// The wheel starts inactive. TP_OnClick on it holds the counters, the no-enough panel and
		// the manager.
		GameObject wheel = Obj(name, ui, false);
		TP_OnClick spin = wheel.AddComponent<TP_OnClick>();
		spin.p_Self_GO = wheel;
		spin.m_StarCount = stars;
		spin.m_DiamondCount = diamonds;
		spin.m_NoEnough = noEnoughPanel;
		spin.m_NoEnough_CS = noEnough;
		spin.m_Player_Pet_Manager_CS = manager;

		GameObject pointer = Obj("Pointer" + suffix, wheel);
		spin.m_TweenRotation = pointer.AddComponent<TweenRotation>();
		spin.m_TweenRotation.enabled = false;
		Pointer_Finish finish = pointer.AddComponent<Pointer_Finish>();
		finish.m_Pointer_GameObject = pointer;
		finish.m_TP_OnClick_CS = spin;
		// When the pointer's rotation finishes, NGUI's onFinished list calls If_Finish on the
		// pointer's Pointer_Finish, which holds the spin script.
		spin.m_TweenRotation.onFinished.Add(new EventDelegate(finish, "If_Finish"));

		// The gain panel starts inactive, with the prize sprite on itself and a Prize label child;
		// its close button opens nothing.
		spin.m_Gain_GameObject = Obj("Gain" + suffix, wheel, false);
		spin.m_Award_UISprite = spin.m_Gain_GameObject.AddComponent<UISprite>();
		spin.m_Award_UILabel = Label("Prize", spin.m_Gain_GameObject);
		Closer("Gain_Close" + suffix, spin.m_Gain_GameObject, spin.m_Gain_GameObject, null, stars, diamonds);

		// Only the paid wheel gets the star and diamond toggles.
		if (paid)
		{
			TP_Choose star = Comp<TP_Choose>("TP_Choose_Star", wheel);
			TP_Choose diamond = Comp<TP_Choose>("TP_Choose_Diamond", wheel);
			// Each chained assignment puts one marker into three fields. Star's own Chosen is also
			// diamond's other choice and spin.Choose_Star. Star's marker starts active and
			// diamond's inactive, so star's shows first.
			spin.Choose_Star = star.m_Choose_GameObject = diamond.m_Another_Choose_GameObject = Obj("Chosen", star.gameObject);
			spin.Choose_Diamond = diamond.m_Choose_GameObject = star.m_Another_Choose_GameObject = Obj("Chosen", diamond.gameObject, false);
			// Both toggles share the spin's pointer tween.
			star.m_Pointer = diamond.m_Pointer = spin.m_TweenRotation;
		}
		// TP_Close closes this wheel and holds the props box.
		TP_Close close = Comp<TP_Close>("TP_Close" + suffix, wheel);
		close.m_Close_Sence = wheel;
		close.m_PropsBox = box;
		return wheel;
	}
}
