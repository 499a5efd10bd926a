// Builds the game scene ("GameSence") as the Unity scene and its prefabs hold it: only the objects,
// components, fields, layers and tags the game's scripts read, with blank placeholder art.
// World: the player stands at x = -25.9 facing +x (rotation y 90, so "forward" is +x), the road
// scrolls towards -x, the camera looks along +z from z = -41.2.
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// A static builder whose only state is its constants. Build creates everything in one pass, and
/// later sections assign fields from objects made in earlier ones, so the sections cannot be freely
/// reordered.
/// </summary>
public static class GameScene
{
	// Layers: the ground rays hit Ground; taps (PlayerProps.layerMask) hit Traps, Stars and Bubbles.
	public const int IgnoreRaycastLayer = 2, UILayer = 5, GroundLayer = 8, TrapLayer = 9, StarLayer = 10, BubbleLayer = 11, PlayerLayer = 12;
	/// <summary>
	/// Layer 8 as a bit mask, 1 &lt;&lt; 8 = 256, used in each ground raycast mask below.
	/// </summary>
	const int GroundMask = 1 << GroundLayer;
	/// <summary>
	/// The length in x of one road tile; Tile derives the ground slabs, the pit and the Center
	/// scale from it.
	/// </summary>
	public const float TileLength = 60f;
	/// <summary>
	/// A 90° yaw turns local +z into world +x, so offsets given in local z, such as the player's
	/// front check, point ahead of the runner.
	/// </summary>
	static readonly Quaternion Facing = Quaternion.Euler(0f, 90f, 0f);

	public static void Build()
	{
		// ---- sound, UI root and cameras -------------------------------------------------
		Sound("snd_GameFX");
		Sound("snd_UIFX");
		// Of the three sound objects, only this one gets a GameSenceBGM component.
		Sound("GameSenceBGM").gameObject.AddComponent<GameSenceBGM>();

		GameObject ui = Obj("UI Root");
		ui.layer = UILayer;
		ui.AddComponent<UIRoot>();
		// At a scale of 2/720 ≈ 0.00278, 720 UI units span 2 world units, so UI positions below
		// such as (500, 320) are in UI units.
		ui.transform.localScale = Vector3.one * (2f / 720f);
		// The orthographic UI camera carries NGUI's UICamera, which turns touches into events for
		// objects under this root.
		Camera uiCam = Comp<Camera>("Camera", ui);
		uiCam.orthographic = true;
		uiCam.gameObject.AddComponent<UICamera>();
		Comp<GameManager>("GameManager");
		// Kept in a local variable because its panel and purchase fields can only be filled after
		// the shop panels exist.
		AndroidMessenger messenger = Comp<AndroidMessenger>("AndroidMessenger");

		GameObject camGo = Obj("Main Camera");
		camGo.tag = "MainCamera";
		// 13 units to the +x side of the spawn x of -25.9, 13 units up, and 41.2 units back from
		// the spawn's z = 0.
		camGo.transform.position = new Vector3(-12.9f, 13f, -41.2f);
		camGo.AddComponent<Camera>();
		camGo.AddComponent<CameraCtrl>();
		CameraAttackMovement camFx = camGo.AddComponent<CameraAttackMovement>();
		// The FXCtrl on PlayerInitManager receives this component as cameraFX.
		camFx.shakeRadius = 0.5f; camFx.shakeSpeed = 10f; camFx.recoverSpeed = 1f;
		// As a child of the main camera it moves with that camera; FXCtrl receives it as
		// m_EffectSprint.
		GameObject fxSprint = Obj("fx_Sprint", camGo, false);
		GameObject bgCamGo = Obj("BackgroundCamera");
		// Starts at the same position as the main camera.
		bgCamGo.transform.position = new Vector3(-12.9f, 13f, -41.2f);
		bgCamGo.AddComponent<Camera>();
		CameraCtrl_New bgCam = bgCamGo.AddComponent<CameraCtrl_New>();
		bgCam.f_FollowSpeed = 2f; bgCam.f_YMinLimit = 5f; bgCam.f_YMaxLimit = 30f;

		// ---- HUD and panels ------------------------------------------------------------
		HUDCtrl hud = Comp<HUDCtrl>("HUD", ui);
		// Every purchase button below reuses the HUD's star and diamond labels, so the HUD has to
		// be built first.
		hud.label_Score = Label("Score", hud.gameObject, "0");
		hud.label_StarCount = Label("Stars", hud.gameObject, "0");
		hud.label_DiamondCount = Label("Diamonds", hud.gameObject, "0");
		hud.sprt_Photo = Sprite("Photo", hud.gameObject);

		UISprite propIntro = Sprite("PropIntro", ui);
		// UICtrl receives this sprite as sprt_PropIntro; both of its tweens start idle.
		propIntro.gameObject.AddComponent<TweenAlpha>().enabled = false;
		propIntro.gameObject.AddComponent<TweenScale>().enabled = false;

		GameObject jump = Sprite("ButtonJump", ui, "jump").gameObject;
		// Handed to UICtrl as lsn_ButtonJump; nothing else here listens to the jump button.
		UIEventListener jumpListener = jump.AddComponent<UIEventListener>();

		// Pause: the button, the panel (Back2Game, Back2MainMenu) and the 3-2-1 timer.
		BackGameTimer timer = Label("BackGameTimer", ui, "3").gameObject.AddComponent<BackGameTimer>();
		timer.gameObject.AddComponent<TweenScale>().enabled = false;
		timer.gameObject.SetActive(false);
		PausePanel pausePanel = Comp<PausePanel>("PausePanel", ui, false);
		// PausePanel holds the hidden timer as backGameTimer.
		pausePanel.backGameTimer = timer;
		PauseButton pause = Sprite("PauseButton", ui, "pause").gameObject.AddComponent<PauseButton>();
		// PauseButton holds the panel plus four idle tweens on its children: the two buttons, the
		// board and the background.
		pause.PausePanel = pausePanel.gameObject;
		pause.tp_Back2Game = Tween<TweenPosition>("Back2Game", pausePanel.gameObject);
		pause.tp_MainMenu = Tween<TweenPosition>("MainMenu", pausePanel.gameObject);
		pause.tp_PauseBoard = Tween<TweenPosition>("Board", pausePanel.gameObject);
		pause.ta_PauseBG = Tween<TweenAlpha>("BG", pausePanel.gameObject);

		// Death: the revive offer, the diamond shop it may open, the results.
		DeadPanelCtrl dead = Comp<DeadPanelCtrl>("DeadPanelCtrl", ui);
		dead.go_DeadPanel = Obj("DeadPanel", dead.gameObject, false);
		// ConvertAll keeps the name order, so cs_Labels[0] is Score, [1] Distance, [2] Level, [3]
		// Stars and [4] Diamonds, each starting as "0".
		dead.cs_Labels = System.Array.ConvertAll(new[] { "Score", "Distance", "Level", "Stars", "Diamonds" }, n => Label(n, dead.go_DeadPanel, "0"));
		dead.go_NewRecordSprt = Sprite("NewRecord", dead.go_DeadPanel, "new record").gameObject;
		dead.go_NewRecordSprt.SetActive(false);
		dead.go_NewNameInput = Obj("NameInput", dead.go_DeadPanel, false);
		dead.newName = Label("Name", dead.go_NewNameInput, "");
		dead.tweenFXs = new UITweener[] { Tween<TweenScale>("Board", dead.go_DeadPanel) };

		// The diamond shop reached from the revive offer; the messenger, BuyDiamondCtrl and the
		// close button all hold it.
		GameObject payPanel = Obj("PayDiamondPanel", ui, false);
		Purchase_Interface payUi = payPanel.AddComponent<Purchase_Interface>();
		payUi.m_Self_GameObject = payPanel;
		payUi.m_UISprite = Sprite("Title", payPanel);
		GameObject paySuccess = Sprite("PurchaseSuccess", payPanel, "购买成功").gameObject;
		paySuccess.SetActive(false);
		payUi.m_Purchase_CS = new List<User_Purchase>();
		// Four buttons, Pay_1 to Pay_4, each with its own UIButton, count label and Diamond_want,
		// all sharing the HUD's currency labels and one success sprite.
		for (int i = 1; i <= 4; i++)
		{
			GameObject b = Obj("Pay_" + i, payPanel);
			User_Purchase up = b.AddComponent<User_Purchase>();
			up.m_UIButton = b.AddComponent<UIButton>();
			up.m_UILabel = Label("Count", b);
			up.m_UILabel_Star = hud.label_StarCount;
			up.m_UILabel_Diamond = hud.label_DiamondCount;
			up.Diamonds_want_to_buy = b.AddComponent<Diamond_want>();
			up.m_PurchaseSuccess_GameObject = paySuccess;
			payUi.m_Purchase_CS.Add(up);
		}

		GameObject buyPanel = Obj("BuyDiamondPanel", ui, false);
		BuyDiamondCtrl buy = buyPanel.AddComponent<BuyDiamondCtrl>();
		buy.cs_DeadPanelCtrl = dead;
		buy.go_BuyDiamondPanel = buyPanel;
		buy.lb_BuyDiamondNum = Label("BuyDiamondNum", buyPanel, "x10");
		buy.lb_PlayerRestDiamond = Label("RestDiamond", buyPanel);
		buy.cs_TweenScalePanel = buyPanel.AddComponent<TweenScale>();
		buy.cs_TweenScalePanel.enabled = false;
		buy.go_PayDiamondPanel = payPanel;
		buy.cs_PurchaseInterface = payUi;
		Just_Close payClose = Comp<Just_Close>("PayDiamond_Close", payPanel);   // back to the revive offer
		payClose.m_Close_GameObject = payPanel;
		payClose.m_Open_GameObject = buyPanel;
		// Points the messenger at this scene's shop, revive panel and controller, and at the first
		// purchase button, with gameSence_State set to true.
		messenger.gameSence_State = true;
		messenger.daimondPan = payPanel;
		messenger.revivedPan = buyPanel;
		messenger.buydiamondCtrl = buy;
		messenger.m_pur = payUi.m_Purchase_CS[0];

		// The star speed bar: star flags fly to FlagEnd, each adds 0.05; a full bar is clicked to speed up.
		StarSpeedUpBarCtrl bar = Comp<StarSpeedUpBarCtrl>("StarSpeedBar", ui);
		bar.transform.localPosition = new Vector3(500f, 320f, 0f);
		bar.pb_StarBar = bar.gameObject.AddComponent<UIProgressBar>();
		Set(bar.pb_StarBar, "m_Value", 0f);
		// NGUI's EventDelegate looks up showFullStarBar by name on the bar controller and calls it
		// whenever the bar's value changes, so the method name must match.
		bar.pb_StarBar.onChange.Add(new EventDelegate(bar, "showFullStarBar"));
		bar.go_StarBG = Sprite("StarBG", bar.gameObject, "full").gameObject;
		bar.go_StarBG.SetActive(false);
		bar.ts_Star = Tween<TweenScale>("Star", bar.gameObject);
		// When played, this tween grows the star to 1.3 times its size.
		bar.ts_Star.to = Vector3.one * 1.3f;
		Transform flagEnd = Obj("FlagEnd", ui).transform;
		// The bar and FlagEnd share the UI-local position (500, 320) under the same root, so a
		// flag flying to FlagEnd lands on the bar.
		flagEnd.localPosition = new Vector3(500f, 320f, 0f);
		// A template that UICtrl receives as pfb_StarFlag.
		GameObject starFlag = Host.Prefab("StarFlag");
		starFlag.AddComponent<UISprite>().spriteName = "star";
		SpeedStarFlagCtrl flagCtrl = starFlag.AddComponent<SpeedStarFlagCtrl>();
		// When a flag's position tween finishes, it calls disappear on that flag's own
		// SpeedStarFlagCtrl.
		starFlag.AddComponent<TweenPosition>().onFinished.Add(new EventDelegate(flagCtrl, "disappear"));

		// Pet skill button (sprite CD shows the cooldown).
		PetButtonCtrl pet = Comp<PetButtonCtrl>("PetButton", ui);
		pet.bt_Pet = pet.gameObject.AddComponent<UIButton>();
		pet.sprt_CD = Sprite("CD", pet.gameObject, "cd");
		pet.sprt_CD.enabled = false;
		pet.tweenScaleCDEnd = Tween<TweenScale>("CDEnd", pet.gameObject);
		// The CD-end object carries both a scale tween and an alpha tween, each idle at first.
		pet.tweenAlphaCDEnd = pet.tweenScaleCDEnd.gameObject.AddComponent<TweenAlpha>();
		pet.tweenAlphaCDEnd.enabled = false;
		TweenAlpha screenFade = Tween<TweenAlpha>("ScreenFade", ui);
		// When played, it fades from 0 to full over 2 seconds; BirdCtrl receives it as
		// cs_TweenAlphaScreen.
		screenFade.from = 0f; screenFade.to = 1f; screenFade.duration = 2f;

		// ---- scenery --------------------------------------------------------------------
		GameObject background = Obj("Background");
		// Placed far back at z = 197, behind the scenery; ViewManager and BirdCtrl both work with
		// its renderer.
		background.transform.position = new Vector3(0f, 10f, 197f);
		MeshRenderer bgRenderer = background.AddComponent<MeshRenderer>();
		ViewManager view = Comp<ViewManager>("ViewManager");
		view.f_FarestDist = 400f; view.f_LeftEdgeX = -150f; view.f_RightEdgeX = 150f; view.f_BGMoveSpeed = 1f;
		// Reading renderer.material creates the renderer's own material instance on first access
		// and returns that instance afterwards, so ViewManager and BirdCtrl share one material.
		view.mtrl_Background = bgRenderer.material;
		view.tex_BGForest = new Texture2D(1, 1) { name = "bg_forest" };
		view.tex_BGSnow = new Texture2D(1, 1) { name = "bg_snow" };
		view.arrTransForest = Scenery("CloseView_Forest", "Tree");
		view.arrTransSnow = Scenery("CloseView_Snow", "SnowPine");
		RoadViewCtrl far = Comp<RoadViewCtrl>("RoadViewCtrl");
		far.m_strTag = "BackView";
		// The disappear point at x = -200 lies left of the hills and the create point at x = 250
		// lies right of them, both at z = 150.
		far.m_trsDisappearPos = Obj("View_Disappear", far.gameObject).transform;
		far.m_trsDisappearPos.position = new Vector3(-200f, 0f, 150f);
		far.m_trsCreatePos = Obj("View_Create", far.gameObject).transform;
		far.m_trsCreatePos.position = new Vector3(250f, 0f, 150f);
		for (int i = 0; i < 4; i++)
		{
			GameObject hill = Obj("Hill_" + i);
			hill.tag = "BackView";
			// The hills stand at x = -150, -40, 70 and 180 (a step of 110), tagged BackView to
			// match the controller's m_strTag.
			hill.transform.position = new Vector3(-150f + 110f * i, 0f, 150f);
			hill.AddComponent<MeshRenderer>();
		}
		Obj("Billboard").AddComponent<Billboard>().transform.position = new Vector3(40f, 12f, 20f);
		GameObject testChar = Obj("TestCharCtrl");
		testChar.transform.position = new Vector3(0f, -60f, 60f);
		testChar.AddComponent<CharacterController>();
		testChar.AddComponent<TestCharCtrl>();

		// ---- helpers: pets and the god bird (they Start before the player's Start) ----------
		GameObject dobby = Helper("Dobby", new Vector3(-10f, -10f, -100f), 2f);
		DoubyCtrl dobbyCtrl = dobby.AddComponent<DoubyCtrl>();
		dobbyCtrl.m_snd = dobby.AddComponent<SoundPlayer>();
		dobbyCtrl.fx_Call = Comp<NcCurveAnimation>("fx_Call", dobby);
		dobbyCtrl.b_JumpByGravity = true;
		// Dobby jumps with less force than the player (35/40 against 40/45) under the same gravity
		// of -100.
		dobbyCtrl.f_JumpForce = 35f; dobbyCtrl.f_JumpForceDouble = 40f; dobbyCtrl.m_fGravity = -100f;
		Ground(dobbyCtrl, 2f);

		GameObject hercules = Helper("Hercules", new Vector3(-100f, 100f, -100f), 4f);
		HerculesCtrl herculesCtrl = hercules.AddComponent<HerculesCtrl>();
		herculesCtrl.m_snd = hercules.AddComponent<SoundPlayer>();
		herculesCtrl.fx_Call = Comp<NcCurveAnimation>("fx_Call", hercules);
		herculesCtrl.m_fMoveSpeed = 8f; herculesCtrl.m_fStayTime = 10f; herculesCtrl.m_bAutoAvoid = true;
		herculesCtrl.m_fJumpTime = 0.4f; herculesCtrl.m_fJumpForce = 30f; herculesCtrl.m_fGravity = -30f;
		herculesCtrl.m_trsCheckTrans = Obj("trans_Check", hercules).transform;
		herculesCtrl.m_trsCheckTrans.localPosition = new Vector3(0f, 1f, 3f);
		Ground(herculesCtrl, 2f);

		GameObject oldHercules = Helper("HerculesCtrl_BRILEBEX", new Vector3(-32f, 1f, 4f), 4f);
		HerculesCtrl_BRILEBEX old = oldHercules.AddComponent<HerculesCtrl_BRILEBEX>();
		old.f_MoveSpeed = 0.3f; old.f_JumpForce = 30f; old.f_Gravity = -80f; old.b_AutoAvoid = true; old.f_DistFall = 2f;
		old.m_trsCheckTrans = Obj("trans_Check", oldHercules).transform;
		old.m_trsCheckTrans.localPosition = new Vector3(0f, 1.5f, 2f);
		// << binds tighter than |, so the mask is 256 | 512 = 768: ground and traps.
		old.m_lmRaycastMask = GroundMask | 1 << TrapLayer;

		GameObject wing = Obj("GoldenWing");
		wing.AddComponent<GoldenWingCtrl>().f_FollowSpeed = 5f;

		GameObject bird = Obj("GodBird");
		bird.transform.position = new Vector3(-100f, 100f, -100f);
		BirdCtrl birdCtrl = bird.AddComponent<BirdCtrl>();
		birdCtrl.mesh_SusanBird = Obj("mesh_SusanBird", bird, false);
		birdCtrl.mesh_IdeaMore = Obj("mesh_IdeaMore", bird, false);
		birdCtrl.mesh_Prince = Obj("mesh_Prince", bird, false);
		birdCtrl.mesh_SnowWhite = Obj("mesh_SnowWhite", bird, false);
		birdCtrl.fx_Bird = Obj("fx_Bird", bird, false);
		birdCtrl.cs_TweenAlphaScreen = screenFade;
		birdCtrl.render_Background = bgRenderer;
		birdCtrl.go_Background = background;
		// new Material copies the background material's current settings into two separate
		// materials, named ground and sky.
		birdCtrl.mtrl_Ground = new Material(bgRenderer.material) { name = "ground" };
		birdCtrl.mtrl_Sky = new Material(bgRenderer.material) { name = "sky" };

		// A snow ball tagged and layered like the trap prefabs built in Traps, parked away from
		// the road at (-100, -100, -100).
		GameObject snowBall = Obj("SnowBall");
		snowBall.tag = "Traps";
		snowBall.layer = TrapLayer;
		snowBall.transform.position = new Vector3(-100f, -100f, -100f);
		snowBall.AddComponent<SphereCollider>().radius = 1.5f;
		snowBall.GetComponent<SphereCollider>().isTrigger = true;
		TrapSnowBall ball = snowBall.AddComponent<TrapSnowBall>();
		ball.f_RollSpeed = 10f; ball.f_RotSpeed = 360f; ball.f_FallSpeed = 20f; ball.m_LayerMask = GroundMask;
		ball.v_ShowPos = new Vector3(40f, 15f, 0f);
		ball.m_iTrapID = TrapTypeID.HugeRock;   // a rolling ball knocks the player back

		// ---- the player: PlayerInitManager spawns the chosen character --------------------
		GameObject init = Obj("PlayerInitManager");
		// PlayerInitManager, UICtrl and FXCtrl share one object; the scene-wide UICtrl and FXCtrl
		// wiring is set here, while each player prefab carries its own unwired UICtrl and FXCtrl.
		PlayerInitManager pim = init.AddComponent<PlayerInitManager>();
		pim.trans_SpawnCharacter = Obj("trans_SpawnCharacter", init).transform;
		// The spawn point is x = -25.9, y = 3, with the 90° yaw so that the runner faces +x.
		pim.trans_SpawnCharacter.position = new Vector3(-25.9f, 3f, 0f);
		pim.trans_SpawnCharacter.rotation = Facing;
		// Susan's prefab gets the FXCtrl type Null (-1), while IdeaMore and SnowWhite get their
		// own values, 1 and 2.
		pim.go_PrefabSusan = Player("Susan", EPropCharacter.Null);
		pim.go_PrefabIdeaMore = Player("IdeaMore", EPropCharacter.IdeaMore);
		pim.go_PrefabSnowWhite = Player("SnowWhite", EPropCharacter.SnowWhite);
		pim.pfb_NewFishGuider = Host.Prefab("NewFishGuider");
		pim.pfb_NewFishGuider.AddComponent<NewFishGuider>();
		UICtrl uiCtrl = init.AddComponent<UICtrl>();
		uiCtrl.cs_BuyDiamondCtrl = buy;
		uiCtrl.pfb_StarFlag = starFlag;
		uiCtrl.trans_FlagEnd = flagEnd;
		uiCtrl.sprt_PropIntro = propIntro;
		uiCtrl.lsn_ButtonJump = jumpListener;
		FXCtrl fx = init.AddComponent<FXCtrl>();
		fx.go_TouchGroundFX = Host.Prefab("fx_TouchGround");
		fx.m_EffectTouchTrap = Host.Prefab("fx_TouchTrap");
		fx.m_EffectDoubleJump = Host.Prefab("fx_DoubleJump");
		fx.m_EffectInvinciblePower = Host.Prefab("fx_InvinciblePower");
		fx.trans_GloveFX = Obj("fx_Glove").transform;
		fx.cameraFX = camFx;
		fx.m_EffectSprint = fxSprint;

		// The bag of four props (its slots read the player's bag in Start, after the player's).
		PlayerBagProps bag = Comp<PlayerBagProps>("PlayerBag", ui);
		bag.bagProps = new UISprite[4];
		for (int i = 0; i < 4; i++)
		{
			bag.bagProps[i] = Sprite("BagProp_" + i, bag.gameObject);
			// The slots sit at UI x = -560, -470, -380 and -290 along y = -300, and each Props
			// learns its index, 0 to 3, through BagNum.
			bag.bagProps[i].transform.localPosition = new Vector3(-560f + 90f * i, -300f, 0f);
			Props slot = bag.bagProps[i].gameObject.AddComponent<Props>();
			slot.m_UIS = bag.bagProps[i];
			slot.BagNum = i;
		}

		// ---- the road: tiles, traps, stars, bubbles -------------------------------------
		GameObject road = Obj("RoadManager");
		// The star and bubble pools go to RoadPerfabs, and the per-scene tiles and traps go to
		// RoadSencePerfabs, all on the RoadManager object.
		RoadPerfabs pools = road.AddComponent<RoadPerfabs>();
		RoadSencePerfabs sences = road.AddComponent<RoadSencePerfabs>();
		RoadManager manager = road.AddComponent<RoadManager>();
		manager.m_fRoadSpace = 0f;
		manager.m_fRoadHightSpace = 0f;
		// Each array lists RunningGround first and HardGround second, matching the pool index type
		// - 1: 1 → 0 and 2 → 1.
		sences.m_pfbRoads_Forest = new[] { Tile("Forest_RunningGround", false), Tile("Forest_HardGround", true) };
		sences.m_pfbRoads_Snow = new[] { Tile("Snow_RunningGround", false), Tile("Snow_HardGround", true) };
		sences.m_pfbTraps_Forest = Traps("Forest_");
		sences.m_pfbTraps_Snow = Traps("Snow_");

		// A star pickup is a trigger sphere on layer 10 tagged Star, a layer the player's tap mask
		// includes.
		GameObject star = Host.Prefab("Star");
		star.tag = "Star";
		star.layer = StarLayer;
		SphereCollider starCol = star.AddComponent<SphereCollider>();
		starCol.isTrigger = true;
		StarCtrl starCtrl = star.AddComponent<StarCtrl>();
		starCtrl.m_fRotaSpeed = 180f;
		starCtrl.m_transMesh = Obj("mesh_Star", star).transform;
		pools.m_pfbStar = star;
		GameObject starFx = Host.Prefab("StarEffect");
		// The effect's particle system sits on a child object that EffectCtrl holds as
		// m_effectObject.
		starFx.AddComponent<EffectCtrl>().m_effectObject = Obj("Particles", starFx);
		starFx.GetComponent<EffectCtrl>().m_effectObject.AddComponent<ParticleSystem>();
		pools.m_pfbStarEffect = starFx;

		// One bomb effect prefab is shared by all nine bubbles.
		GameObject bombFx = Host.Prefab("fx_BubbleBomb");
		pools.m_arrPfbBubble = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			// Index i holds PropTypeID i + 1, so index 0 is DoubleStar and index 8 is GoldenWing.
			PropTypeID id = (PropTypeID)(i + 1);
			GameObject b = Host.Prefab("Bubble_" + id);
			b.tag = "PropBubble";
			b.layer = BubbleLayer;
			SphereCollider bc = b.AddComponent<SphereCollider>();
			bc.radius = 2f;
			bc.isTrigger = true;
			PropBubble pb = b.AddComponent<PropBubble>();
			pb.m_id = id;
			pb.f_ClickCount = 3;
			pb.go_BombFX = bombFx;
			pb.go_PropFlag = Host.Prefab("PropFlag_" + id);
			pb.go_PropFlag.AddComponent<MeshRenderer>();
			// The prop's icon under the UI root: pet summons act at once, the rest fly to the bag.
			GameObject item = Host.Prefab("Prop_" + id);
			// The icon's sprite name is the numeric id; Telescope, for example, gives "3".
			item.AddComponent<UISprite>().spriteName = ((int)id).ToString();
			item.AddComponent<PropItem>().m_id = id;
			// Six of the nine icons get PropAutoCollect_NGUI; Bone, Hat and GoldenWing do not.
			if (id != PropTypeID.Bone && id != PropTypeID.Hat && id != PropTypeID.GoldenWing)
				item.AddComponent<PropAutoCollect_NGUI>();
			pb.go_Prop = item;
			pools.m_arrPfbBubble[i] = b;
		}
	}

	/// <summary>
	/// Adds the AudioSource before the SoundPlayer, so that SoundPlayer's GetAudio finds it rather
	/// than adding another; Sound2 does the same under a parent.
	/// </summary>
	static SoundPlayer Sound(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<AudioSource>();
		return go.AddComponent<SoundPlayer>();
	}

	// A tween on its own UI object, idle until a script enables it.
	static T Tween<T>(string name, GameObject parent) where T : UITweener
	{
		T t = Comp<T>(name, parent);
		t.enabled = false;
		return t;
	}

	static Transform[] Scenery(string group, string name)
	{
		GameObject parent = Obj(group);
		Transform[] trans = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Obj(name + "_" + i, parent);
			// Three objects per group at x = -60, 10 and 80 and z = 40, 80 and 120, each one
			// deeper than the last.
			go.transform.position = new Vector3(-60f + 70f * i, 0f, 40f + 40f * i);
			go.AddComponent<MeshRenderer>();
			trans[i] = go.transform;
		}
		return trans;
	}

	// A pet's body on the Ignore Raycast layer: an animator and a character controller whose
	// bottom is 0.1 below its pivot.
	static GameObject Helper(string name, Vector3 position, float height)
	{
		GameObject go = Obj(name);
		go.layer = IgnoreRaycastLayer;
		go.transform.position = position;
		go.transform.rotation = Facing;
		go.AddComponent<Animator>();
		CharacterController cc = go.AddComponent<CharacterController>();
		cc.height = height;
		cc.radius = 0.5f;
		// Example: a height of 2 gives a centre of 0.9, so the capsule runs from -0.1 to 1.9; the
		// player, at height 4 and centre 1.9, has the same -0.1 bottom.
		cc.center = new Vector3(0f, height / 2f - 0.1f, 0f);
		return go;
	}

	/// <summary>
	/// Shared ground setup for a pet controller: raycasts hit only the ground layer, the fall
	/// distance is as given, and f_MaxFallSpeed is -30, as on the player.
	/// </summary>
	static void Ground(CharacterCtrlBase c, float distFall)
	{
		c.m_lmRaycastMask = GroundMask;
		c.m_fDistFall = distFall;
		c.f_MaxFallSpeed = -30f;
	}

	/// <summary>
	/// Builds one character prefab; all three characters share every setting except the name, the
	/// mesh name and the FXCtrl type.
	/// </summary>
	static GameObject Player(string name, EPropCharacter type)
	{
		GameObject p = Host.Prefab(name);
		p.tag = "Player";
		p.layer = PlayerLayer;
		p.AddComponent<PlayerManager>();
		p.AddComponent<PlayerProperty>();
		p.AddComponent<AnimCtrl>();
		p.AddComponent<UICtrl>();
		FXCtrl fx = p.AddComponent<FXCtrl>();
		PlayerProps props = p.AddComponent<PlayerProps>();
		// 1<<9 | 1<<10 | 1<<11 = 512 + 1024 + 2048 = 3584: traps, stars and bubbles, but not
		// ground.
		props.layerMask = 1 << TrapLayer | 1 << StarLayer | 1 << BubbleLayer;
		props.i_ScreenPartNum = 10;
		PlayerCtrl ctrl = p.AddComponent<PlayerCtrl>();
		CharacterController cc = p.AddComponent<CharacterController>();
		cc.height = 4f;
		cc.radius = 1f;
		// A capsule of height 4 centred at 1.9 spans y -0.1 to 3.9, and trans_Head at 4 sits just
		// above its top.
		cc.center = new Vector3(0f, 1.9f, 0f);
		ctrl.trans_CheckGround = Obj("trans_CheckGround", p).transform;
		ctrl.trans_CheckGround.localPosition = new Vector3(0f, 1f, 0f);
		Obj("trans_Head", p).transform.localPosition = new Vector3(0f, 4f, 0f);
		ctrl.trans_CheckWall = Obj("trans_CheckWall", p).transform;
		ctrl.trans_CheckWall.localPosition = new Vector3(0f, 2f, 1f);
		ctrl.m_trsCheckTrans = Obj("trans_CheckFront", p).transform;
		// Under the facing yaw, local z = 6 lies six units along world +x, ahead of the runner.
		ctrl.m_trsCheckTrans.localPosition = new Vector3(0f, 1f, 6f);
		ctrl.m_lmRaycastMask = GroundMask;
		ctrl.b_JumpByGravity = true;
		ctrl.f_JumpForce = 40f;
		ctrl.f_JumpForceDouble = 45f;
		ctrl.m_fGravity = -100f;
		ctrl.m_fDistFall = 2f;
		ctrl.f_MaxFallSpeed = -30f;
		ctrl.f_CheckGroundLenthMult = 1.5f;
		ctrl.f_BackkOffRecoverSpeed = 5f;
		fx.type = type;
		fx.m_snd = Sound2(p, "snd_Player");
		fx.m_snd_extra = Sound2(p, "snd_PlayerRun");
		// The field named go_MeshSusan holds each character's own mesh object: mesh_Susan,
		// mesh_IdeaMore or mesh_SnowWhite.
		fx.go_MeshSusan = Obj("mesh_" + name, p);
		fx.go_MeshSusan.AddComponent<SkinnedMeshRenderer>();
		fx.m_EffectSpeedUp = Obj("fx_SpeedUp", p, false);
		fx.m_EffectDoubleStar = Obj("fx_DoubleStar", p, false);
		fx.m_EffectInvincible = Obj("fx_Invincible", p, false);
		fx.m_EffectRunning = Obj("fx_Running", p, false);
		fx.m_EffectMagentic = Obj("fx_Magnetic", p, false);
		return p;
	}

	static SoundPlayer Sound2(GameObject parent, string name)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<AudioSource>();
		return go.AddComponent<SoundPlayer>();
	}

	// A road tile: a ground box (top at y = 0) on the ground layer, its centre (scale x = length)
	// and three trap positions; the second kind has a pit in the middle.
	static GameObject Tile(string name, bool pit)
	{
		GameObject t = Host.Prefab(name);
		t.layer = GroundLayer;
		RoadTile tile = t.AddComponent<RoadTile>();
		tile.m_roadTpye = pit ? RoadTileType.HardGround : RoadTileType.RunningGround;
		tile.m_typeEnable = pit ? new[] { RoadTileType.RunningGround }
			: new[] { RoadTileType.RunningGround, RoadTileType.RunningGround, RoadTileType.HardGround };
		tile.m_bSpaceEnable = pit;
		tile.m_trsCenterPos = Obj("Center", t).transform;
		// Center's x scale carries the tile length, 60.
		tile.m_trsCenterPos.localScale = new Vector3(TileLength, 1f, 1f);
		// On a pit tile each slab is (60 - 10) / 2 = 25 long, leaving a 10-unit gap; a flat tile
		// has one 60-unit slab.
		float slab = pit ? (TileLength - 10f) / 2f : TileLength;
		for (int i = 0; i < (pit ? 2 : 1); i++)
		{
			BoxCollider g = Comp<BoxCollider>("Ground" + (pit ? "_" + i : ""), t);
			// Pit slabs are centred at -17.5 and 17.5 ((60 - 25) / 2), so they cover -30 to -5 and
			// 5 to 30, with the pit from -5 to 5.
			g.transform.localPosition = new Vector3(pit ? (i == 0 ? -1 : 1) * (TileLength - slab) / 2f : 0f, 0f, 0f);
			g.center = new Vector3(0f, -1f, 0f);
			// Each slab spans y -2 to 0 and is 20 units deep in z.
			g.size = new Vector3(slab, 2f, 20f);
			g.gameObject.AddComponent<MeshRenderer>();
		}
		// On a pit tile the trap points at x = ±20 fall on the slabs (inside -30 to -5 and 5 to
		// 30), never over the gap; a flat tile adds a third point at 0.
		float[] xs = pit ? new[] { -20f, 20f } : new[] { -20f, 0f, 20f };
		tile.m_arrTrapTrans = new Transform[xs.Length];
		for (int i = 0; i < xs.Length; i++)
		{
			tile.m_arrTrapTrans[i] = Obj("TrapPos_" + i, t).transform;
			tile.m_arrTrapTrans[i].localPosition = new Vector3(xs[i], 0f, 0f);
			tile.m_arrTrapTrans[i].gameObject.AddComponent<RoadTrapDisable>();
		}
		return t;
	}

	// The eight traps in TrapTypeID order: a trigger box tagged Traps on the trap layer, the
	// animator and renderers their class reads.
	static GameObject[] Traps(string prefix)
	{
		GameObject[] traps = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			// Index i gets TrapTypeID i + 1, so Null (0) gets no prefab and index 7 is TreeBlight.
			TrapTypeID id = (TrapTypeID)(i + 1);
			GameObject t = Host.Prefab(prefix + id);
			t.tag = "Traps";
			t.layer = TrapLayer;
			BoxCollider box = t.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// This common trigger, 3 × 4 × 10 and centred at y 1.5, spans y -0.5 to 3.5.
			box.center = new Vector3(0f, 1.5f, 0f);
			box.size = new Vector3(3f, 4f, 10f);
			Animator ani = t.AddComponent<Animator>();
			GameObject mesh = Obj("mesh", t);
			TrapBase trap;
			switch (id)
			{
				case TrapTypeID.FallTree: trap = t.AddComponent<TrapFallTree>(); break;
				case TrapTypeID.HugeRock:
					TrapHugeRock rock = t.AddComponent<TrapHugeRock>();
					rock.m_trsHugeRock = mesh.transform;
					rock.m_lmRaycastMask = GroundMask;
					rock.m_fRollSpeed = 20f;
					// The rolling rock's box is centred on its pivot instead, spanning y -2 to 2.
					box.center = new Vector3(0f, 0f, 0f);
					trap = rock;
					break;
				case TrapTypeID.Rattan:
					TrapRattan rattan = t.AddComponent<TrapRattan>();
					rattan.m_ani = ani;
					rattan.m_meshRender = mesh.AddComponent<SkinnedMeshRenderer>();
					trap = rattan;
					break;
				case TrapTypeID.Riprap:
					TrapRiprap riprap = t.AddComponent<TrapRiprap>();
					riprap.m_ani = ani;
					riprap.m_parentMesh = mesh;
					Comp<MeshRenderer>("stone_0", mesh);
					Comp<MeshRenderer>("stone_1", mesh);
					trap = riprap;
					break;
				case TrapTypeID.Shrub:
					TrapShrub shrub = t.AddComponent<TrapShrub>();
					shrub.m_ani = ani;
					shrub.m_parentMesh = mesh;
					Comp<MeshRenderer>("leaves", mesh);
					trap = shrub;
					break;
				case TrapTypeID.SpiderWeb:
					TrapSpiderWeb web = t.AddComponent<TrapSpiderWeb>();
					web.m_ani = ani;
					web.m_meshRender = mesh.AddComponent<SkinnedMeshRenderer>();
					trap = web;
					break;
				case TrapTypeID.Thoms: trap = t.AddComponent<TrapThoms>(); break;
				// Only TreeBlight (8) reaches the default branch, since ids 1 to 7 all have their
				// own cases.
				default:
					TrapTreeBlight blight = t.AddComponent<TrapTreeBlight>();
					blight.m_ani = ani;
					// A second, taller trigger spanning y 0 to 6, added beside the common box.
					BoxCollider trunk = t.AddComponent<BoxCollider>();
					trunk.isTrigger = true;
					trunk.center = new Vector3(0f, 3f, 0f);
					trunk.size = new Vector3(1.5f, 6f, 10f);
					trap = blight;
					break;
			}
			// Every branch assigns trap, which C# requires before this line reads it.
			trap.m_iTrapID = id;
			traps[i] = t;
		}
		return traps;
	}
}
