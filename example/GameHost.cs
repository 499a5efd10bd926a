// The host's part of the game and no more: it registers a builder for each scene, loads the menu,
// steps frames of 1/30 s and carries out the commands of a player (see README).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the game from text commands. Start builds and loads the menu. Each line given to Execute
/// echoes itself, acts on the scene and usually steps Host by one or more frames.
/// </summary>
public class GameHost
{
	readonly TextWriter m_Out;

	public GameHost(TextWriter output) { m_Out = output; }

	/// <summary>
	/// Start must run before Run or Execute, because every command acts on the scene it loads.
	/// </summary>
	public void Start()
	{
		Host.Reset();
		Host.Output = line => m_Out.WriteLine(line);
		Host.RegisterScene("MainMenu_new", MenuScene.Build);
		Host.RegisterScene("PropHouse", MenuScene.Build);
		// PropHouse reuses the menu's builder, while LoadingMenu gets a builder that creates
		// nothing.
		Host.RegisterScene("LoadingMenu", () => { });
		Host.RegisterScene("GameSence", GameScene.Build);
		Host.LoadScene("MainMenu_new");
	}

	/// <summary>
	/// Stops only when ReadLine returns null at end of input. A failing line prints "cannot:" and
	/// the next line still runs, unless its exception is a type Execute does not catch.
	/// </summary>
	public void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null) Execute(line);
	}

	public void Execute(string line)
	{
		// Only spaces separate words, and runs of them count as one, so "frames   30" gives two
		// words; a tab stays inside a word.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # are skipped without an echo.
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		m_Out.WriteLine("> " + line.Trim());
		// Only four exception types become "cannot:" lines: a missing word, a bad number or key
		// name, and an object or component that Find could not give. Any other exception leaves
		// Execute and ends Run.
		try
		{
			switch (words[0])
			{
				// The extra Step gives the newly loaded scene its first frame before the next
				// command.
				case "load": Application.LoadLevel(words[1]); Host.Step(); break;
				case "frames": Host.Step(int.Parse(words[1])); break;
				// Words after the method are rejoined with single spaces as the argument, so
				// "click A M x  y" sends "x y". With only three words the argument is null.
				case "click": Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
				case "press": Press(words[1]); break;
				case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Host.Step(); break;
				case "touch": Touch(words); break;
				case "gui": Host.ClickGui(string.Join(" ", words.Skip(1))); Host.Step(); break;
				case "type": Find<UILabel>(words[1]).text = string.Join(" ", words.Skip(2)); break;
				// float.Parse uses the current culture, so the decimal separator depends on it.
				case "slide": Find<UISlider>(words[1]).value = float.Parse(words[2]); Host.Step(); break;
				case "show": Show(); break;
				default: m_Out.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is InvalidOperationException)
		{
			m_Out.WriteLine("cannot: " + e.Message);
		}
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so an inactive panel and everything under it
	/// cannot be named until it is shown.
	/// </summary>
	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	static T Find<T>(string name) where T : Component
	{
		T c = Find(name).GetComponent<T>();
		if (c == null) throw new ArgumentException(name + " has no " + typeof(T).Name);
		return c;
	}

	// What an NGUI button does: the object's method is called, then a frame passes.
	void Click(string name, string method, string arg)
	{
		if (name == "AndroidMessenger" && method.StartsWith("paySuccess"))
		{
			m_Out.WriteLine("refused: payments come only from the billing SDK, which reports none");
			return;
		}
		// SendMessage logs an error rather than throwing when no script has the method, so the
		// frame still steps.
		Find(name).SendMessage(method, arg);
		Host.Step();
	}

	// A press and release on an NGUI UIEventListener.
	void Press(string name)
	{
		GameObject go = Find(name);
		go.SendMessage("OnPress", true);
		go.SendMessage("OnPress", false);
		Host.Step();
	}

	void Touch(string[] words)
	{
		// Any phase word but "began" counts as Moved, so "ended" moves too.
		TouchPhase phase = words[1] == "began" ? TouchPhase.Began : TouchPhase.Moved;
		Host.Touch(phase, float.Parse(words[2]), float.Parse(words[3]));
		Host.Step();
	}

	/// <summary>
	/// Builds a slash path from the root down, such as "UI Root/Rank/Top1". The listings below use
	/// it to name and sort objects.
	/// </summary>
	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	// What the game's screen shows: the camera, the road and its scenery, the traps and bubbles to tap.
	void ShowScreen()
	{
		Camera cam = Camera.main;
		m_Out.WriteLine("camera at " + cam.transform.position);
		// Tiles are listed by world x. Each shows its center's screen x, and tiles whose projected
		// z is not above 0 are dropped.
		m_Out.WriteLine("road: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<RoadTile>().OrderBy(t => t.transform.position.x)
			.Select(t => new { t.name, s = cam.WorldToScreenPoint(t.m_trsCenterPos.position) }).Where(t => t.s.z > 0f)   // (not behind the camera)
			.Select(t => string.Format("{0} at screen x {1:F0}", t.name.Replace("(Clone)", ""), t.s.x))) + "; scenery " + ViewManager.GetInstance().type);
		foreach (Component c in UnityEngine.Object.FindObjectsOfType<TrapBase>().Cast<Component>().Concat(UnityEngine.Object.FindObjectsOfType<PropBubble>()))
		{
			Vector3 s = cam.WorldToScreenPoint(c.GetComponent<Collider>().bounds.center);
			// Only collider centers in front of the camera and inside the screen rectangle print.
			// A trap counts as broken once m_iBreakCount is 0 or less.
			if (s.z > 0f && s.x >= 0f && s.x <= Screen.width && s.y >= 0f && s.y <= Screen.height)
				m_Out.WriteLine(string.Format("  {0} at screen ({1:F0}, {2:F0})", c is PropBubble ? "bubble " + ((PropBubble)c).m_id
					: "trap " + c.GetType().Name + (((TrapBase)c).m_iBreakCount <= 0 ? " (broken)" : ""), s.x, s.y));
		}
	}

	public void Show()
	{
		m_Out.WriteLine("level: " + Application.loadedLevelName);
		UserProperty p = UserProperty.getInstance();
		m_Out.WriteLine(string.Format("profile: stars {0}, diamonds {1}, max score {2} by '{3}', VIP {4}, registered {5} days (last {6:yyyy-MM-dd}), new player {7}",
			p.StarCount, p.DiamondCount, p.MaxScore, p.MaxScoreName, p.IsVIP, p.RegisterCount, p.LastRegisterDay, p.IsNewFish));
		m_Out.WriteLine("  characters: " + string.Join(", ", p.AllCharacters.Select(c => string.Format("{0} {1} level {2} chips {3}", c.Key, c.Value.IsBelong ? "owned" : "locked", c.Value.Level, c.Value.ChipNum))));
		m_Out.WriteLine("  pets: " + string.Join(", ", p.AllPets.Select(c => string.Format("{0} {1} level {2} chips {3}", c.Key, c.Value.IsBelong ? "owned" : "locked", c.Value.Level, c.Value.ChipNum))));
		// A negative bag entry prints as "-"; any other prints as its PropTypeID name.
		m_Out.WriteLine("  bag: " + string.Join(" ", p.BagPorps.Select(i => i < 0 ? "-" : ((PropTypeID)i).ToString())));
		m_Out.WriteLine("  consumables: " + string.Join(" ", Enum.GetValues(typeof(EPropConsume)).Cast<EPropConsume>().Where(p.hasConsumeProp)));
		PlayerCtrl player = PlayerManager.m_csPlayerCtrl;
		if (player != null)
		{
			PlayerProperty pp = PlayerManager.m_csPlayerProperty;
			// m_AIState is a non-public field declared on CharacterCtrlBase, so it is looked up on
			// that type, not on the player's own type.
			object state = typeof(CharacterCtrlBase).GetField("m_AIState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(player);
			m_Out.WriteLine(string.Format("player: {0} at {1}, state {2}, dead {3}, score {4}, distance {5:F1}, stars {6}, speed {7:F1}, invincible {8}",
				player.name, player.transform.position, state, player.IsDead, pp.GetCurrScore(), pp.Distance, pp.StarCount, pp.MoveSpeed, pp.Invincible));
			ShowScreen();
		}
		// Sorting by path makes the listing independent of creation order. Only enabled labels and
		// sprites and playing sources are listed.
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.enabled).OrderBy(l => Path(l.transform)))
			m_Out.WriteLine("  label " + Path(l.transform) + ": " + l.text);
		// The fill prints only below 1, so 0.25 shows " (0.25 filled)".
		foreach (UISprite s in UnityEngine.Object.FindObjectsOfType<UISprite>().Where(s => s.enabled).OrderBy(s => Path(s.transform)))
			m_Out.WriteLine("  sprite " + Path(s.transform) + ": " + s.spriteName + (s.fillAmount < 1f ? string.Format(" ({0:F2} filled)", s.fillAmount) : ""));
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying))
			m_Out.WriteLine(string.Format("  sound {0}: {1} volume {2:F2}{3}{4}", Path(a.transform), a.clip.name, a.volume, a.loop ? " loop" : "", a.mute ? " muted" : ""));
	}
}
