// The host's part, and the start: it builds the scenes that the engine would load from its files,
// with the game's scripts placed and wired, and lets a person play them by typed commands.
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// Set by the quit command or by Application.quitting; Main's read loop stops after the current
	/// command.
	/// </summary>
	static bool quit;

	public static void Main()
	{
		Application.quitting += () => quit = true;
		Start();
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		// Registered under Rounded_Part for Resources.Load. Registering also takes it out of the
		// scene list, so Find, Show and scene unloading never see it.
		GameObject part = new GameObject("Rounded_Part");
		part.AddComponent<SpriteRenderer>();
		part.AddComponent<CircleCollider2D>();
		Resources.Register("Rounded_Part", part);
		// Removing first keeps one subscription if Start runs twice; two would build each scene
		// twice.
		SceneManager.sceneLoaded -= Build;
		SceneManager.sceneLoaded += Build;
		SceneManager.LoadScene("Preloader");
		// LoadScene only records the name, so the first frame ends by building Preloader. The
		// other two frames give its scripts Start and Update, and a scene they load is built at
		// the end of that frame.
		for (int frame = 0; frame < 3; frame++)
			Frames.Run();
	}

	public static void Command(string line)
	{
		// At most three words, so TEXT keeps its spaces and move leaves "X Y" together in
		// words[2]. A blank line has no words, and the index error is printed by the catch below.
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words[0])
			{
				case "click": Click(Find(words[1])); break;
				case "press": Find(words[1]).GetComponent<EventTrigger>().OnPointerDown(new PointerEventData()); break;
				// Raising onEndEdit acts as if editing ended; on the menu's Nickname field this
				// reaches SaveNickName.
				case "type": InputField field = Find(words[1]).GetComponent<InputField>(); field.text = words[2]; field.onEndEdit.Invoke(field.text); break;
				// The key is down only in the frame run after the switch; Frames.Run clears it at
				// the end of that frame.
				case "key": Input.keyDown = Enum.Parse<KeyCode>(words[1]); break;
				case "move": float[] xy = words[2].Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray(); Find(words[1]).transform.position = new Vector3(xy[0], xy[1], 0); break;
				// Each frame is 0.02 s of game time at timeScale 1, so "wait 1.2" gives 60: this
				// loop runs 59 and the Frames.Run after the switch makes the 60th.
				case "wait": for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02f); frames > 1; frames--) Frames.Run(); break;
				case "show": Show(); break;
				case "quit": quit = true; return;
				default: Console.WriteLine("Commands: click NAME, press NAME, type NAME TEXT, key KEY, move NAME X Y, wait SECONDS, show, quit"); return;
			}
			// Every command except quit, an unknown word or a failed one is followed by one frame.
			// Scripts react to it, and a requested scene is built before the next line is read.
			Frames.Run();
		}
		catch (Exception e)
		{
			// GetBaseException unwraps the TargetInvocationException that MethodInfo.Invoke puts
			// around a button handler's error.
			Console.WriteLine(e.GetBaseException().Message);
		}
	}

	/// <summary>
	/// Only active objects are found, so buttons on a deactivated panel can't be reached; with
	/// duplicate names the first active one wins.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("Nothing named " + name + " is shown");

	// A button takes clicks while it and every canvas group above it are interactable.
	static void Click(GameObject target)
	{
		Button button = target.GetComponent<Button>();
		for (Transform t = target.transform; t != null; t = t.parent)
		{
			// A missing CanvasGroup gives null, which is not false, so only an existing group that
			// isn't interactable blocks; the target's own group counts too.
			if (t.GetComponent<CanvasGroup>()?.interactable == false)
				button = null;
		}
		if (button?.interactable == true)
			button.onClick.Invoke();
		else
			Console.WriteLine(target.name + " does not take clicks now");
	}

	static void Show()
	{
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
		foreach (GameObject root in Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
			Show(root.transform, "");
	}

	static void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf)
			return;
		Vector3 at = t.position;
		// Position and turn appear only when they are not zero, e.g. "PlayerArm at (-1.5, 0.5, 0)
		// turned 90".
		string line = indent + t.name + (at.x != 0 || at.y != 0 ? " at " + at : "") + (t.eulerAngles.z != 0 ? " turned " + t.eulerAngles.z : "");
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			// A fresh block for each component; only a SpriteRenderer fills it, so an outline
			// shows only while that renderer's own _Outline float is exactly 1.
			MaterialPropertyBlock block = new MaterialPropertyBlock();
			(c as SpriteRenderer)?.GetPropertyBlock(block);
			line += c switch
			{
				Text text => $" \"{text.text}\"",
				Image image => $" colour {image.color} fill {image.fillAmount:0.00} material {image.material?.shader.name ?? "none"}",
				CanvasGroup group => $" alpha {group.alpha:0.00}" + (group.interactable ? "" : " (not interactable)"),
				Button button => button.interactable ? " [button]" : " [locked]",
				InputField field => $" [input \"{field.text}\"]",
				Animator animator => animator.state == null ? "" : " playing " + animator.state,
				SpriteRenderer sprite => $" colour {sprite.color}" + (block.GetFloat("_Outline") == 1 ? " outline " + block.GetColor("_OutlineColor") : ""),
				Rigidbody2D body => " velocity " + body.velocity,
				_ => ""
			};
		}
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ");
	}

	// A scene is built inactive, its serialized fields set, then activated, as the engine loads one.
	static void Build(Scene scene, LoadSceneMode mode)
	{
		GameObject root = new GameObject(scene.name);
		// Adding components to an inactive object wakes none, so Awake and OnEnable wait for
		// SetActive(true) below, after the fields are set.
		root.SetActive(false);
		// Level1 to Level10, with or without a leading H; Level0 or Level11 don't match and get an
		// empty root.
		if (scene.name == "Preloader")
			root.AddComponent<Preloader>();
		else if (scene.name == "MainMenu")
			BuildMenu(root);
		else if (Regex.IsMatch(scene.name, "^H?Level([1-9]|10)$"))
			BuildLevel(root);
		else
			Debug.Log("There is no scene " + scene.name);
		root.SetActive(true);
	}

	static void BuildMenu(GameObject root)
	{
		MainMenu menu = root.AddComponent<MainMenu>();
		GameObject main = Make("MainPanel", root, typeof(Animator), typeof(CanvasGroup), typeof(FadeGroup));
		Make("Background", main, typeof(Image), typeof(BlurSprite)).GetComponent<Image>().material = new Material(Shader.Find("UI/Blur"));
		EaseLocalizeText title = Make("Title", main, typeof(Text), typeof(EaseLocalizeText)).GetComponent<EaseLocalizeText>();
		title.eng = "Fight!";
		title.rus = "Бой!";
		Make("Logo", main, typeof(Image), typeof(HSVColor));
		Make("Gear", main, typeof(Image), typeof(RotateObject));
		InputField nickname = Make("Nickname", main, typeof(InputField)).GetComponent<InputField>();
		nickname.onEndEdit.AddListener(menu.SaveNickName);
		// Element 0 is the LoadArena button, because Buttons keeps the order of the handlers.
		GameObject play = Buttons(main, menu, "LoadArena", "OpenLevels", "OpenSettings", "OpenGarderobe", "OpenLeaderboard", "OpenAchivements", "OpenExit")[0];
		play.AddComponent<Animator>();
		// Each value must have the field's exact type, hence 0.5f for a float field.
		Set(play.AddComponent<PlayAnim>(), "startDelay", 0.5f, "autoStart", true, "animName", "Show");

		GameObject exit = Make("ExitPanel", root, typeof(Animator));
		Buttons(exit, menu, "ConfirmExit", "OpenMainMenu");
		// Deactivated while the root is still inactive, so its scripts stay asleep when the scene
		// activates, until something activates the panel.
		exit.SetActive(false);

		GameObject levels = Make("LevelsPanel", root, typeof(Animator), typeof(Levels));
		GameObject content = Make("Content", levels);
		GameObject halloween = Make("Halloween", levels);
		for (int i = 1; i <= 10; i++)
		{
			Make("Level" + i, content, typeof(Button), typeof(LevelButton));
			Make("HLevel" + i, halloween, typeof(Button), typeof(LevelButton));
		}
		Set(levels.GetComponent<Levels>(), "levelsContent", content, "halloweenLevels", halloween);
		Buttons(levels, menu, "OpenMainMenu");
		levels.SetActive(false);

		GameObject garderobe = Hidden(Make("GarderobePanel", root, typeof(CanvasGroup), typeof(FadeGroup), typeof(GarderobeUI)));
		List<GameObject> Choices(string kind) => Enumerable.Range(0, 3).Select(i => Make(kind + i, garderobe, typeof(Image))).ToList();
		GarderobeUI wardrobe = garderobe.GetComponent<GarderobeUI>();
		Set(wardrobe, "nickName", Label("GarderobeNickname", garderobe), "masks", Choices("Mask"), "bodys", Choices("Body"), "pants", Choices("Pants"));
		Buttons(garderobe, wardrobe, "NextMask", "PrevMask", "NextBody", "PrevBody", "NextPants", "PrevPants", "Randomize", "SaveGarderobe");
		Buttons(garderobe, menu, "CloseGarderobe");
		garderobe.SetActive(false);

		Set(menu, "mainPanel", main, "exitPanel", exit, "levelsPanel", levels, "garderobePanel", garderobe, "inputField", nickname, "coins", Label("Coins", main), "rounds", Label("Rounds", main));
		MakeLoading(root, false);
		Make("GameController", root, typeof(GameController));
	}

	static void BuildLevel(GameObject root)
	{
		GameController controller = Make("GameController", root, typeof(GameController)).GetComponent<GameController>();
		Make("Main Camera", root, typeof(Camera), typeof(ScreenShoot)).tag = "MainCamera";
		Fighter(root, "Player", false, -2, new Color(0.2f, 0.4f, 1)).AddComponent<SpriteOutline>();
		Fighter(root, "Bot", true, 2, new Color(1, 0.3f, 0.2f));
		Make("Jump", root, typeof(JumpButton));
		Make("Fill", Make("Push", root, typeof(PushButton)), typeof(Image));

		// This panel stays active, only transparent and closed to input: Find and Show see its
		// buttons, but Click refuses them while the group isn't interactable.
		GameObject end = Hidden(Make("EndPanel", root, typeof(CanvasGroup), typeof(FadeGroup), typeof(GameEndUI)));
		GameEndUI endUI = end.GetComponent<GameEndUI>();
		Set(endUI, "gameTime", Label("Time", end), "score", Label("Score", end), "whoWin", Label("Winner", end));
		Buttons(end, endUI, "LoadNextLevel", "RestartLevel", "MainMenu", "MultMoney");
		Set(controller, "fallHeight", -6f, "gameEndUI", endUI);
		MakeLoading(root, true);
	}

	// A fighter with a body and an arm held out; returns the body.
	static GameObject Fighter(GameObject root, string name, bool isAI, float x, Color color)
	{
		// The Player tag sits on this parent only; Push and the fall check find fighters by it.
		GameObject fighter = Make(name, root, typeof(Rigidbody2D), typeof(CharacterController), typeof(SelfCollision));
		fighter.tag = "Player";
		fighter.GetComponent<CharacterController>().isAI = isAI;
		// Placed before its parts, which get world positions that already include x.
		fighter.transform.position = new Vector3(x, 0, 0);
		// A 0.25 by 1 arm, half a unit right of and above the fighter; turning it 90 degrees lays
		// it flat, and with no children nothing else moves.
		GameObject arm = Part(fighter, name + "Arm", x + 0.5f, 0.5f, 0.25f, 1, color);
		arm.transform.eulerAngles = new Vector3(0, 0, 90);
		arm.GetComponent<PartRounder>().lowerCollision = false;
		return Part(fighter, name + "Body", x, 0, 0.5f, 2, color);
	}

	static GameObject Part(GameObject fighter, string name, float x, float y, float width, float height, Color color)
	{
		GameObject part = Make(name, fighter, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PartRounder));
		part.transform.position = new Vector3(x, y, 0);
		part.transform.localScale = new Vector3(width, height, 1);
		part.GetComponent<SpriteRenderer>().color = color;
		return part;
	}

	static void MakeLoading(GameObject root, bool autoHide)
	{
		GameObject loading = Make("Loading", root, typeof(Animator), typeof(Loading));
		Make("LoadingImage", loading, typeof(RawImage));
		Set(loading.GetComponent<Loading>(), "autoHide", autoHide);
	}

	/// <summary>
	/// Parent first: an object with no parent is active, so scripts added before parenting would
	/// wake before the scene's fields are set.
	/// </summary>
	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject made = new GameObject(name);
		made.transform.SetParent(parent.transform);
		foreach (Type component in components)
			made.AddComponent(component);
		return made;
	}

	static Text Label(string name, GameObject parent) => Make(name, parent, typeof(Text)).GetComponent<Text>();

	// A panel that fades in later starts transparent and closed to input.
	static GameObject Hidden(GameObject panel)
	{
		CanvasGroup group = panel.GetComponent<CanvasGroup>();
		group.alpha = 0;
		group.interactable = group.blocksRaycasts = false;
		return panel;
	}

	// Each button is named after the handler that its click calls, as the scene wires it.
	static List<GameObject> Buttons(GameObject parent, Component target, params string[] handlers)
	{
		return handlers.Select(handler =>
		{
			GameObject button = Make(handler, parent, typeof(Button));
			// The handler is looked up by name on the target's runtime type at each click.
			// GetMethod finds public methods only, and a missing one throws, which Command prints.
			button.GetComponent<Button>().onClick.AddListener(() => target.GetType().GetMethod(handler).Invoke(target, null));
			return button;
		}).ToList();
	}

	static void Set(Component target, params object[] fields)
	{
		// Pairs of name and value. Non-public instance fields are found too, so private serialized
		// ones can be set; an unknown name throws.
		for (int i = 0; i < fields.Length; i += 2)
			target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
	}
}
