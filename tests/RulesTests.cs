/*
 * Exercises the game's rules that run without a scene, through the UserProperty profile and the
 * static factories, event classes and wheel. Each test changes the shared profile through User and
 * checks the result by balances, slot arrays, levels or class names. The tests expect a fresh
 * profile at their start, as the empty-bag check in the first test shows. Panel and Host.Prefab
 * build bare GameObjects so UI and road code can run headless. The persistence test writes the
 * profile, clears statics, and reads the file back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules the jobs rest on that need no scene: the profile, its prices and counters, the
// factories, the road events and the wheel.
public class RulesTests : GameTest
{
	/// <summary>
	/// Fetched anew on every read instead of cached, so after statics are reset the next access
	/// reaches the new profile rather than a stale one.
	/// </summary>
	static UserProperty User { get { return UserProperty.getInstance(); } }

	// A component on its own object, with every UILabel and UISprite field it shows given one.
	static T Panel<T>() where T : Component
	{
		T c = new GameObject(typeof(T).Name).AddComponent<T>();
		// Only public instance fields of exactly UILabel or UISprite type get an object, each on
		// its own GameObject named after the field, so the panel's methods can write into them
		// without a scene.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.FieldType == typeof(UILabel) || f.FieldType == typeof(UISprite))
				f.SetValue(c, new GameObject(f.Name).AddComponent(f.FieldType));
		return c;
	}

	[Fact]
	public void BagFillsInOrderAndUsingAPropShiftsTheRestDown()
	{
		UserProperty u = User;
		Assert.True(u.IsPropBagEmpty());
		PropTypeID[] four = { PropTypeID.Hat, PropTypeID.Bone, PropTypeID.Shoes, PropTypeID.Glove };
		// AddProp returns the slot it filled, so filling in order gives slot i to the i-th prop.
		for (int i = 0; i < 4; i++) Assert.Equal(i, u.AddProp(four[i]));
		Assert.True(u.IsPropBagFull());
		// A fifth prop gets -1 and the bag keeps its four.
		Assert.Equal(-1, u.AddProp(PropTypeID.IceBoll));
		// BagPorps holds the props as ints, in the order Hat, Bone, Shoes, Glove were added; -1
		// marks an empty slot.
		Assert.Equal(new[] { 8, 7, 2, 4 }, u.BagPorps);

		u.UseProp(1);               // full bag: the rest close up, the last slot empties
		Assert.Equal(new[] { 8, 2, 4, -1 }, u.BagPorps);
		u.UseProp(0);               // part-filled bag
		Assert.Equal(new[] { 2, 4, -1, -1 }, u.BagPorps);
		// After two of four props are used, the first free slot is 2.
		Assert.Equal(2, u.NextPropBagIndex);
		u.UseProp(1);
		u.UseProp(0);
		Assert.True(u.IsPropBagEmpty());
	}

	[Fact]
	public void StarsAndDiamondsAreSpentOnlyWhenThereAreEnough()
	{
		UserProperty u = User;
		u.StarCount = 500;
		// One over the balance fails and leaves the balance as it was.
		Assert.False(u.useStar(501));
		Assert.Equal(500, u.StarCount);
		Assert.True(u.useStar(500));
		Assert.Equal(0, u.StarCount);
		Assert.Equal(30, u.addStar(-30));       // adding never takes away

		u.DiamondCount = 9;
		Assert.False(u.useDiamond(10));
		Assert.Equal(9, u.DiamondCount);
		// From 9, adding -1 gives 10, so a negative amount counts by its size, as with stars.
		Assert.Equal(10, u.addDiamond(-1));
		Assert.True(u.useDiamond(10));
		Assert.Equal(0, u.DiamondCount);

		// A consumable charges its one price the same way: refused when short, balance kept.
		ConsumeProp life = PropFactory.CreateConsumePropByID(EPropConsume.Life);
		u.DiamondCount = life.i_Price_Diamond - 1;
		Assert.False(life.cost());
		Assert.Equal(life.i_Price_Diamond - 1, u.DiamondCount);
		// Exactly the price is enough, and it leaves zero.
		u.DiamondCount = life.i_Price_Diamond;
		Assert.True(life.cost());
		Assert.Equal(0, u.DiamondCount);
	}

	[Fact]
	public void TenChipsUnlockAndAnOwnedOneTakesNoMore()
	{
		UserProperty u = User;
		Assert.False(u.hasPet(EPropPet.Hercules));
		// True means the chips were taken; 9 stays below the unlock.
		Assert.True(u.addPetChip(EPropPet.Hercules, 9));
		Assert.False(u.hasPet(EPropPet.Hercules));
		// 9 + 5 would be 14, but the count stops at 10 once the pet unlocks.
		Assert.True(u.addPetChip(EPropPet.Hercules, 5));
		Assert.True(u.hasPet(EPropPet.Hercules));
		Assert.Equal(10, u.petChipNum(EPropPet.Hercules));
		// Once owned, more chips are refused.
		Assert.False(u.addPetChip(EPropPet.Hercules, 1));
		Assert.False(u.addCharacterChip(EPropCharacter.Susan, 1));  // owned from the start

		Assert.False(u.hasCharacter(EPropCharacter.IdeaMore));
		// unlockCharacter needs no chips, and a second unlock is refused.
		Assert.True(u.unlockCharacter(EPropCharacter.IdeaMore));
		Assert.True(u.hasCharacter(EPropCharacter.IdeaMore));
		Assert.False(u.unlockCharacter(EPropCharacter.IdeaMore));
	}

	[Fact]
	public void PromotionChargesTheShownPriceAndStopsAtTheMaxLevel()
	{
		UserProperty u = User;
		u.StarCount = 100000;
		// The price read before promoting must be exactly what is deducted.
		int shown = u.promotePet_NeedStar(EPropPet.Dobby);
		Assert.True(u.promotePet(EPropPet.Dobby));
		Assert.Equal(100000 - shown, u.StarCount);
		Assert.Equal(1, u.currentPet_Level(EPropPet.Dobby));

		shown = u.promoteCharacter_NeedStar(EPropCharacter.Susan);
		int before = u.StarCount;
		Assert.True(u.promoteCharacter(EPropCharacter.Susan));
		Assert.Equal(before - shown, u.StarCount);
		// Character prices come in whole hundreds, and the next level costs more.
		Assert.Equal(0, shown % 100);
		Assert.True(u.promoteCharacter_NeedStar(EPropCharacter.Susan) > shown);

		before = u.StarCount;
		Assert.False(u.promotePet(EPropPet.Hercules));              // not owned
		u.StarCount = u.promoteCharacter_NeedStar(EPropCharacter.Susan) - 1;
		// One star short: refused, and the level stays at 1.
		Assert.False(u.promoteCharacter(EPropCharacter.Susan));     // too few stars
		Assert.Equal(1, u.currentCharacter_Level(EPropCharacter.Susan));

		// The level-up panel: Susan stops at 15 even when it showed a 20-level pet before;
		// Snow White, whose cap is 20, goes past 15 for the price it shows.
		u.StarCount = 100000;
		// Both characters are set straight to level 15; Susan's cap is 15 and Snow White's 20, as
		// the factory test also checks.
		u.AllCharacters[EPropCharacter.Susan] = new LevelStruct(true, 15, 10);
		u.AllCharacters[EPropCharacter.SnowWhite] = new LevelStruct(true, 15, 10);
		u.unlockPet(EPropPet.GodBird);
		UpLevel up = Panel<UpLevel>();
		// Showing God Bird first leaves the panel holding a 20-level cap, so the Susan calls must
		// replace it or the click would take her past 15.
		up.Current_Property(EPropPet.GodBird);
		up.NextLevel_Property(EPropPet.GodBird);
		up.Current_Property(EPropCharacter.Susan);
		up.NextLevel_Property(EPropCharacter.Susan);
		// At the cap the click neither levels up nor charges stars.
		up.UpLevel_OnClick();
		Assert.Equal(15, u.currentCharacter_Level(EPropCharacter.Susan));
		Assert.Equal(100000, u.StarCount);

		up.Current_Property(EPropCharacter.SnowWhite);
		up.NextLevel_Property(EPropCharacter.SnowWhite);
		// The price is parsed from the label text, so the charge is checked against what the
		// player saw.
		shown = int.Parse(up.m_NeedStar.text);
		up.UpLevel_OnClick();
		Assert.Equal(16, u.currentCharacter_Level(EPropCharacter.SnowWhite));
		Assert.Equal(100000 - shown, u.StarCount);
	}

	[Fact]
	public void RegisteringCountsConsecutiveDaysAndAMissedDayStartsAgain()
	{
		UserProperty u = User;
		Assert.False(u.IsRegisterToday);                  // never registered
		Assert.True(u.RegisterToday());
		Assert.Equal(1, u.RegisterCount);
		// Only the date is compared, since the stamp may carry the time.
		Assert.Equal(DateTime.Today, u.LastRegisterDay.Date);
		Assert.True(u.IsRegisterToday);
		Assert.False(u.RegisterToday());                  // once a day
		Assert.Equal(1, u.RegisterCount);

		u.LastRegisterDay = DateTime.Now.AddDays(-1);     // came back the next day
		Assert.True(u.RegisterToday());
		Assert.Equal(2, u.RegisterCount);

		u.RegisterCount = 6;                              // the seventh day closes the week
		u.LastRegisterDay = DateTime.Now.AddDays(-1);
		Assert.True(u.RegisterToday());
		// Day seven sets the count back to 0 rather than 7.
		Assert.Equal(0, u.RegisterCount);

		u.RegisterCount = 4;                              // a day missed
		u.LastRegisterDay = DateTime.Now.AddDays(-2);
		// Just reading IsRegisterToday after a two-day gap clears the count, before RegisterToday
		// is called.
		Assert.False(u.IsRegisterToday);
		Assert.Equal(0, u.RegisterCount);
		Assert.True(u.RegisterToday());
		// The new streak starts at 1.
		Assert.Equal(1, u.RegisterCount);
	}

	[Fact]
	public void ProfileWrittenIsReadBackByAFreshGame()
	{
		GameXmlReader.getInstance();                         // the profile file exists before the changes
		UserProperty u = User;
		u.StarCount = 123456;
		u.DiamondCount = 78;
		u.MaxScore = 9012;
		u.MaxScoreName = "Ann";
		u.RegisterCount = 3;
		u.LastRegisterDay = DateTime.Today.AddDays(-1);
		u.IsVIP = true;
		u.IsNewFish = false;
		u.AddProp(PropTypeID.Hat);
		// Only column 1 of row 4 is changed; column 0 is left alone and must come back as stored.
		u.AllProps[4, 1] = 9;
		u.addCharacterChip(EPropCharacter.SnowWhite, 3);
		u.unlockPet(EPropPet.GodBird);
		u.promotePet(EPropPet.GodBird);
		// promotePet spent stars, so the expected balance is taken after it.
		int stars = u.StarCount;
		Assert.True(GameXmlReader.getInstance().updateUserProperty(u));

		// Clearing the game assembly's statics drops the in-memory profile, so the values read
		// below can only come from the file.
		typeof(GameTest).GetMethod("ResetStatics", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { typeof(UserProperty).Assembly });
		// A fresh profile has no stars, showing the reset took hold.
		Assert.Equal(0, User.StarCount);

		UserProperty r = GameXmlReader.getInstance().readUserProperty();
		Assert.Equal(stars, r.StarCount);
		Assert.Equal(78, r.DiamondCount);
		Assert.Equal(9012, r.MaxScore);
		Assert.Equal("Ann", r.MaxScoreName);
		Assert.Equal(3, r.RegisterCount);
		// Today has no time part, so the date must come back exactly equal.
		Assert.Equal(DateTime.Today.AddDays(-1), r.LastRegisterDay);
		Assert.True(r.IsVIP);
		Assert.False(r.IsNewFish);
		Assert.Equal(new[] { (int)PropTypeID.Hat, -1, -1, -1 }, r.BagPorps);
		Assert.Equal(5, r.AllProps[4, 0]);
		Assert.Equal(9, r.AllProps[4, 1]);
		// Three chips are kept but do not unlock Snow White.
		Assert.Equal(3, r.characterChipNum(EPropCharacter.SnowWhite));
		Assert.False(r.hasCharacter(EPropCharacter.SnowWhite));
		// Susan comes back owned though nothing set her explicitly.
		Assert.True(r.hasCharacter(EPropCharacter.Susan));
		Assert.True(r.hasPet(EPropPet.GodBird));
		Assert.Equal(1, r.currentPet_Level(EPropPet.GodBird));
	}

	[Fact]
	public void FactoriesMakeEachPropWithRatesGrowingByLevelUpToTheCap()
	{
		foreach (EPropConsume id in Enum.GetValues(typeof(EPropConsume)))
		{
			ConsumeProp p = PropFactory.CreateConsumePropByID(id);
			Assert.Equal("CP_" + id, p.GetType().Name);
			// Exactly one of the two prices is positive, never both or neither.
			Assert.True(p.i_Price_Star > 0 ^ p.i_Price_Diamond > 0, id + " has one price");
		}
		var props = new List<Func<int, LevelBase>>();
		var caps = new List<int>();
		foreach (EPropPet id in Enum.GetValues(typeof(EPropPet)))
		{
			Assert.Equal("Pet_" + id, PropFactory.CreatePetByID(id).GetType().Name);
			// Each foreach iteration has its own id in C# 5 and later, so every lambda builds its
			// own prop.
			props.Add(level => PropFactory.CreatePetByID(id, level));
			// Caps: 20 for God Bird, 15 for every other pet.
			caps.Add(id == EPropPet.GodBird ? 20 : 15);
		}
		// Only these three characters are checked, not the whole enum.
		foreach (EPropCharacter id in new[] { EPropCharacter.Susan, EPropCharacter.IdeaMore, EPropCharacter.SnowWhite })
		{
			Assert.Equal("Char_" + id, PropFactory.CreateCharacterByID(id).GetType().Name);
			props.Add(level => PropFactory.CreateCharacterByID(id, level));
			caps.Add(id == EPropCharacter.SnowWhite ? 20 : 15);
		}
		for (int i = 0; i < props.Count; i++)
		{
			// Each prop is built at its cap, one below, and five past it.
			LevelBase atCap = props[i](caps[i]), below = props[i](caps[i] - 1), beyond = props[i](caps[i] + 5);
			Assert.Equal(0f, props[i](0).AddStarRate);
			Assert.True(atCap.AddStarRate > below.AddStarRate && atCap.AddScoreRate > below.AddScoreRate);
			// Past the cap the rates stay flat: cap + 5 equals the cap.
			Assert.Equal(atCap.AddStarRate, beyond.AddStarRate);
			Assert.Equal(atCap.AddScoreRate, beyond.AddScoreRate);
		}

		// A run's props: the chosen character at its level, and the checked consumables only.
		UserProperty u = User;
		u.AllCharacters[EPropCharacter.Susan] = new LevelStruct(true, 3, 10);
		// True marks a consumable for the run.
		u.checkConsumeProp(EPropConsume.Life, true);
		u.checkConsumeProp(EPropConsume.MoreProp, true);
		u.createAllProp();
		// The run's character is compared by star rate with a level-3 Susan from the factory.
		Assert.Equal(PropFactory.CreateCharacterByID(EPropCharacter.Susan, 3).AddStarRate, u.CurCharacter.AddStarRate);
		// Only the checked consumables are built, in this order.
		Assert.Equal(new[] { "CP_Life", "CP_MoreProp" }, u.AllMoneyProps.Select(p => p.GetType().Name));
	}

	[Fact]
	public void RoadEventsLastTheirCountThenTurnNormal()
	{
		TrapEvent.SetTrapEvent(TrapEventType.Trap_Safe, 2);
		// The first two calls give the safe event with count 0; the third has turned normal, whose
		// count is 2.
		Assert.Equal(new[] { 0, 0, 2 }, Enumerable.Range(0, 3).Select(_ => TrapEvent.GetNextTrapvent().m_iCount));
		TrapEvent.SetTrapEvent(TrapEventType.Trap_Safe);        // no count: until told otherwise
		Assert.All(Enumerable.Range(0, 5), _ => Assert.Equal(0, TrapEvent.GetNextTrapvent().m_iCount));

		StarEvent.SetStarEvent(StarEventType.Star_Sky, 2);
		// Two Star_Sky events give 10, then the normal event gives 5.
		Assert.Equal(new[] { 10, 10, 5 }, Enumerable.Range(0, 3).Select(_ => StarEvent.GetNextStarEvent().m_iCountX));
		// With the count spent, the type reads Star_Normal.
		Assert.Equal(StarEventType.Star_Normal, StarEvent.GetEventType());

		// Road tiles: a safe tile is the last tile's first enabled type, a normal one any of them.
		GameObject[] tiles = new[] { RoadTileType.RunningGround, RoadTileType.HardGround }.Select(t =>
		{
			GameObject pfb = Host.Prefab(t.ToString());
			// Each prefab gets a RoadTile of its own type, centred on its own transform and with
			// no trap slots.
			RoadTile rt = pfb.AddComponent<RoadTile>();
			rt.m_roadTpye = t;
			rt.m_trsCenterPos = pfb.transform;
			rt.m_arrTrapTrans = new Transform[0];
			return pfb;
		}).ToArray();
		GameObject road = new GameObject("Road");
		RoadSencePerfabs sence = road.AddComponent<RoadSencePerfabs>();
		sence.m_pfbRoads_Forest = tiles;
		sence.m_pfbTraps_Forest = new GameObject[0];
		RoadPerfabs pools = road.AddComponent<RoadPerfabs>();
		pools.m_pfbStar = Host.Prefab("Star");
		pools.m_pfbStarEffect = Host.Prefab("StarEffect");
		pools.m_arrPfbBubble = new GameObject[0];
		Host.Step();                                            // RoadPerfabs.Start fills the pools
		new GameObject("RoadManager").AddComponent<RoadManager>();
		RoadTile last = Host.Prefab("Last").AddComponent<RoadTile>();
		// RunningGround is enabled once and HardGround nine times, so a safe pick takes
		// RunningGround and a normal pick is most likely HardGround.
		last.m_typeEnable = new[] { RoadTileType.RunningGround }.Concat(Enumerable.Repeat(RoadTileType.HardGround, 9)).ToArray();

		// A fixed seed makes the normal pick after the safe run come out the same every time.
		UnityEngine.Random.seed = 1;
		RoadTileEvent.SetRoadTileEvent(RoadTileEventType.RoadTile_Safe, 3);
		for (int i = 0; i < 3; i++)
			Assert.Equal(RoadTileType.RunningGround, RoadTileEvent.GetNextRoadEvent(last).m_csRoadTile.m_roadTpye);
		// Three safe tiles, then the fourth is a normal pick, HardGround under this seed.
		Assert.Equal(RoadTileType.HardGround, RoadTileEvent.GetNextRoadEvent(last).m_csRoadTile.m_roadTpye);
	}

	[Fact]
	public void WheelGivesTheBiggestStarAndDiamondPrizesTheFewestSlots()
	{
		TP_OnClick wheel = Panel<TP_OnClick>();
		UserProperty u = User;
		foreach (bool stars in new[] { true, false })
		{
			var wins = new Dictionary<int, int>();
			for (int i = 0; i < 500; i++)
			{
				// A distinct fixed seed per spin keeps the 500 spins varied and repeatable.
				UnityEngine.Random.seed = i * 7919 + 13;    // the wheel reseeds with the time of day
				int before = stars ? u.StarCount : u.DiamondCount;
				wheel.Second_Judger(stars ? ProbabilityTable.p_Star : ProbabilityTable.p_Diamond);
				// The prize is read as the change in balance, since Second_Judger credits the
				// profile itself.
				int prize = (stars ? u.StarCount : u.DiamondCount) - before;
				wins[prize] = wins.TryGetValue(prize, out int n) ? n + 1 : 1;
			}
			int[] biggestFirst = stars ? new[] { 88888, 18888, 4888, 1888, 688 } : new[] { 488, 88, 50, 18, 8 };
			// Exactly these five prizes turn up, no others.
			Assert.Equal(biggestFirst.OrderBy(p => p), wins.Keys.OrderBy(p => p));
			// Each bigger prize must be won strictly fewer times than the next smaller one.
			for (int i = 1; i < biggestFirst.Length; i++)
				Assert.True(wins[biggestFirst[i - 1]] < wins[biggestFirst[i]],
					string.Join(", ", biggestFirst.Select(p => p + ": " + wins[p])));
		}
	}
}
