/*
 * Plays the game scene through the example host's commands and checks its state from outside. Each
 * test writes a profile with Profile, enters the scene with Start, then steps frames with Frames
 * or Until while reading the player, the run's properties and scene objects looked up by name. Tap
 * turns world positions into screen touches through Camera.main, Ahead picks the nearest unbroken
 * trap in front of the player, and State reads the player's private AI state by reflection.
 * Profile has to run before Start, so that the saved profile and the random seed are in place when
 * the run is built.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game scene, jobs 14-25, played through the example host's commands: keys, touches at the
// screen points where things show, clicks and frames. A returning player unless a test says so.
public class GameTests : GameTest
{
	static UserProperty P { get { return UserProperty.getInstance(); } }
	static PlayerCtrl Player { get { return PlayerManager.m_csPlayerCtrl; } }
	/// <summary>
	/// Player and Run are read through PlayerManager's statics on every access, so after a revive
	/// or a new scene they give whatever instance the game has set there at that moment.
	/// </summary>
	static PlayerProperty Run { get { return PlayerManager.m_csPlayerProperty; } }
	static Vector3 At { get { return Player.transform.position; } }
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	/// <summary>
	/// Reads store.xml in this test's own profile folder, so assertions on it check what the game
	/// has written to disk, not only what it holds in memory.
	/// </summary>
	string Store { get { return File.ReadAllText(Path.Combine(ProfileDir, "store.xml")); } }

	// The saved profile: signed in today, the guide done unless said otherwise; a fixed random sequence.
	static void Profile(Action<UserProperty> set = null, int seed = 7)
	{
		P.LastRegisterDay = DateTime.Now;
		P.RegisterCount = 1;
		P.IsNewFish = false;
		if (set != null) set(P);
		// The profile is saved first and the seed is set after it. Tests pass different seeds so
		// that traps, stars and bubbles come in a sequence the test can rely on.
		GameXmlReader.getInstance().updateUserProperty(P);
		UnityEngine.Random.seed = seed;
	}

	// Starts a run: from the menu's Begin (with the consumables named), or straight into the scene.
	string Start(params string[] consumables)
	{
		Play("frames 2");
		// A consumable that contains a space is already a full host command, such as "click
		// Arrow_Right_Pet Arrow_OnClick". A bare name such as "Sprint" becomes "click
		// Choose_Sprint Choose_OnClick".
		foreach (string c in consumables) Play(c.Contains(" ") ? c : "click Choose_" + c + " Choose_OnClick");
		return Play("click Begin Begin_OnClick", "frames 2");
	}

	void Frames(int n) { for (int i = 0; i < n; i++) Game.Execute("frames 1"); }

	// Steps frames until the condition holds (at most max frames).
	int Until(Func<bool> done, int max, string what)
	{
		// The condition is checked before each frame, so the return value is the number of frames
		// stepped. It is 0 if the condition already holds, and 3 if it first holds after the third
		// frame. If it still fails after max frames, it is checked once more and the assertion
		// fails with the message in what.
		for (int i = 0; i < max; i++)
		{
			if (done()) return i;
			Game.Execute("frames 1");
		}
		Assert.True(done(), what);
		return max;
	}

	/// <summary>
	/// Snowballs are left out, so the ball that rolls in on key G is never counted, aimed at or
	/// tapped as a trap.
	/// </summary>
	static TrapBase[] Traps { get { return UnityEngine.Object.FindObjectsOfType<TrapBase>().Where(t => !(t is TrapSnowBall)).ToArray(); } }

	// The nearest whole trap ahead of the player within the distance.
	static TrapBase Ahead(float within)
	{
		// A trap counts as whole while its break count is above zero. The 1-unit margin skips a
		// trap level with the player, and sorting by x makes the nearest trap the result. The
		// result is null when there is no such trap.
		return Traps.Where(t => t.m_iBreakCount > 0 && t.transform.position.x > At.x + 1f && t.transform.position.x < At.x + within)
			.OrderBy(t => t.transform.position.x).FirstOrDefault();
	}

	// A tap at the screen point where the world point shows.
	string Tap(Vector3 world)
	{
		// Only the screen x and y are sent, each rounded to a whole pixel by the F0 format. The
		// depth from WorldToScreenPoint is dropped.
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		return Play(string.Format("touch began {0:F0} {1:F0}", s.x, s.y));
	}
	/// <summary>
	/// Aims 1.5 units above the object's origin rather than at the origin itself.
	/// </summary>
	void Tap(Component c) { Tap(c.transform.position + Vector3.up * 1.5f); }

	static bool Playing(string clip) { return UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.clip.name == clip); }
	/// <summary>
	/// Reads the private m_AIState field declared on CharacterCtrlBase. ToString gives its name,
	/// such as "RUN" or "FALL_2", which the tests compare as strings.
	/// </summary>
	static string State { get { return typeof(CharacterCtrlBase).GetField("m_AIState", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Player).ToString(); }
	}

	// What a player watching the screen does about a pit: jumps when it is a few steps ahead.
	bool JumpPits()
	{
		// Casts down from 7 units ahead and 1 unit up, 20 units long, against the ground layer
		// only; a miss means a gap in the road. It jumps only from RUN, so a mid-air check never
		// turns into a double jump. It always returns false, so it can sit inside an Until
		// condition without ending the wait.
		if (State == "RUN" && !Physics.Raycast(At + new Vector3(7f, 1f, 0f), Vector3.down, 20f, 1 << GameScene.GroundLayer)) Play("key Space");
		return false;
	}

	// The road's tiles: distinct, each one tile length after the one before (no gap, no overlap).
	static void RoadJoined()
	{
		// Tiles are sorted by x and compared to two decimal places. For example, a 50-long tile at
		// x 100 must be followed by the next tile at x 150.00.
		RoadTile[] road = UnityEngine.Object.FindObjectsOfType<RoadTile>().OrderBy(t => t.transform.position.x).ToArray();
		for (int i = 1; i < road.Length; i++)
			Assert.Equal(road[i - 1].transform.position.x + road[i].m_fRoadLenght, road[i].transform.position.x, 2);
	}

	void Die()
	{
		// Waits up to 400 frames for the start's invincibility to end and up to 600 more for a
		// death. The two extra frames give the death panel time to appear before the caller checks
		// it.
		Until(() => !Run.Invincible, 400, "the start's invincibility ends");
		Until(() => Player.IsDead, 600, "a trap or a pit kills");
		Frames(2);
	}

	[Fact] // 14
	public void RoadScrollsTilesWithTrapsAndStarsAndSwitchesScenery()
	{
		Profile();
		Start();
		RoadTile[] tiles = UnityEngine.Object.FindObjectsOfType<RoadTile>();
		Assert.Equal(4, tiles.Length);
		Assert.All(tiles, t => Assert.StartsWith("Forest_", t.name));
		float first = tiles.Min(t => t.transform.position.x);
		Frames(30);
		// The same four tiles are measured again: after 30 frames the leftmost one's x has fallen
		// by 25 to 35 units.
		Assert.InRange(first - tiles.Min(t => t.transform.position.x), 25f, 35f);   // 30 units a second
		Frames(90);
		Assert.NotEmpty(Traps);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<StarCtrl>());
		Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<RoadTile>().Length);   // old tiles leave, new ones come
		// J and K swap the road and its traps to the snow set and back. H and N do the same for
		// the scenery, as the Tree_0 and SnowPine checks show.
		Play("key J");
		Assert.All(UnityEngine.Object.FindObjectsOfType<RoadTile>(), t => Assert.StartsWith("Snow_", t.name));
		Assert.All(Traps, t => Assert.StartsWith("Snow_", t.name));
		Play("key K");
		Assert.All(UnityEngine.Object.FindObjectsOfType<RoadTile>(), t => Assert.StartsWith("Forest_", t.name));
		Play("key H");
		Assert.False(Shown("Tree_0"));
		Vector3 pine = GameObject.Find("SnowPine_1").transform.position;
		Vector3 hill = GameObject.Find("Hill_3").transform.position;
		Frames(10);
		Assert.True(GameObject.Find("SnowPine_1").transform.position.x < pine.x);   // nearer scenery moves faster
		Assert.True(GameObject.Find("Hill_3").transform.position.x < hill.x);
		Play("key N");
		Assert.True(Shown("Tree_0"));
		Assert.False(Shown("SnowPine_0"));
	}

	[Fact] // 15
	public void PlayerRunsJumpsDoubleJumpsLandsAndDiesInAPit()
	{
		Profile(seed: 9);
		Start();
		Frames(20);
		Assert.Equal("Susan(Clone)", Player.name);
		Assert.Equal("RUN", State);
		float ground = At.y, camY = Camera.main.transform.position.y;
		Play("press ButtonJump");
		Assert.Equal("JUMP_UP", State);
		Assert.True(Playing("Sound/Character/CHARA_JumpUp"));
		float top = 0f;
		Until(() => { top = Math.Max(top, At.y); return State == "RUN"; }, 60, "lands");
		// The peak of the jump must be 6 to 10 units above the ground it started from, and the
		// landing must come back to that height within 0.01.
		Assert.InRange(top - ground, 6f, 10f);
		Assert.InRange(At.y, ground - 0.01f, ground + 0.01f);
		Assert.True(Camera.main.transform.position.y > camY);   // the camera followed up
		// A second Space five frames after the first, while still in the air, must give the double
		// jump. The test expects its peak to be more than 3 units above the first jump's peak.
		Play("key Space", "frames 5", "key Space");
		Assert.True(Playing("Sound/Character/CHARA_DoubleJump_Susan"));
		float top2 = 0f;
		Until(() => { top2 = Math.Max(top2, At.y); return State == "RUN"; }, 90, "lands");
		Assert.True(top2 > top + 3f);
		// Nobody jumps once the start's invincibility is over: a pit comes.
		Die();
		Assert.True(At.y < -25f);
		Assert.Equal("FALL", State);
		Assert.True(Shown("BuyDiamondPanel"));
	}

	[Fact] // 15: the helpers of the scene
	public void OldHerculesAttacksOnKey1AndJumpsWhatIsAhead()
	{
		Profile(seed: 1);
		Start();
		Animator old = GameObject.Find("HerculesCtrl_BRILEBEX").GetComponent<Animator>();
		Frames(5);
		Play("key Alpha1");
		Assert.True(old.GetCurrentAnimatorStateInfo(0).IsName("Attack"));
		Frames(30);
		Assert.True(old.GetCurrentAnimatorStateInfo(0).IsName("Run"));
		Until(() => old.GetCurrentAnimatorStateInfo(0).IsName("JumpUp"), 200, "jumps a trap ahead");
		Vector3 sign = GameObject.Find("Billboard").transform.eulerAngles;
		// The billboard's rotation must equal the camera's; Vector3's == allows a small tolerance.
		Assert.Equal(Camera.main.transform.eulerAngles, sign);
	}

	[Fact] // 16
	public void ScoreCountsStarsDistanceAndBrokenTraps()
	{
		Profile();
		Start();
		Frames(150);
		Assert.True(Run.StarCount > 0);
		Assert.InRange(Run.Distance, 14f, 16f);   // 30 units a second, a tenth of them counted
		TrapBase trap = null;
		// Waits for a trap that one tap breaks and that is more than 15 units ahead, so the tap
		// lands before the player reaches it.
		Until(() => (trap = Ahead(40f)) != null && trap.m_iBreakCount == 1 && trap.transform.position.x > At.x + 15f, 200, "a trap one tap breaks");
		int broken = Run.BreakTrapCount;   // the invincibility's start broke the near ones
		Tap(trap);
		Assert.Equal(broken + 1, Run.BreakTrapCount);
		// Stars count 10, broken traps 30 and whole units of distance 15 each. For example, 3
		// stars, 2 broken traps and a distance of 15.7 give 30 + 60 + 15 × 15 = 315.
		Assert.Equal(Run.StarCount * 10 + (broken + 1) * 30 + (int)Run.Distance * 15, Run.GetCurrScore());
		Frames(90);
		Assert.Equal(Run.StarCount.ToString(), Text("Stars"));
		int shown = int.Parse(Text("Score"));
		Assert.InRange(shown, 1, Run.GetCurrScore());   // the HUD's score catches up
	}

	[Fact] // 17
	public void RunningIntoATrapKillsUnlessInvincible()
	{
		Profile(seed: 1);
		Start();
		// The first trap passes within 2 units of the player while invincibility still holds, and
		// the player must survive it.
		Until(() => Traps.Any(t => Math.Abs(t.transform.position.x - At.x) < 2f), 300, "a trap reaches the invincible player");
		Assert.False(Player.IsDead);
		Die();
		Assert.InRange(At.y, 0f, 1f);   // not a pit
		Assert.Contains(State, new[] { "FALL", "FALL_2" });
		Assert.True(Shown("BuyDiamondPanel"));
	}

	[Fact] // 17
	public void UntappedTrapsBreakOnlyWhenTheInvincibilityTurns()
	{
		Profile(p => p.DiamondCount = 100000, seed: 1);
		Start();
		for (int i = 0; i < 450; i++)   // revived at each death
		{
			if (Shown("BuyDiamondPanel")) Play("click BuyDiamondPanel Revive");
			bool invincible = Run.Invincible;
			int broken = Run.BreakTrapCount;
			Frames(1);
			// Across a frame where the player was not invincible before or after and is alive, the
			// break count must not change. Traps therefore break without a tap only on frames
			// where invincibility starts or ends.
			if (!invincible && !Run.Invincible && !Player.IsDead) Assert.Equal(broken, Run.BreakTrapCount);
		}
	}

	[Fact] // 17
	public void TapsBreakEachTrapClassFallTreeAndThornsOnlyWithTheGlove()
	{
		Profile(seed: 3);
		Start();
		var broken = new System.Collections.Generic.HashSet<TrapTypeID>();
		int calm = 0;
		Until(() =>
		{
			if (!Run.Invincible) Play("key I");   // Lightning keeps the player alive
			TrapBase t = Ahead(45f);
			// calm goes up only while a trap lies more than 15 units ahead and resets after each
			// tap, so at least four such checks pass between two taps.
			if (t == null || t.transform.position.x < At.x + 15f || ++calm < 4) return false;   // a tap shakes the camera a while
			calm = 0;
			int before = t.m_iBreakCount;
			Tap(t);
			// With break power 1, one tap removes only one of the many breaks that FallTree and
			// Thoms need. After the Glove, a single tap must deactivate the trap and turn on
			// SlideBreakable.
			if ((t.m_iTrapID == TrapTypeID.FallTree || t.m_iTrapID == TrapTypeID.Thoms) && Run.BreakPower == 1)
			{
				Assert.Equal(before - 1, t.m_iBreakCount);   // a thousand taps
				Play("key G", "frames 3");   // the Glove: break power 2000 for 15 s; the tap's shake passes
				Tap(t);
				Assert.True(!t.gameObject.activeSelf, t.m_iTrapID + " count " + t.m_iBreakCount + " power " + Run.BreakPower + " at " + t.transform.position + " player " + At);
				Assert.True(Run.SlideBreakable);
			}
			else if (t.m_iTrapID == TrapTypeID.HugeRock && Run.BreakPower == 1)
			{
				Assert.Equal(1, t.m_iBreakCount);
				Frames(4);
				Tap(t);
			}
			Assert.True(t.m_iBreakCount <= 0, t.m_iTrapID + " breaks");
			broken.Add(t.m_iTrapID);
			// Ends once eight distinct TrapTypeIDs have been broken; a kind that comes again adds
			// nothing.
			return broken.Count == 8;
		}, 2000, "all eight kinds came");
	}

	[Fact] // 17
	public void OneTapBreaksOnlyTheTrapUnderIt()
	{
		Profile(seed: 3);
		Start();
		TrapBase trap = null;
		Until(() => (trap = Ahead(40f)) != null && trap.transform.position.x > At.x + 15f, 200, "a trap");
		// another trap where the tap's right-hand ray (a tenth of the screen to the right) would hit
		TrapBase other = Traps.First(t => t != trap && t.m_iBreakCount > 0);
		Vector3 s = Camera.main.WorldToScreenPoint(trap.transform.position);
		// Moves the other trap to the point a tenth of the screen width to the right of the tapped
		// trap, at the same screen depth. The check then makes sure that trap's break count stays
		// the same.
		other.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(s.x + Screen.width * 0.1f, s.y, s.z));
		int before = trap.m_iBreakCount, count = other.m_iBreakCount;
		Tap(trap);
		Assert.True(trap.m_iBreakCount < before);
		Assert.Equal(count, other.m_iBreakCount);
	}

	[Fact] // 17
	public void SnowBallRollsInOnKeyG()
	{
		Profile(seed: 8);
		Start();
		Until(() => !Run.Invincible, 300, "the start's invincibility ends");
		Play("key G");
		Transform ball = GameObject.Find("SnowBall").transform;
		// The ball must appear at exactly x 40, with a height between 14 and 15.
		Assert.Equal(40f, ball.position.x);
		Assert.InRange(ball.position.y, 14f, 15f);
		Until(() => Player.IsDead, 120, "the ball rolls into the player");
		Assert.InRange(ball.position.x, At.x - 5f, At.x + 5f);
		float d = Run.Distance;
		Frames(10);
		Assert.Equal("FALL_2", State);
		// An unchanged Distance after ten more frames shows that the run stopped once the ball
		// hit.
		Assert.Equal(d, Run.Distance);   // the run stops
	}

	// Taps traps until a bubble comes up, then taps the bubble until it bursts.
	PropBubble BurstABubble()
	{
		PropBubble bubble = null;
		Until(() =>
		{
			if (!Run.Invincible) Play("key I");
			// (a bubble the pet's own prop would fill is set aside, behind the camera)
			bubble = UnityEngine.Object.FindObjectsOfType<PropBubble>().FirstOrDefault(b => b.transform.position.z > -50f);
			if (bubble != null) return true;
			TrapBase t = Ahead(45f);
			// Taps only traps that one tap breaks and that are not a HugeRock, so each tap
			// finishes a trap and may leave a bubble.
			if (t != null && t.transform.position.x > At.x + 15f && t.m_iTrapID != TrapTypeID.HugeRock && t.m_iBreakCount == 1) Tap(t);
			return false;
		}, 1500, "a broken trap leaves a bubble");
		Frames(4);   // the trap tap's shake passes
		// Three taps on the bubble must deactivate it, as checked one frame later.
		for (int i = 0; i < 3; i++) Tap(bubble.transform.position);
		Frames(1);
		Assert.False(bubble.gameObject.activeSelf);
		return bubble;
	}

	[Fact] // 18
	public void BurstBubblePutsItsPropInTheBagAndTheIconUsesIt()
	{
		Profile(p => p.StarCount = 1000, seed: 5);
		Start("MoreProp");
		// MoreProp raises the prop rate by 0.1.
		Assert.Equal(0.1f, Run.PropRateAdd);
		PropBubble bubble = BurstABubble();
		PropTypeID id = bubble.m_id;
		TweenPosition fly = GameObject.Find("Prop_" + id).GetComponent<TweenPosition>();   // (this seed's first bubble: a bag prop)
		Assert.Equal(GameObject.Find("BagProp_0").transform.position, fly.to);   // flies to the first free slot
		Assert.Equal(0.5f, fly.duration);
		// The prop's id is written into the first bag slot of the profile, where the later click
		// on the icon empties it again.
		Assert.Equal((int)id, P.BagPorps[0]);
		Play("frames 20", "click Prop_" + id + " PropFunction");
		Assert.True(P.IsPropBagEmpty());
		Assert.False(Shown("Prop_" + id));
	}

	[Fact] // 18, 19
	public void BagPropsFromTheProfileAreUsedFromTheBag()
	{
		// The four slots hold, in order, DoubleStar, Shoes, Telescope and IceBoll, so BagProp_3
		// below uses IceBoll and BagProp_0 uses DoubleStar.
		Profile(p => { p.BagPorps = new[] { (int)PropTypeID.DoubleStar, (int)PropTypeID.Shoes, (int)PropTypeID.Telescope, (int)PropTypeID.IceBoll }; });
		Start();
		Frames(5);
		Assert.Equal("3", GameObject.Find("BagProp_2").GetComponent<UISprite>().spriteName);
		Play("click BagProp_3 playerBagPropUse");
		Assert.True(Playing("Sound/Prop/PROP_IceBoll"));
		Assert.False(GameObject.Find("BagProp_3").GetComponent<UISprite>().enabled);
		Play("click BagProp_3 playerBagPropUse");   // a used slot uses nothing more
		// Clicking the used slot a second time must leave the other slots as they are; slot 2
		// still holds Telescope.
		Assert.Equal((int)PropTypeID.Telescope, P.BagPorps[2]);
		Play("click BagProp_2 playerBagPropUse");
		Assert.True(Run.Magneticable);
		Play("click BagProp_1 playerBagPropUse");
		// After Shoes the move speed must be 45, to one decimal place.
		Assert.Equal(45f, Run.MoveSpeed, 1);
		Assert.Equal("极限加速", GameObject.Find("PropIntro").GetComponent<UISprite>().spriteName);
		Play("click BagProp_0 playerBagPropUse");
		int stars = Run.StarCount;
		Until(() => Run.StarCount > stars, 300, "a star");
		// While DoubleStar is on, stars come two at a time, so any gain in the count is even.
		Assert.Equal(0, (Run.StarCount - stars) % 2);   // two a star
		Assert.True(P.IsPropBagEmpty());
	}

	[Fact] // 19
	public void TestKeysLightningBoneHatAndTheGoldenWingPet()
	{
		Profile(p => p.unlockPet(EPropPet.GoldenWing));
		Start("click Arrow_Right_Pet Arrow_OnClick");
		Frames(2);
		Assert.Equal(EPropPet.GoldenWing, P.CurPetID);
		Assert.True(GoldenWingCtrl.m_bInGame);   // the pet's start function
		Frames(30);
		// The pet must be within 3 units of a point 4 units above the player.
		Assert.True(Vector3.Distance(GameObject.Find("GoldenWing").transform.position, At + Vector3.up * 4f) < 3f);
		Play("key I");
		Assert.True(Run.Invincible);
		// Lightning sets the move speed to 75 together with invincibility and the magnet.
		Assert.Equal(75f, Run.MoveSpeed, 1);
		Assert.True(Run.Magneticable);
		Play("key O");
		Assert.True(DoubyCtrl.m_bInGame);
		// Key O must bring Dobby in 4 to 6 units ahead of the player, and key P must bring
		// Hercules in.
		Assert.InRange(GameObject.Find("Dobby").transform.position.x - At.x, 4f, 6f);
		Play("key P");
		Assert.True(HerculesCtrl.m_bInGame);
		Frames(30);
		Assert.True(GameObject.Find("Hercules").transform.position.x > At.x + 2f);   // runs ahead
		Play("frames 300");
		Assert.False(HerculesCtrl.m_bInGame);   // 10 s on stage
	}

	[Fact] // 19
	public void PetButtonUsesDobbyOnceACooldown()
	{
		Profile();
		Start();
		Play("click PetButton UsePetSkill");
		UISprite cd = GameObject.Find("PetButton/CD").GetComponent<UISprite>();
		Assert.True(DoubyCtrl.m_bInGame);
		Assert.True(cd.enabled);
		Frames(450);
		// After 450 frames the cooldown sprite must be about half full. After 910 frames in all it
		// must be hidden and the button usable again.
		Assert.InRange(cd.fillAmount, 0.45f, 0.55f);
		// Dobby is removed by hand so that the next click can show whether the cooldown blocks a
		// second call.
		DoubyCtrl.RemoveObject();
		Play("click PetButton UsePetSkill");
		Assert.False(DoubyCtrl.m_bInGame);   // still cooling down
		Frames(460);
		Assert.False(cd.enabled);
		Play("click PetButton UsePetSkill");
		Assert.True(DoubyCtrl.m_bInGame);
	}

	[Fact] // 20
	public void GodBirdCarriesThePlayerOverTheSkyAndLandsInTheSnow()
	{
		Profile();
		Start();
		Play("key I", "key F");   // F: the game's own test key that calls the bird
		Assert.True(BirdCtrl.m_bInGame);
		Until(() => BirdCtrl.m_AIState == BirdEventType.Bird_FlyHight, 300, "lifts the player off");
		Assert.Equal(1000f, At.z, 1);
		// The camera must stay 41.2 units behind the player in z: at 958.8 while the player flies
		// at 1000, and at -41.2 after landing at 0.
		Assert.Equal(958.8f, Camera.main.transform.position.z, 1);
		Assert.Equal("sky", GameObject.Find("Background").GetComponent<Renderer>().material.name);
		Assert.True(Run.Invincible);
		Assert.Equal(StarEventType.Star_Sky, StarEvent.GetEventType());
		// A drag to screen point (640, 700) must bring the player to a height between 20 and 25
		// within ten frames.
		Play("touch moved 640 700");
		Frames(10);
		Assert.InRange(At.y, 20f, 25f);   // the pointer steers the flight
		Until(() => BirdCtrl.m_AIState == BirdEventType.Bird_Leave, 600, "descends and leaves");
		Assert.Equal(0f, At.z, 1);
		Assert.Equal(-41.2f, Camera.main.transform.position.z, 1);
		// Landing must switch the road type, every tile and the close scenery to snow.
		Assert.Equal(RoadSenceType.SenceType_Snow, RoadManager.m_csRoadSencePerfans.m_roadSenceType);
		Assert.All(UnityEngine.Object.FindObjectsOfType<RoadTile>(), t => Assert.StartsWith("Snow_", t.name));
		Assert.Equal(ECloseViewType.Snow, ViewManager.GetInstance().type);
		Assert.True(Shown("SnowPine_0"));
		Frames(30);
		Assert.Equal("RUN", State);
		Assert.False(Player.IsDead);
	}

	[Fact] // 20
	public void SprintConsumableStartsTheRunFlying()
	{
		Profile(p => p.StarCount = 1000);
		Start("Sprint");
		Frames(3);
		Assert.Equal(BirdEventType.Bird_Sprint, BirdCtrl.m_AIState);
		Assert.Equal("FLY", State);
		// Sprint must fly at speed 105 and a height of 13 to 15.5. After 460 frames the bird has
		// left and the speed is back near 30.
		Assert.Equal(105f, Run.MoveSpeed, 1);
		Assert.InRange(At.y, 13f, 15.5f);
		Frames(460);
		Assert.Equal(BirdEventType.Bird_Leave, BirdCtrl.m_AIState);
		Assert.InRange(Run.MoveSpeed, 30f, 34f);   // (a tenth faster each 15 s)
		Assert.True(Run.Distance > 140f);   // 15 s at three and a half times the speed
		// 1000 stars minus 700 left shows that Sprint cost 300.
		Assert.Equal(700, P.StarCount);
		Play("click PauseButton pauseGame", "click PausePanel Back2MainMenu", "frames 2");
		Start("Sprint");
		// The run is quit 30 frames into a second sprint and a plain run is begun, which must
		// start in RUN with no bird carrying the player.
		Play("frames 30", "click PauseButton pauseGame", "click PausePanel Back2MainMenu", "frames 2", "click Begin Begin_OnClick", "frames 3");
		Assert.Equal("RUN", State);   // a quit mid-sprint leaves the bird away
		Assert.False(Player.IsDead);
	}

	[Fact] // 21
	public void StarFlagsFillTheSpeedBarAndAFullBarSpeedsUp()
	{
		Profile(seed: 4);
		Start();
		UIProgressBar bar = GameObject.Find("StarSpeedBar").GetComponent<UIProgressBar>();
		Assert.Equal(0f, bar.value);
		Until(() => Run.StarCount >= 1, 200, "a star");
		Assert.True(UnityEngine.Object.FindObjectsOfType<SpeedStarFlagCtrl>().Length > 0);   // its flag flies to the bar
		Frames(16);
		Assert.True(bar.value > 0f);
		Play("key I");   // Lightning's magnet gathers stars
		Until(() => { if (!Run.Invincible) Play("key I"); return bar.value >= 1f; }, 900, "twenty stars");
		Assert.True(Shown("StarSpeedBar/StarBG"));
		Assert.Equal(UITweener.Style.PingPong, GameObject.Find("StarSpeedBar/Star").GetComponent<TweenScale>().style);
		Until(() => !Run.Invincible, 400, "Lightning ends");
		float speed = Run.MoveSpeed;
		Play("click StarSpeedBar speedUp");
		Assert.Equal(0f, bar.value);
		Assert.False(Shown("StarSpeedBar/StarBG"));
		// speedUp empties the bar and multiplies the current speed by 1.5, for example 30 to 45.
		Assert.Equal(speed * 1.5f, Run.MoveSpeed, 1);
	}

	[Fact] // 22
	public void PauseStopsTheRunAndTheTimerCountsBack()
	{
		Profile();
		Start();
		Frames(10);
		Play("click PauseButton pauseGame");
		float d = Run.Distance;
		// Pausing sets the time scale to 0 and mutes the music. The frames stepped during the
		// pause must leave Distance unchanged.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("PausePanel"));
		Assert.True(GameObject.Find("GameSenceBGM").GetComponent<AudioSource>().mute);
		Frames(30);
		Assert.Equal(d, Run.Distance);
		Play("click PausePanel Back2Game", "frames 1");
		Assert.False(Shown("PausePanel"));
		// The countdown goes from 3 to 2 to 1 at 15-frame steps, and the run stays frozen until it
		// disappears.
		Assert.Equal("3", Text("BackGameTimer"));
		Frames(15);
		Assert.Equal("2", Text("BackGameTimer"));
		Frames(15);
		Assert.Equal("1", Text("BackGameTimer"));
		Assert.Equal(d, Run.Distance);
		Frames(15);
		Assert.False(Shown("BackGameTimer"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameObject.Find("GameSenceBGM").GetComponent<AudioSource>().mute);
		Frames(5);
		Assert.True(Run.Distance > d);
		Play("click PauseButton pauseGame", "click PausePanel Back2MainMenu");
		// Quitting to the menu must set the time scale back to 1, so the next scene does not start
		// frozen.
		Assert.Equal("MainMenu_new", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact] // 23
	public void ReviveChargesDoublingDiamondsThenOffersTheShop()
	{
		Profile(p => p.DiamondCount = 30, seed: 5);
		Start();
		Die();
		// Each revive costs twice the one before: 10, then 20, then 40. A profile of 30 diamonds
		// pays for the first two (30 to 20 to 0), so the third one opens the pay panel instead.
		Assert.Equal("x10", Text("BuyDiamondNum"));
		Assert.Equal("您的剩余钻石数量 : 30", Text("RestDiamond"));
		Play("click BuyDiamondPanel Revive");
		RoadJoined();
		Assert.False(Player.IsDead);
		Assert.Equal(20, P.DiamondCount);
		Assert.Contains("<diamondCount>20</diamondCount>", Store);
		Assert.False(Shown("BuyDiamondPanel"));
		Die();
		Assert.Equal("x20", Text("BuyDiamondNum"));
		Play("click BuyDiamondPanel Revive");
		RoadJoined();
		Assert.Equal(0, P.DiamondCount);
		Die();
		Assert.Equal("x40", Text("BuyDiamondNum"));
		Play("click BuyDiamondPanel Revive");
		Assert.True(Player.IsDead);
		Assert.True(Shown("PayDiamondPanel"));
		Assert.Equal("购买魔钻", GameObject.Find("PayDiamondPanel/Title").GetComponent<UISprite>().spriteName);
		string printed = Play("click Pay_3 Purchase_OnClick");
		// The billing bridge only prints the call, so the diamond count stays at 0.
		Assert.Contains("egamePay_Tool3", printed);   // asks the billing SDK, which never pays here
		Assert.Equal(0, P.DiamondCount);
		Play("click PayDiamond_Close Close_OnClick", "click BuyDiamondPanel Cancel");
		Assert.True(Shown("DeadPanel"));
	}

	[Fact] // 23
	public void CancelEndsTheRunWithDoubledResultsSavedAndShown()
	{
		Profile(p => { p.StarCount = 1200; p.BagPorps = new[] { 2, -1, -1, -1 }; }, seed: 8);
		Start("DoubleStar", "DoubleScore");
		// The two consumables took all 1200 stars in the profile.
		Assert.Equal(0, P.StarCount);
		Die();
		int stars = Run.StarCount, breaks = Run.BreakTrapCount, dist = (int)Run.Distance;
		Assert.True(stars > 0);
		// DoubleStar doubles the stars' part of the score and DoubleScore doubles the total. For
		// example, 5 stars, 2 broken traps and 40 units give (5 × 2 × 10 + 60 + 600) × 2 = 1520.
		int score = (stars * 2 * 10 + breaks * 30 + dist * 15) * 2;
		Play("click BuyDiamondPanel Cancel");
		Assert.Equal(score.ToString(), Text("DeadPanel/Score"));
		Assert.Equal(dist.ToString(), Text("DeadPanel/Distance"));
		Assert.Equal((stars * 2).ToString(), Text("DeadPanel/Stars"));
		Assert.True(Shown("DeadPanel/NewRecord"));
		Assert.Contains("<maxScore>" + score + "</maxScore>", Store);
		Assert.Contains("<starCount>" + stars * 2 + "</starCount>", Store);
		Assert.True(P.IsPropBagEmpty());
		// Ending the run must also clear the bag and every consumable bought for it.
		Assert.DoesNotContain(Enum.GetValues(typeof(EPropConsume)).Cast<EPropConsume>(), P.hasConsumeProp);
		Play("click DeadPanelCtrl ToGameScene", "frames 20");
		Assert.Equal("GameSence", Application.loadedLevelName);
		// The profile's star count was 0, so after the run it must equal the doubled stars from
		// it.
		Assert.Equal(stars * 2, P.StarCount);   // read back
		float camY = Camera.main.transform.position.y;
		Play("press ButtonJump", "frames 8");
		Assert.True(Camera.main.transform.position.y > camY);   // the new run's camera follows
		Play("click PauseButton pauseGame", "click PausePanel Back2MainMenu");
		Assert.Equal("MainMenu_new", Application.loadedLevelName);
	}

	[Fact] // 23
	public void LifeAndChangeCharacterReviveOnceEach()
	{
		Profile(p => { p.StarCount = 500; p.DiamondCount = 10; }, seed: 5);
		Start("Life", "ChangeCharacter");
		Until(() => !Run.Invincible, 400, "the start's invincibility ends");
		for (int life = 0; life < 2; life++)
		{
			// Life and ChangeCharacter each bring the player back once without the diamond panel,
			// which appears only at the third death.
			Until(() => Run.Invincible, 600, "dies and comes back");   // revive gives a second of invincibility
			Assert.False(Shown("BuyDiamondPanel"));
			Until(() => !Run.Invincible, 60, "");
		}
		Until(() => Player.IsDead, 600, "the third death");
		Frames(2);
		Assert.True(Shown("BuyDiamondPanel"));
	}

	[Fact] // 24
	public void NewPlayersGuideStepsThroughAndClearsTheFlag()
	{
		Profile(p => { p.IsNewFish = true; p.DiamondCount = 1000; }, seed: 2);
		Start();
		Assert.True(P.IsNewFish);
		// Each guide step shows as the time scale dropping below 1, and the action the step asks
		// for must set it back to 1.
		Until(() => Time.timeScale < 1f, 300, "the sprint ends: call the pet");
		Play("click PetButton UsePetSkill");
		Assert.Equal(1f, Time.timeScale);
		Until(() => JumpPits() || Time.timeScale < 1f, 900, "a trap comes: jump");
		Play("press ButtonJump");
		Assert.Equal(1f, Time.timeScale);
		Until(() => JumpPits() || Time.timeScale < 1f, 900, "a trap comes: tap it");
		TrapBase trap = Ahead(65f);
		int n = 0;   // (in slow motion a tap's shake lasts a second)
		// Taps on frames 0, 35 and 70 of the 80-frame limit, until the trap breaks and the time
		// scale returns to 1.
		Until(() => { if (n++ % 35 == 0) Tap(trap); return Time.timeScale == 1f; }, 80, "the taps break the " + trap.m_iTrapID);
		int calm = 0;
		Until(() =>
		{
			JumpPits();
			if (Shown("BuyDiamondPanel")) Play("click BuyDiamondPanel Revive");
			TrapBase t = Ahead(45f);
			if (t != null && t.transform.position.x > At.x + 15f && ++calm > 4) { calm = 0; Tap(t); }
			return Time.timeScale < 1f;
		}, 1500, "a bubble comes");
		Until(() => { Tap(PropBubble.g_CurBubble.transform.position); return !PropBubble.g_CurBubble.gameObject.activeSelf; }, 60, "taps burst it (once the last tap's shake passes)");
		Play("key I", "key F");
		Until(() => Time.timeScale < 1f, 300, "the bird comes");
		Until(() => BirdCtrl.m_AIState == BirdEventType.Bird_FlyHight && Time.timeScale < 1f, 300, "flying: slide to steer");
		// The guide must clear IsNewFish, write it to the store and remove every NewFishGuider.
		Until(() => !P.IsNewFish, 200, "the guide ends");
		Assert.Contains("<isNewFish>False</isNewFish>", Store);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<NewFishGuider>());
	}

	[Fact] // 25
	public void SafeGameEventClearsTheTrapsAhead()
	{
		Profile(seed: 1);
		Start();
		EventManager.SetGameEvent(GameEventType.Game_Safe);
		Frames(120);
		// After Game_Safe and 120 frames, no trap may be left ahead of the player.
		Assert.DoesNotContain(Traps, t => t.transform.position.x > At.x);
	}

	[Fact] // 25
	public void TapShakesTheCameraDeathStopsItReviveLetsItFollow()
	{
		Profile(p => p.DiamondCount = 10, seed: 9);
		Start();
		TrapBase trap = null;
		Until(() => (trap = Ahead(40f)) != null && trap.transform.position.x > At.x + 15f, 200, "a trap");
		float x = Camera.main.transform.position.x;
		Tap(trap);
		Frames(1);
		// One frame after the tap, the camera's x must be 2.5 to 6.5 units from where it was. Five
		// frames later it must be back at 12 to 14 units ahead of the player.
		Assert.InRange(Math.Abs(Camera.main.transform.position.x - x), 2.5f, 6.5f);   // CameraEvent: shake for 0.1 s
		Frames(5);
		Assert.InRange(Camera.main.transform.position.x - At.x, 12f, 14f);
		Die();   // a pit: Game_Over stops the camera
		Frames(8);   // (after the bump's shake)
		float y = Camera.main.transform.position.y;
		Frames(5);
		// After a death the camera's height must not change over five frames.
		Assert.Equal(y, Camera.main.transform.position.y);
		Play("click BuyDiamondPanel Revive", "frames 30");   // Game_Normal: it follows again
		// After the revive the camera must be 10 to 16 units above the player, and the speed must
		// be back to 30 within 60 frames.
		Assert.InRange(Camera.main.transform.position.y - At.y, 10f, 16f);
		Until(() => Run.MoveSpeed >= 30f, 60, "the run goes on after the pit");
	}
}
