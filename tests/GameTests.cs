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
	static PlayerProperty Run { get { return PlayerManager.m_csPlayerProperty; } }
	static Vector3 At { get { return Player.transform.position; } }
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	string Store { get { return File.ReadAllText(Path.Combine(ProfileDir, "store.xml")); } }

	// The saved profile: signed in today, the guide done unless said otherwise; a fixed random sequence.
	static void Profile(Action<UserProperty> set = null)
	{
		P.LastRegisterDay = DateTime.Now;
		P.RegisterCount = 1;
		P.IsNewFish = false;
		if (set != null) set(P);
		GameXmlReader.getInstance().updateUserProperty(P);
		UnityEngine.Random.seed = 7;
	}

	// Starts a run: from the menu's Begin (with the consumables named), or straight into the scene.
	string Start(params string[] consumables)
	{
		if (consumables.Length == 0) return Play("load GameSence");
		Play("frames 2");
		foreach (string c in consumables) Play("click Choose_" + c + " Choose_OnClick");
		return Play("click Begin Begin_OnClick", "frames 1");
	}

	void Frames(int n) { for (int i = 0; i < n; i++) Game.Execute("frames 1"); }

	// Steps frames until the condition holds (at most max frames).
	int Until(Func<bool> done, int max, string what)
	{
		for (int i = 0; i < max; i++)
		{
			if (done()) return i;
			Game.Execute("frames 1");
		}
		Assert.True(done(), what);
		return max;
	}

	static TrapBase[] Traps { get { return UnityEngine.Object.FindObjectsOfType<TrapBase>().Where(t => !(t is TrapSnowBall)).ToArray(); } }

	// The nearest whole trap ahead of the player within the distance.
	static TrapBase Ahead(float within)
	{
		return Traps.Where(t => t.m_iBreakCount > 0 && t.transform.position.x > At.x + 1f && t.transform.position.x < At.x + within)
			.OrderBy(t => t.transform.position.x).FirstOrDefault();
	}

	// A tap at the screen point where the world point shows.
	string Tap(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		return Play(string.Format("touch began {0:F0} {1:F0}", s.x, s.y));
	}

	void Die()
	{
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
		Assert.InRange(first - tiles.Min(t => t.transform.position.x), 25f, 35f);   // 30 units a second
		Frames(90);
		Assert.NotEmpty(Traps);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<StarCtrl>());
		Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<RoadTile>().Length);   // old tiles leave, new ones come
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
}
