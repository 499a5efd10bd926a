/*
 * Drives the menu scenes through Play commands (frames, click object method, load, show, slide,
 * gui), then checks the UserProperty singleton, labels and sprites found by object name, and the
 * saved store.xml. Most tests first seed the profile with Profile, which saves it so the scene
 * reads it when it loads. The leaderboard URL is set in a field initializer, which C# runs ahead
 * of the base constructor. Several tests call an SDK callback directly to stand for a completed
 * payment, and wait 320 frames for the wheel to stop.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu (prop house), jobs 1-13 and 27, played through the example host's commands. The
// leaderboard service is down here (a closed port): the menu must work without it.
public class MenuTests : GameTest
{
	readonly bool m_ServiceDown = SetServiceDown();   // before GameTest resets WebManager's setting
	/// <summary>
	/// Returns true only so that it can initialise a field and run ahead of GameTest's constructor.
	/// </summary>
	static bool SetServiceDown() { Environment.SetEnvironmentVariable("SCORE_SERVER_URL", "http://127.0.0.1:1/json"); return true; }

	static UserProperty P { get { return UserProperty.getInstance(); } }
	/// <summary>
	/// GameObject.Find returns only active objects, so this throws when the label is hidden or
	/// absent.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	static string SpriteOf(string name) { return GameObject.Find(name).GetComponent<UISprite>().spriteName; }
	/// <summary>
	/// A hidden panel counts as not shown, because Find skips inactive objects.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Read from disk on each access, so it shows what was saved rather than what is in memory.
	/// </summary>
	string Store { get { return File.ReadAllText(Path.Combine(ProfileDir, "store.xml")); } }

	// The saved profile the menu starts with: signed in today unless the test says otherwise.
	static void Profile(Action<UserProperty> set)
	{
		// Signed in today with a count of 1, so the daily award does not pop up; set runs
		// afterwards and can override both before the profile is saved.
		P.LastRegisterDay = DateTime.Now;
		P.RegisterCount = 1;
		set(P);
		GameXmlReader.getInstance().updateUserProperty(P);
	}

	[Fact] // 1
	public void ProfileIsSavedAndReadBackOnEachLoad()
	{
		Play("frames 2", "click Day1 Button_OnClick");
		Assert.Contains("<starCount>300</starCount>", Store);
		Assert.Contains("<registerCount>1</registerCount>", Store);
		// Changed only in memory; reloading the scene brings back the saved 300, which shows that
		// the load reads store.xml and replaces it.
		P.StarCount = 5;   // unsaved
		string shown = Play("load PropHouse", "frames 2", "show");
		Assert.Equal(300, P.StarCount);
		Assert.Equal("300", Text("Stars_Num"));
		Assert.False(Shown("Award"));   // signed in today already
		Assert.Contains("level: PropHouse", shown);
	}

	[Fact] // 2
	public void SignInOnTheFourthDayGivesSixHundredStarsOnce()
	{
		Profile(p => { p.LastRegisterDay = DateTime.Now.AddDays(-1); p.RegisterCount = 3; });
		Play("frames 2");
		// A count of 3 with the last sign-in yesterday marks days 1-3 as taken, day 4 as claimable
		// and days 5-7 as locked.
		Assert.Equal(new[] { "Got", "Got", "Got", "Get", "Unget", "Unget", "Unget" }, Enumerable.Range(1, 7).Select(i => SpriteOf("Day" + i)));
		// The second click on the same day grants nothing: 600 stars, not 1200.
		Play("click Day4 Button_OnClick", "click Day4 Button_OnClick");
		Assert.Equal(600, P.StarCount);
		Assert.Equal(4, P.RegisterCount);
		Assert.Equal("Got", SpriteOf("Day4"));
		Assert.Equal("600", Text("Stars_Num"));
		Assert.False(Shown("Get_SpecialAward"));
		Play("click Award_Close Close_OnClick", "frames 1");
		Assert.Equal("汉娜", Text("Player_Name"));
	}

	[Fact]
	public void MissedDayStartsTheWeekAgain()
	{
		// A gap of two days restarts the week, so the click lands on day 1 and gives 300 stars
		// with the count back at 1.
		Profile(p => { p.LastRegisterDay = DateTime.Now.AddDays(-2); p.RegisterCount = 4; });
		Play("frames 2", "click Border_Choose Choose_OnClick");
		Assert.Equal("Got", SpriteOf("Day1"));
		Assert.Equal(300, P.StarCount);
		Assert.Equal(1, P.RegisterCount);
	}

	[Fact]
	public void SeventhDayOpensOneFreeSpin()
	{
		Profile(p => { p.LastRegisterDay = DateTime.Now.AddDays(-1); p.RegisterCount = 6; });
		// Day 7 opens the special award wheel; 320 frames give the pointer time to stop.
		Play("frames 2", "click Day7 Button_OnClick", "click Get_SpecialAward SpecialAward_OnClick", "click Turnplate_Award Pointer_OnClick", "frames 320");
		string first = Text("Prize");
		Assert.NotEqual("", first);
		Assert.Equal(0, P.RegisterCount);   // the week starts again
		// A second pointer click after closing the prize gives no new prize panel.
		Play("click Gain_Close_Award Close_OnClick", "click Turnplate_Award Pointer_OnClick", "frames 320");
		Assert.False(Shown("Gain_Award"));   // no second spin
		Play("click TP_Close_Award Close_OnClick", "frames 1");
		Assert.True(Shown("Begin"));
	}

	[Fact] // 3
	public void GiftPackAsksTheSdkAndItsPaymentMakesAVip()
	{
		Profile(p => { });
		PlayerProperty.LevelCounter = 3;   // the third run of this session brings the gift pack
		string printed = Play("frames 2", "click Gitf_Purchase Purchase_OnClick");
		// The purchase only prints the SDK call; nothing is granted until the callback below.
		Assert.Contains("egamePay_Tool5()", printed);
		Assert.False(P.IsVIP);
		Assert.Equal(0, P.StarCount);
		UnityEngine.Object.FindObjectOfType<AndroidMessenger>().paySuccess_2("ok");   // the SDK's callback
		Assert.True(P.IsVIP && P.hasCharacter(EPropCharacter.SnowWhite) && P.hasPet(EPropPet.GoldenWing));
		// Starting from 0 stars, the payment leaves exactly 28888, and it is saved at once.
		Assert.Equal(28888, P.StarCount);
		Assert.Contains("<isVIP>True</isVIP>", Store);
		Assert.Equal("28888", Text("Stars_Num"));
		Assert.False(Shown("Gift_Packs"));
		Play("frames 1");
		Assert.True(Shown("Begin"));
	}

	[Fact]
	public void AwardCloseOpensGiftAfterARunAndPropsBoxForAVip()
	{
		Profile(p => p.LastRegisterDay = DateTime.Now.AddDays(-1));
		PlayerProperty.LevelCounter = 1;
		// With the default count of 1 and yesterday's date, day 2 is claimable; after a run,
		// closing the award leads to the gift pack, and closing that leads to PropsBox.
		Play("frames 2", "click Day2 Button_OnClick", "click Award_Close Close_OnClick");
		Assert.True(Shown("Gift_Packs"));
		Play("click Gift_Close Close_OnClick");
		Assert.True(Shown("PropsBox"));

		P.IsVIP = true;
		// Saved again by hand, since Profile is not used for this second scene load.
		P.LastRegisterDay = DateTime.Now.AddDays(-1);
		GameXmlReader.getInstance().updateUserProperty(P);
		Play("load MainMenu_new", "frames 2", "click Day3 Button_OnClick", "click Award_Close Close_OnClick");
		Assert.False(Shown("Gift_Packs"));
		Assert.True(Shown("Begin"));
	}

	[Fact] // 4
	public void ArrowsStepCharactersAndPetsShowingChipsAndPrice()
	{
		Profile(p => p.addCharacterChip(EPropCharacter.IdeaMore, 7));
		// Left from the default character reaches the one holding 7 chips; it is not owned, so the
		// price shows and the upgrade button does not.
		Play("frames 2", "click Arrow_Left_Player Arrow_OnClick", "click Arrow_Right_Pet Arrow_OnClick");
		Assert.Equal("主意多", Text("Player_Name"));
		Assert.Equal("7", Text("Player_Clip"));
		Assert.Equal("8888", Text("Player_Purchase/Count"));
		Assert.False(Shown("Player_UpLevel"));
		Assert.Equal("金翅鸟", Text("Pet_Name"));
		Assert.Equal("218", Text("Pet_Purchase/Count"));
		Assert.Equal(EPropPet.GoldenWing, P.CurPetID);
		// Two steps right from that character pass the default one and wrap to the last.
		Play("click Arrow_Right_Player Arrow_OnClick", "click Arrow_Right_Player Arrow_OnClick");
		Assert.Equal("白雪公主", Text("Player_Name"));   // wraps from Susan
		Assert.Equal("588", Text("Player_Purchase/Count"));
		// Back on an owned character, the upgrade button replaces the purchase button; browsing
		// also changes the current character.
		Play("click Arrow_Left_Player Arrow_OnClick");
		Assert.Equal(EPropCharacter.Susan, P.CurCharacterID);
		Assert.True(Shown("Player_UpLevel"));
		Assert.False(Shown("Player_Purchase"));
	}

	[Fact] // 5
	public void BuyingACharacterWithStarsAndAPetWithTooFewDiamonds()
	{
		Profile(p => { p.StarCount = 9000; p.DiamondCount = 100; });
		Play("frames 2", "click Arrow_Left_Player Arrow_OnClick", "click Player_Purchase Purchase_Player");
		Assert.True(P.hasCharacter(EPropCharacter.IdeaMore));
		// 9000 minus the 8888 price leaves 112, and ownership is written to the store.
		Assert.Equal(112, P.StarCount);
		Assert.Contains("<character name=\"IdeaMore\" belong=\"True\"", Store);
		Assert.True(Shown("Purchase_Success"));
		Play("click Success_Close Close_OnClick", "click Player_UpLevel UpLevel_OnClick");
		Assert.Equal("主意多", Text("Role_Name"));   // the upgrade is for the role just bought
		Play("click UpLevel_Close Close_OnClick", "click Arrow_Left_Pet Arrow_OnClick");
		Assert.Equal("神鸟", Text("Pet_Name"));
		Play("click Begin Begin_OnClick");
		// With 100 diamonds the pet cannot be bought, so Begin shows the shortage and stays in the
		// scene.
		Assert.Equal("魔钻不足", SpriteOf("No_Enough"));
		Assert.False(P.hasPet(EPropPet.GodBird));
		Assert.Equal(100, P.DiamondCount);
		Assert.Equal("MainMenu_new", Application.loadedLevelName);
	}

	[Fact] // 6
	public void UpgradeChargesTheShownPrice()
	{
		Profile(p => p.StarCount = 500);
		Play("frames 2", "click Player_UpLevel UpLevel_OnClick");
		Assert.Equal("200", Text("Need_Star"));
		Assert.Equal("photo_Susan", SpriteOf("RolePhotoBox"));
		Assert.Equal("8%", Text("Right_00"));
		// 500 stars pay the first upgrade at 200, leaving 300; the second costs 400 and is
		// refused.
		Play("click UpLevel UpLevel_OnClick", "click UpLevel UpLevel_OnClick");
		Assert.Equal(1, P.currentCharacter_Level(EPropCharacter.Susan));
		Assert.Equal(300, P.StarCount);   // the second (400) is too dear
		Assert.Equal("星星不足", SpriteOf("No_Enough"));
		Assert.Equal("1", Text("Role_Level"));
		Assert.Equal("8%", Text("Left_00"));
		Play("click NoEnough_Close Close_OnClick", "click UpLevel_Close Close_OnClick", "click Pet_UpLevel UpLevel_OnClick");
		Assert.Equal("伙伴升级", SpriteOf("bt_UpLevel"));
		Assert.Equal("罗巴", Text("Role_Name"));
	}

	[Fact]
	public void MaxLevelIsNotPassed()
	{
		// At level 15 the upgrade click changes neither the level nor the stars.
		Profile(p => { p.StarCount = 99999; p.AllCharacters[EPropCharacter.Susan] = new LevelStruct(true, 15, 10); });
		Play("frames 2", "click Player_UpLevel UpLevel_OnClick", "click UpLevel UpLevel_OnClick");
		Assert.Equal("Max", Text("Left_00"));
		Assert.Equal(15, P.currentCharacter_Level(EPropCharacter.Susan));
		Assert.Equal(99999, P.StarCount);
	}

	[Fact] // 7
	public void ConsumablesArePaidAndRefunded()
	{
		Profile(p => { p.StarCount = 1000; p.DiamondCount = 12; });
		// 1000 stars and 12 diamonds: the star item costs 200 (leaving 800), and the two diamond
		// items together leave 2 of 12.
		Play("frames 2", "click Choose_DoubleStar Choose_OnClick", "click Choose_DoubleDiamond Choose_OnClick", "click Choose_MoreProp Choose_OnClick");
		Assert.True(P.hasConsumeProp(EPropConsume.DoubleStar) && P.hasConsumeProp(EPropConsume.DoubleDiamond) && P.hasConsumeProp(EPropConsume.MoreProp));
		Assert.Equal(800, P.StarCount);
		Assert.Equal("2", Text("Diamond_Num"));
		// Clicking a chosen item again refunds it, bringing the stars back to 1000.
		Play("click Choose_DoubleStar Choose_OnClick", "click Choose_Life Choose_OnClick");
		Assert.False(P.hasConsumeProp(EPropConsume.DoubleStar));
		Assert.Equal("1000", Text("Stars_Num"));
		Assert.False(P.hasConsumeProp(EPropConsume.Life));   // 5 diamonds, 2 left
		Assert.Equal("魔钻不足", SpriteOf("No_Enough"));
		Assert.False(Shown("PropsBox"));
	}

	[Fact] // 8
	public void WheelTakesDiamondsAndGivesThePrizeWhereThePointerStops()
	{
		Profile(p => { p.StarCount = 500; p.DiamondCount = 15; });
		// 500 stars is short of a star spin, so the pointer tween never starts.
		Play("frames 2", "click Turnplate_Btn Turnplate_OnClick", "click Turnplate Pointer_OnClick");
		Assert.Equal("星星不足", SpriteOf("No_Enough"));   // 1000 stars a spin
		Assert.False(GameObject.Find("Pointer").GetComponent<TweenRotation>().enabled);
		// A diamond spin takes 10 of the 15 diamonds at once; the prize panel appears only after
		// the pointer stops.
		Play("click NoEnough_Close Close_OnClick", "click TP_Choose_Diamond Choose_OnClick", "click Turnplate Pointer_OnClick");
		Assert.Equal(5, P.DiamondCount);
		Assert.Equal(500, P.StarCount);
		Assert.False(Shown("Gain"));
		Play("frames 320");
		Assert.True(Shown("Gain"));
		int stars = P.StarCount - 500, diamonds = P.DiamondCount - 5;
		string prize = Text("Prize");
		// The wheel result is random, so this accepts any prize label with an X and any gain in
		// stars, diamonds, chips or owned items.
		Assert.True(prize.Contains("X") && (stars > 0 || diamonds > 0 || P.AllCharacters.Values.Concat(P.AllPets.Values).Sum(l => l.ChipNum) > 20
			|| P.AllCharacters.Values.Concat(P.AllPets.Values).Count(l => l.IsBelong) > 2), prize);
		Play("click Gain_Close Close_OnClick", "click TP_Close Close_OnClick");
		Assert.Equal((500 + stars).ToString(), Text("Stars_Num"));
	}

	[Fact]
	public void TheTenthChipUnlocks()
	{
		Profile(p =>
		{
			p.DiamondCount = 10;
			// Every locked character and pet is put one chip short, so any chip prize is the tenth
			// and must unlock its owner.
			foreach (EPropCharacter c in new[] { EPropCharacter.IdeaMore, EPropCharacter.SnowWhite }) p.AllCharacters[c] = new LevelStruct(false, 0, 9);
			foreach (EPropPet c in new[] { EPropPet.Hercules, EPropPet.GoldenWing, EPropPet.GodBird }) p.AllPets[c] = new LevelStruct(false, 0, 9);
		});
		// A fixed seed makes the spin land on a chip prize.
		UnityEngine.Random.seed = 1;   // this spin stops on a chip
		Play("frames 2", "click Turnplate_Btn Turnplate_OnClick", "click TP_Choose_Diamond Choose_OnClick", "click Turnplate Pointer_OnClick", "frames 320");
		string prize = Text("Prize");
		Assert.Contains("碎片 X 1", prize);
		// The owner is chosen by the prize name's prefix, with the last pet as the fallback.
		LevelStruct won = prize.StartsWith("主意多") ? P.AllCharacters[EPropCharacter.IdeaMore] : prize.StartsWith("白雪公主") ? P.AllCharacters[EPropCharacter.SnowWhite]
			: prize.StartsWith("大力士") ? P.AllPets[EPropPet.Hercules] : prize.StartsWith("金翅鸟") ? P.AllPets[EPropPet.GoldenWing] : P.AllPets[EPropPet.GodBird];
		Assert.True(won.IsBelong);
		Assert.Equal(10, won.ChipNum);
	}

	[Fact] // 9
	public void ShopSellsStarsForDiamondsAndSendsMoneyToTheSdk()
	{
		Profile(p => p.DiamondCount = 100);
		Play("frames 2", "click Add_Star Add_OnClick");
		Assert.Equal("购买星星", SpriteOf("Shop"));
		Assert.Equal("60", Text("User_Purchase1/Price"));
		// 100 diamonds pay the first pack at 60 and refuse the second: 40 diamonds, 6000 stars.
		Play("click User_Purchase1 Purchase_OnClick", "click Shop_Success_Close Close_OnClick", "click User_Purchase1 Purchase_OnClick");
		Assert.Equal(40, P.DiamondCount);
		Assert.Equal(6000, P.StarCount);
		Assert.Equal("6000", Text("Stars_Num"));
		Assert.Equal("魔钻不足", SpriteOf("No_Enough"));
		// Confirming the shortage switches the shop to diamonds, where buying only prints the SDK
		// call.
		string printed = Play("click No_Enough Sure_OnClick", "click User_Purchase4 Purchase_OnClick");
		Assert.Equal("购买魔钻", SpriteOf("Shop"));
		Assert.Equal("20", Text("User_Purchase4/Price"));
		Assert.Contains("egamePay_Tool4()", printed);
		Assert.Equal(40, P.DiamondCount);   // unpaid
		Play("click Shop_Close Close_OnClick", "click Button99 Full99");
		Assert.True(Shown("Begin"));
		Assert.Equal("99", Text("PropNum9"));
	}

	[Fact] // 10
	public void SettingsMuteAndScaleMusicAndEffects()
	{
		Profile(p => { });
		// Music_OnClick mutes the background music, which keeps playing.
		Play("frames 2", "click EffectSound Button_PlayTapSound", "click Settings Music_OnClick");
		AudioSource bgm = GameObject.Find("snd_BGM").GetComponent<AudioSource>();
		Assert.Equal("Sound/_sound/UI_BGM_PropHouse", bgm.clip.name);
		Assert.True(bgm.mute && bgm.isPlaying);
		Assert.True(GameObject.Find("EffectSound").GetComponent<AudioSource>().isPlaying);
		// The effect mute applies to character sounds as well.
		Play("click Settings SoundEffect_OnClick", "click Settings Music_OnClick", "click Arrow_Left_Player Arrow_OnClick");
		Assert.False(bgm.mute);
		Assert.True(GameObject.Find("IdeaMore").GetComponent<AudioSource>().mute);
		Play("click EffectSound Button_PlayTapSound", "slide MusicVolume 0.5");
		Assert.True(GameObject.Find("EffectSound").GetComponent<AudioSource>().mute);
		// A slider at 0.5 gives volume 0.1, to three decimal places.
		Assert.Equal(0.1f, bgm.volume, 3);
	}

	[Fact] // 11
	public void MenuWorksWithTheLeaderboardDownAndKeepsOneWebManager()
	{
		Profile(p => { });
		// With no service the heading still prints and the first row stays empty.
		string printed = Play("frames 2", "click Top_Board Top_Board_OnClick");
		Assert.Contains("排行榜", printed);
		Assert.Equal("", Text("Top1"));
		WebManager web = WebManager.GetInstance();
		Play("load PropHouse", "frames 2");
		// Reloading the scene keeps the same WebManager, and only one exists.
		Assert.Same(web, WebManager.GetInstance());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<WebManager>());
		Assert.True(Shown("Begin"));
	}

	[Fact] // 12
	public void BeginSavesAndLoadsTheRunWithTheChoice()
	{
		Profile(p => { p.StarCount = 9000; p.unlockCharacter(EPropCharacter.IdeaMore); });
		// Begin charges the chosen item (9000 − 200 = 8800), saves, and loads LoadingMenu, which
		// moves to GameSence one frame later.
		Play("frames 2", "click Arrow_Left_Player Arrow_OnClick", "click Choose_DoubleStar Choose_OnClick", "click Begin Begin_OnClick");
		Assert.Equal("LoadingMenu", Application.loadedLevelName);
		Assert.Contains("<starCount>8800</starCount>", Store);
		Assert.Single(P.AllMoneyProps);
		Assert.Equal(EPropCharacter.IdeaMore, P.CurCharacterID);
		Assert.Equal(EPropPet.Dobby, P.CurPetID);
		Play("frames 1");
		Assert.Equal("GameSence", Application.loadedLevelName);
	}

	[Fact] // 13
	public void QuitAndLinks()
	{
		// A payment callback with "x" is refused and grants no VIP.
		string printed = Play("frames 2", "click Quit_Game Quit_OnClick", "click AndroidMessenger egame_MoreGame", "click AndroidMessenger ExitGame", "click AndroidMessenger paySuccess_2 x");
		Assert.Contains("[Application.Quit]", printed);
		Assert.Contains("[Application.OpenURL] http://www.play.cn", printed);
		Assert.Contains("currentActivity.EgameExit()", printed);
		Assert.Contains("refused", printed);
		Assert.False(P.IsVIP);
	}

	[Fact] // 27
	public void TestPanelButtonsCallTheActivity()
	{
		string printed = Play("frames 1", "gui 激活", "gui 复活", "gui 更多", "gui 退出");
		// The four test-panel buttons call button1 to button4 in order.
		for (int i = 1; i <= 4; i++) Assert.Contains("currentActivity.button" + i + "()", printed);
	}
}
