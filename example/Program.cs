// The start. It does the engine's part and no more: it builds the scene in code as the engine's scene file would
// (objects, their components and the fields set on them), activates it, runs frames and turns the typed commands
// of standard input into clicks, taps, swipes and keys. Program logic lives in src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using PellaVex;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// The three roots that Build makes. Scene holds every live object. Prefabs holds the templates
	/// that get copied. ui is the parent of every window and screen item.
	/// </summary>
	static GameObject scene, prefabs, ui;
	/// <summary>
	/// Panel adds each window to this manager's windows list, so it must be set before the first
	/// Panel call.
	/// </summary>
	static UIManager uiManager;
	/// <summary>
	/// Each Panel call and each extra screen item takes the next value as its ZOrder. Items built
	/// later therefore stack above earlier ones: pnlBlocker gets 1 and mnuMsg gets 12.
	/// </summary>
	static int zOrder;

	public static void Main()
	{
		Run(Console.In);
	}

	/// <summary>Builds and starts the scene, then runs the commands until the input ends or the program quits.</summary>
	public static void Run(TextReader input)
	{
		// The scene is built while inactive and activated only once every object and field is in
		// place. One frame then runs before the first command is read.
		Build();
		scene.SetActive(true);
		Frames(1);
		string line;
		// Blank lines are skipped. After each command, ten frames run so its effects play out
		// before the next command is read.
		while (!Application.isQuitting && (line = input.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Command(line.Trim());
			Frames(10);
		}
		Engine.Quit();
	}

	static void Frames(int count)
	{
		// Stops early if a frame has made the program quit.
		for (int i = 0; i < count && !Application.isQuitting; i++) Engine.Frame();
	}

	// ---------------------------------------------------------------------------------------------------------
	// The scene
	// ---------------------------------------------------------------------------------------------------------

	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		// With a null parent the object sits at the top level. The flag set here is the object's
		// own, so a child of an inactive root such as Prefabs stays inactive in the hierarchy even
		// when it is active itself.
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Every control these helpers make passes through here: a new object carrying a toolkit
	/// control of type T, placed at (x, y) relative to its parent.
	/// </summary>
	static T Control<T>(string name, GameObject parent, float x = 0, float y = 0) where T : dfControl, new()
	{
		T c = Obj(name, parent).AddComponent<T>();
		c.RelativePosition = new Vector3(x, y);
		return c;
	}

	static dfLabel Label(string name, GameObject parent, string text = "")
	{
		dfLabel label = Control<dfLabel>(name, parent);
		label.Text = text;
		return label;
	}

	// A button with a caption label named lbl + key, so that translation finds the key.
	static GameObject Button(string name, GameObject parent, string key = null, List<GameObject> labels = null)
	{
		// Without a key the button gets no caption label. With a key and a list, the label also
		// joins the list, so the owning window's Translate covers it.
		GameObject btn = Control<dfControl>(name, parent).gameObject;
		btn.AddComponent<StandardButton>();
		if (key != null)
		{
			dfLabel label = Label("lbl" + key, btn);
			if (labels != null) labels.Add(label.gameObject);
		}
		return btn;
	}

	/// <summary>
	/// Both captions, normal and low-res, are named by the same key, so translating by name gives
	/// them the same text.
	/// </summary>
	static WidePopup Wide(string name, GameObject parent, string key)
	{
		GameObject btn = Button(name, parent);
		WidePopup wide = btn.AddComponent<WidePopup>();
		wide.labelNormal = Label(key, btn);
		wide.labelLowRes = Label(key, btn);
		wide.icon = Control<dfSprite>("icon", btn);
		return wide;
	}

	static GameObject Panel(string name)
	{
		// Windows start inactive under ui.
		GameObject g = Obj(name, ui, false);
		g.AddComponent<dfPanel>().ZOrder = ++zOrder;
		uiManager.windows.Add(g);
		return g;
	}

	static T Window<T>(string name, bool isToolbar) where T : CustomWindow, new()
	{
		// Records whether the window is a toolbar, as the caller passes it.
		T window = Panel(name).AddComponent<T>();
		window.isToolbar = isToolbar;
		return window;
	}

	static void Build()
	{
		// Both roots start inactive, and Prefabs is never activated. Its templates and their
		// components never run themselves, only their copies do.
		scene = Obj("Scene", null, false);
		prefabs = Obj("Prefabs", null, false);

		// Managers and prefabs
		uiManager = Obj("UIManager", scene).AddComponent<UIManager>();
		ui = Obj("UI", scene);
		// LanguageItem.Set looks fonts up by name prefix, so a font's name must start with the
		// name a language asks for.
		uiManager.fonts.Add(new dfFont { name = "OpenSans" });
		uiManager.tk2dFonts.Add(new tk2dFont { name = "OpenSans" });
		uiManager.pfbBodyLabel = Obj("pfbBodyLabel", prefabs);
		uiManager.pfbBodyLabel.AddComponent<BodyLabelTK2D>();
		uiManager.pfbButton = Button("pfbButton", prefabs);
		Control<dfSprite>("icon", uiManager.pfbButton);
		// PopupMenu copies this template. Its caption labels are named labelNormal until AddButton
		// renames them to the button's id.
		uiManager.pfbWideButton = Wide("pfbWideButton", prefabs, "labelNormal").gameObject;
		uiManager.labelManager = Obj("labelManager", scene);

		// Windows, bottom first
		Panel("pnlBlocker").AddComponent<pnlBlocker>();

		// The windows are created bottom first, so each one's ZOrder is one above the window
		// before it.
		mnuMain main = Window<mnuMain>("mnuMain", true);
		WidePopup modeButton = Wide("btnMode", main.gameObject, "lblPlanets");
		main.btnMode = modeButton.gameObject;
		main.labels.AddRange(new[] { modeButton.labelNormal.gameObject, modeButton.labelLowRes.gameObject });
		// The mode popup sits 70 below the top of mnuMain. Its buttons are made here, not by
		// AddButton, so they keep fixed names such as btnPlanets and their keys from Wide.
		PopupMenu mode = Control<dfPanel>("mnuMode", main.gameObject, 0, 70).gameObject.AddComponent<PopupMenu>();
		main.mnuMode = uiManager.menuMode = mode;
		main.btnPlanets = Wide("btnPlanets", mode.gameObject, "lblPlanets").gameObject;
		main.btnMisc = Wide("btnMisc", mode.gameObject, "lblMisc").gameObject;
		main.btnSpacecraft = Wide("btnSpacecraft", mode.gameObject, "lblSpacecraft").gameObject;
		main.btnRockets = Wide("btnRockets", mode.gameObject, "lblRockets").gameObject;
		// The rockets entry exists but starts inactive.
		main.btnRockets.SetActive(false);
		main.btnFreeFlight = Wide("btnFreeFlight", mode.gameObject, "lblFreeFlight").gameObject;
		mode.buttons.AddRange(new[] { main.btnPlanets, main.btnMisc, main.btnSpacecraft, main.btnRockets, main.btnFreeFlight });

		mnuControl control = Window<mnuControl>("mnuControl", true);
		uiManager.menuControl = control.gameObject;
		control.btnOptions = Button("btnOptions", control.gameObject);
		control.btnUnlock = Button("btnUnlock", control.gameObject);

		mnuSpeed speed = Window<mnuSpeed>("mnuSpeed", true);
		speed.txtSpeed = Label("txtSpeed", speed.gameObject);
		// One button per SimSpeed value, named after the value. For example, Hour gives btnHour,
		// with caption label lblHour and id "Hour".
		foreach (SimSpeed s in Enum.GetValues(typeof(SimSpeed)))
		{
			Button("btn" + s, speed.gameObject, s.ToString(), speed.labels).GetComponent<StandardButton>().id = s.ToString();
		}
		speed.btnCalendar = Button("btnCalendar", speed.gameObject);
		speed.pnlDate = Control<dfPanel>("pnlDate", speed.gameObject).gameObject;
		speed.txtDate = Label("txtDate", speed.pnlDate);

		mnuInfo info = Window<mnuInfo>("mnuInfo", true);
		info.licenseURL = "https://creativecommons.org/licenses/by-sa/3.0/";
		// Places the info panel at x 574, y 84.
		info.GetComponent<dfPanel>().RelativePosition = new Vector3(1024 - 450, 84);
		info.lblTitle = Label("lblTitle", info.gameObject);
		info.txtText = Control<dfRichTextLabel>("txtText", info.gameObject);
		info.btnHide = Button("btnHide", info.gameObject);
		info.btnWikipedia = Button("btnWikipedia", info.gameObject, "Wikipedia", info.labels);
		info.labels.Add(info.lblTitle.gameObject);
		// Adds one dfTweenVector3 for each of the two names, both aimed at the info panel.
		foreach (string tween in new[] { "Show", "Hide" })
		{
			dfTweenVector3 t = info.gameObject.AddComponent<dfTweenVector3>();
			t.TweenName = tween;
			t.Target = info.GetComponent<dfPanel>();
		}

		// The ad window gets no fields.
		Window<mnuAd>("mnuAd", true);

		mnuSpaceshipControl flight = Window<mnuSpaceshipControl>("mnuSpaceshipControl", true);
		flight.btnExit = Button("btnExit", flight.gameObject, "Exit", flight.labels);

		mnuFeed feed = Window<mnuFeed>("mnuFeed", false);
		feed.labels.Add(Label("lblNews", feed.gameObject).gameObject);
		feed.btnClose = Button("btnClose", feed.gameObject, "Close", feed.labels);
		feed.btnShare = Button("btnShare", feed.gameObject, "Share", feed.labels);
		feed.btnMoreApps = Button("btnMoreApps", feed.gameObject, "MoreApps", feed.labels);
		feed.btnTwitter = Button("btnTwitter", feed.gameObject, "Twitter", feed.labels);
		feed.btnFAQ = Button("btnFAQ", feed.gameObject, "FAQ", feed.labels);
		feed.pnlScroll = Control<dfScrollPanel>("pnlScroll", feed.gameObject);
		// The feed item template sits under the inactive Prefabs root. FeedItem.Set activates each
		// entry it fills.
		feed.pfbFeedItem = Control<dfControl>("pfbFeedItem", prefabs).gameObject;
		FeedItem feedItem = feed.pfbFeedItem.AddComponent<FeedItem>();
		feedItem.lblTitle = Label("lblTitle", feed.pfbFeedItem);
		feedItem.lblText = Label("lblText", feed.pfbFeedItem);

		mnuMoreApps moreApps = Window<mnuMoreApps>("mnuMoreApps", false);
		moreApps.labels.Add(Label("lblMoreApps", moreApps.gameObject).gameObject);
		moreApps.txtApps = Control<dfRichTextLabel>("txtApps", moreApps.gameObject);
		moreApps.btnClose = Button("btnClose", moreApps.gameObject, "Close", moreApps.labels);

		mnuSettings settings = Window<mnuSettings>("mnuSettings", false);
		settings.labels.Add(Label("lblSettings", settings.gameObject).gameObject);
		settings.btnShowFPS = Button("btnShowFPS", settings.gameObject, "ShowFPS", settings.labels);
		settings.chkShowFPS = Control<dfSprite>("chkShowFPS", settings.btnShowFPS);
		settings.btnShowTags = Button("btnShowTags", settings.gameObject, "ShowTags", settings.labels);
		settings.chkShowTags = Control<dfSprite>("chkShowTags", settings.btnShowTags);
		settings.btnLowRes = Button("btnLowRes", settings.gameObject, "LowRes", settings.labels);
		settings.chkLowRes = Control<dfSprite>("chkLowRes", settings.btnLowRes);
		settings.btnEnglishInfo = Button("btnEnglishInfo", settings.gameObject, "EnglishInfo", settings.labels);
		settings.chkEnglishInfo = Control<dfSprite>("chkEnglishInfo", settings.btnEnglishInfo);
		settings.btnLanguage = Button("btnLanguage", settings.gameObject, "Language", settings.labels);
		settings.btnClose = Button("btnClose", settings.gameObject, "Close", settings.labels);

		mnuLanguage language = Window<mnuLanguage>("mnuLanguage", false);
		language.labels.Add(Label("lblLanguage", language.gameObject).gameObject);
		language.pnlScroll = Control<dfScrollPanel>("pnlScroll", language.gameObject);
		language.pfbLanguageItem = Control<dfControl>("pfbLanguageItem", prefabs).gameObject;
		// LanguageItem.Set later names each copy of this template by its language code.
		language.pfbLanguageItem.AddComponent<LanguageItem>().lblSpoken = Label("lblSpoken", language.pfbLanguageItem);

		mnuMsg msg = Window<mnuMsg>("mnuMsg", false);
		msg.lblTitle = Label("lblTitle", msg.gameObject).gameObject;
		msg.lblText = Label("lblText", msg.gameObject).gameObject;
		msg.labels.AddRange(new[] { msg.lblTitle, msg.lblText });
		// The Yes/No pair and the Yes/No/Cancel set use the same caption keys, so their labels
		// share names such as lblYes and lblNo.
		msg.btnYes = Button("btnYes", msg.gameObject, "Yes");
		msg.btnNo = Button("btnNo", msg.gameObject, "No");
		msg.btnOK = Button("btnOK", msg.gameObject, "OK");
		msg.btnYNCYes = Button("btnYNCYes", msg.gameObject, "Yes");
		msg.btnYNCNo = Button("btnYNCNo", msg.gameObject, "No");
		msg.btnYNCCancel = Button("btnYNCCancel", msg.gameObject, "Cancel");
		msg.btnClose = Button("btnClose", msg.gameObject);

		// Menus and the other screen items that are not windows
		uiManager.menuTargets = Control<dfPanel>("mnuTargets", ui, 0, 150).gameObject.AddComponent<PopupMenu>();
		uiManager.menuOptions = Control<dfPanel>("mnuOptions", ui, 800, 70).gameObject.AddComponent<PopupMenu>();
		uiManager.menuOptions.gameObject.SetActive(false);
		uiManager.txtFPS = Label("txtFPS", ui).gameObject;
		uiManager.txtFPS.SetActive(false);
		// These three take ZOrders 13 to 15, above all twelve windows.
		foreach (GameObject g in new[] { uiManager.menuTargets.gameObject, uiManager.menuOptions.gameObject, uiManager.txtFPS }) g.GetComponent<dfControl>().ZOrder = ++zOrder;
		// Splash's ZOrder of 1000 puts it above every item numbered by the counter, since the
		// counter ends at 15.
		Control<dfPanel>("Splash", ui).gameObject.AddComponent<Splash>().GetComponent<dfControl>().ZOrder = 1000;

		// The camera, the solar system and free flight
		Camera camera = Obj("Main Camera", scene).AddComponent<Camera>();
		OrbitCam orbitCam = Obj("OrbitCam", scene).AddComponent<OrbitCam>();
		orbitCam.cam = camera;
		orbitCam.camAxis = Obj("camAxis", scene);
		SolarManager solar = Obj("SolarManager", scene).AddComponent<SolarManager>();
		solar.meshGeosphereSurface10 = new Mesh { name = "Geosphere10" };
		solar.meshGeosphereSurface10Half = new Mesh { name = "Geosphere10Half" };
		solar.meshGeosphereSurface3 = new Mesh { name = "Geosphere3" };
		solar.meshGeosphereSurface3Half = new Mesh { name = "Geosphere3Half" };
		BuildBodies();
		Obj("HolidayManager", scene).AddComponent<HolidayManager>();
		Obj("Spaceship", scene).AddComponent<Spaceship>();
	}

	// One object per body and spacecraft of the data file, under its parent, with placeholder detail objects.
	static void BuildBodies()
	{
		// Elements are handled in document order. A parent's object must already be in the
		// dictionary when a child names it, or the indexer throws. A repeated name overwrites the
		// entry, so later children attach to the most recent object of that name.
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Resources.Folder, "bodies.xml"));
		Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
		foreach (XmlElement node in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
		{
			string name = node.GetAttribute("name");
			// A body element names its parent in "parent" and a spacecraft element in "body". A
			// missing attribute gives "", which places the object under Scene.
			string parent = node.GetAttribute(node.Name == "body" ? "parent" : "body");
			GameObject obj = Obj(name, parent == "" ? scene : objects[parent]);
			objects[name] = obj;
			if (node.Name == "spacecraft")
			{
				obj.AddComponent<Spacecraft>();
				// Spacecraft get no detail objects, only an offset of (5, 1, 0) from their parent
				// body.
				obj.transform.localPosition = new Vector3(5, 1, 0);
				continue;
			}
			obj.AddComponent<Body>();
			GameObject hidetail = Obj("hidetail", obj);
			Obj("lodetail", obj);
			// The first matching branch decides which component hidetail gets. For example, "mars"
			// gets SGT_Planet by name whatever its type, and a "planet" not in that list gets
			// SGT_GasGiant.
			string type = node.GetAttribute("type");
			if (type == "star")
			{
				hidetail.AddComponent<SGT_Star>();
				Obj("corona", hidetail).AddComponent<SGT_Corona>();
			}
			else if (type == "info") hidetail.AddComponent<SGT_AsteroidRing>();
			else if (new[] { "mercury", "venus", "earth", "mars" }.Contains(name)) hidetail.AddComponent<SGT_Planet>();
			else if (type == "planet") hidetail.AddComponent<SGT_GasGiant>();
			else hidetail.AddComponent<MeshCollider>();
			// Added on top of the branch's component. For example, saturn of type planet ends with
			// both SGT_GasGiant and SGT_Ring.
			if (name == "saturn" || name == "uranus") hidetail.AddComponent<SGT_Ring>();
		}
	}

	// ---------------------------------------------------------------------------------------------------------
	// The commands
	// ---------------------------------------------------------------------------------------------------------

	static void Command(string line)
	{
		// The first word picks the command, and rest is everything after it, trimmed. For example,
		// "click btnOptions" gives the rest "btnOptions".
		string[] words = line.Split(' ');
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "click": Click(rest); break;
			case "tap":
				// Only objects carrying a Body or a Spacecraft count. The first one with the name
				// becomes the tapped object.
				GameObject obj = Engine.All().FirstOrDefault(g => g.name == rest && (g.GetComponent<Body>() != null || g.GetComponent<Spacecraft>() != null));
				if (obj == null) Console.WriteLine("no body or spacecraft " + rest);
				else EasyTouch.SimpleTap(new Gesture { pickObject = obj });
				break;
			case "swipe":
				// The two numbers after "swipe" become the gesture's x and y movement.
				EasyTouch.Swipe(new Gesture { deltaPosition = new Vector2(float.Parse(words[1]), float.Parse(words[2])) });
				break;
			case "key":
				if (rest == "escape") Input.Release(KeyCode.Escape);
				else Console.WriteLine("unknown key: " + rest);
				break;
			case "wait":
				// Turns seconds into a frame count by dividing by the frame time. For example,
				// "wait 1" with a frame time of 0.02 runs 50 frames. The invariant culture makes
				// "0.5" parse the same in any locale.
				Frames((int)Math.Round(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) / Time.deltaTime));
				break;
			case "screen": Screen(); break;
			case "call": Call(rest); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static bool Visible(GameObject g)
	{
		// Walks from the object up to its root. It fails as soon as any ancestor has its own
		// active flag off, or any control on the way reports it is not visible.
		for (Transform t = g.transform; t != null; t = t.parent)
		{
			dfControl c = t.GetComponent<dfControl>();
			if (!t.gameObject.activeSelf || (c != null && !c.IsVisible)) return false;
		}
		return g.activeInHierarchy;
	}

	// The ZOrder of a control's window (its top control under the UI root), -1 outside a window.
	static int WindowZOrder(GameObject g)
	{
		// Climbs until the parent is ui or there is no parent. For example, btnOptions stops at
		// mnuControl, ZOrder 3. An object outside ui climbs to its root, which has no control,
		// giving -1.
		Transform t = g.transform;
		while (t.parent != null && t.parent.gameObject != ui) t = t.parent;
		dfControl window = t.GetComponent<dfControl>();
		return window == null ? -1 : window.ZOrder;
	}

	static void Click(string name)
	{
		// Among visible controls with the name, the one in the highest window wins. For example,
		// if both mnuSettings (10) and mnuMsg (12) show a btnClose, mnuMsg's is clicked.
		dfControl control = Engine.All().Where(g => g.name == name && Visible(g) && g.GetComponent<dfControl>() != null)
			.OrderByDescending(WindowZOrder).Select(g => g.GetComponent<dfControl>()).FirstOrDefault();
		if (control == null)
		{
			Console.WriteLine("no visible control " + name);
			return;
		}
		// While the blocker is active, a control whose window is below the blocker's current
		// ZOrder does not get the click; the blocker takes it instead.
		dfPanel blocker = pnlBlocker.me.GetComponent<dfPanel>();
		if (blocker.gameObject.activeSelf && WindowZOrder(control.gameObject) < blocker.ZOrder)
		{
			Console.WriteLine(name + " is under the blocker");
			control = blocker;
		}
		// The control is set as the one under the mouse and a touch-down is sent. Then OnClick is
		// called on each component of the control's own object, not its children.
		dfInputManager.ControlUnderMouse = control;
		EasyTouch.TouchDown(new Gesture());
		foreach (Component c in control.GetComponents()) Engine.Call(c, "OnClick");
	}

	static void Screen()
	{
		// Lists the visible top-level items under ui whose x is left of the screen width, highest
		// ZOrder first. It then prints the mode, the selection with its world position, the
		// simulated date and speed, and the labels that show.
		float width = new dfGUIManager().GetScreenSize().x;
		IEnumerable<dfControl> windows = ui.transform.Children().Select(t => t.GetComponent<dfControl>())
			.Where(c => c != null && Visible(c.gameObject) && c.RelativePosition.x < width).OrderByDescending(c => c.ZOrder);
		foreach (dfControl window in windows) Print(window.gameObject, 0);
		Console.WriteLine("mode: " + UIManager.mode);
		GameObject selected = SolarManager.me.objSelected;
		Console.WriteLine("selected: " + (selected == null ? "none" : selected.name + " at " + selected.transform.position));
		Console.WriteLine("date: " + SolarManager.simDate.ToString("yyyy-MM-dd HH:mm:ss") + " speed: " + SolarManager.simSpeed);
		// A label whose text shows prints that text; otherwise it prints its body's name. "
		// (icon)" is added when its icon shows.
		Console.WriteLine("labels: " + string.Join(", ", uiManager.labels.Where(l => l.gameObject.activeInHierarchy && (l.isLabelVisible || l.isIconVisible))
			.Select(l => (l.isLabelVisible ? l.text : l.body.name) + (l.isIconVisible ? " (icon)" : ""))));
	}

	static void Print(GameObject g, int depth)
	{
		if (!Visible(g)) return;
		// For rich text, each tag becomes a space, then runs of whitespace collapse. For example,
		// "<b>Sun</b> star" becomes "Sun star".
		string text = g.GetComponent<dfLabel>() != null ? g.GetComponent<dfLabel>().Text
			: g.GetComponent<dfRichTextLabel>() != null ? Regex.Replace(Regex.Replace(g.GetComponent<dfRichTextLabel>().Text, "<[^>]*>", " "), "\\s+", " ").Trim() : "";
		Console.WriteLine(new string(' ', depth * 2) + g.name + (text.Length > 0 ? ": " + text : ""));
		// Hidden subtrees are skipped whole. Each level of depth indents two spaces.
		foreach (Transform child in g.transform.Children()) Print(child.gameObject, depth + 1);
	}

	static IEnumerable<Transform> Children(this Transform t)
	{
		// Yields the children in index order.
		for (int i = 0; i < t.childCount; i++) yield return t.GetChild(i);
	}

	static Component[] GetComponents(this dfControl control)
	{
		// GetComponentsInChildren also returns the children's components, so the filter keeps only
		// those on the control's own object.
		return control.GetComponentsInChildren<Component>().Where(c => c.gameObject == control.gameObject).ToArray();
	}

	// Calls a public static method of the program; message callbacks print their parameter's name when called.
	static void Call(string rest)
	{
		// A quoted argument becomes one token without its quotes; anything else splits at
		// whitespace. For example, "call SolarManager.NavigateToBody mars" gives the method name
		// and the single value "mars".
		string[] args = Regex.Matches(rest, "\"([^\"]*)\"|(\\S+)").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
		// Splits at the last dot, so a name such as PellaVex.Settings.Save keeps the namespace in
		// the type name. The type is looked up in the assembly that holds UIManager.
		int dot = args[0].LastIndexOf('.');
		Type type = typeof(UIManager).Assembly.GetType(args[0].Substring(0, dot));
		List<string> values = args.Skip(1).ToList();
		// Takes the first public static method with that name whose parameters are all primitive,
		// enum, string or delegate. Its required non-delegate parameters may not outnumber the
		// values given.
		MethodInfo method = type == null ? null : type.GetMethods(BindingFlags.Public | BindingFlags.Static)
			.FirstOrDefault(m => m.Name == args[0].Substring(dot + 1) && m.GetParameters().All(p => p.ParameterType.IsPrimitive || p.ParameterType.IsEnum || p.ParameterType == typeof(string) || typeof(Delegate).IsAssignableFrom(p.ParameterType))
				&& m.GetParameters().Count(p => !typeof(Delegate).IsAssignableFrom(p.ParameterType) && !p.IsOptional) <= values.Count);
		if (method == null)
		{
			Console.WriteLine("no method " + args[0]);
			return;
		}
		// Values are used left to right. Once they run out, optional parameters take their
		// defaults. Enums parse by name and other types convert with the invariant culture. Extra
		// values are ignored.
		object[] parameters = method.GetParameters().Select(p =>
		{
			// The delegate is bound to Fire, which takes no arguments, so only a delegate type
			// without parameters can be created here.
			if (typeof(Delegate).IsAssignableFrom(p.ParameterType)) return Delegate.CreateDelegate(p.ParameterType, new Callback { name = p.Name }, "Fire");
			if (values.Count == 0) return p.DefaultValue;
			string v = values[0];
			values.RemoveAt(0);
			return p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, v) : Convert.ChangeType(v, p.ParameterType, System.Globalization.CultureInfo.InvariantCulture);
		}).ToArray();
		object result = method.Invoke(null, parameters);
		// Prints any non-void result after "=> ", and a null result as "null". For example,
		// NavigateToBody on a known body prints "=> True".
		if (method.ReturnType != typeof(void)) Console.WriteLine("=> " + (result ?? "null"));
	}

	/// <summary>
	/// Each instance carries the name of the parameter it fills, so the output shows which callback
	/// fired.
	/// </summary>
	class Callback
	{
		public string name;
		public void Fire() { Console.WriteLine("callback: " + name); }
	}
}
