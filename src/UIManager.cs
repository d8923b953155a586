using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Reflection;
using PellaVex;

public class UIManager : MonoBehaviour {
	// Private
	private static UIMode preFlightMode;  // used to restore from flight mode
	private static float fpsTimeLeft;     // calculating FPS: time left for the current fpsInterval

	public GameObject pfbBodyLabel;
	public GameObject labelManager;
	public GameObject pfbButton;
	public GameObject pfbWideButton;		 // wide version used by targets menu
	public GameObject txtFPS;
	public PopupMenu menuOptions;
	public PopupMenu menuMode;
	public GameObject menuControl;
	public PopupMenu menuTargets;
	public string productIdUnlockSpacecraft;
	public string productIdUnlockRocketry;
	public List<dfFont> fonts = new List<dfFont>();			// all downfall fonts that can be selected, for translation
	public List<tk2dFont> tk2dFonts = new List<tk2dFont>(); // all downfall fonts that can be selected, for translation
	public dfFont selectedFont;							 // default language font. Name matches beginning of Language.BundleId.
	public tk2dFont selectedTK2DFont;						 // default language font. Name matches beginning of Language.BundleId.
 	private static List<string> missing = new List<string>();	// track missing translations
	public static UIManager me;
	// A list of all labels for translating
	public List<BodyLabelTK2D> labels = new List<BodyLabelTK2D>();
	public List<GameObject> windows = new List<GameObject>();
	// Public
	public static bool isSpacecraftUnlocked = false;
	public static bool isRocketryUnlocked = false;
	public static bool isUnlockedInEditor = false;
	public static int mnuTargetsLevel = 0;
	private static UIMode _mode = UIMode.Undefined;
	private static bool isModeToggle = true;
	public static Dictionary<string, Color> colours = new Dictionary<string, Color>();

	// Used for the planets menu
 	private static string[] planets = new string[] { "mercury", "venus", "earth", "mars", "jupiter", "saturn", "uranus", "neptune"};
	private static List<Body> objPlanets = new List<Body>();
	// Used for the misc menu
	private static string[] misc = new string[] {"ceres", "vesta", "pluto", "eris"};
	private static List<Body> objMisc = new List<Body>();

	// Updates the FPS later
	private static int fpsFrames = 0;
	private static float fpsAccum = 0.0f;
	private static float fpsUpdateInterval = 0.5f; // how often should the number update?

	/// <summary>
	/// Setting the mode always rebuilds the targets menu, even when the value is unchanged. Only a
	/// change of value re-arms isModeToggle, so the first build after a switch shows the default
	/// list.
	/// </summary>
	public static UIMode mode {
		get {
			return _mode;
		}
		set {
			if (value != _mode) {
				isModeToggle = true;
			}
			// This runs before _mode is overwritten, because EnableFlightMode stores the current
			// mode as preFlightMode. Leaving FreeFlight passes false, which tears flight mode
			// down.
			EnableFlightMode(value == UIMode.FreeFlight && _mode != UIMode.FreeFlight);

			// Save the new mode and update menus
			_mode = value;
			// Rockets rebuilds only the targets menu and leaves the mode button as it was.
			// FreeFlight clones only the button, since the menu is hidden in flight.
			switch (mode) {
				case UIMode.Planets:
					BuildPlanetsMenu ();
					mnuMain.ShowPlanetsButtons ();
					mnuMain.me.btnMode.GetComponent<WidePopup> ().Clone (mnuMain.me.btnPlanets.GetComponent<WidePopup> ());
					break;
				case UIMode.Misc:
					BuildMiscMenu ();
					mnuMain.ShowMiscButtons ();
					mnuMain.me.btnMode.GetComponent<WidePopup> ().Clone (mnuMain.me.btnMisc.GetComponent<WidePopup> ());
					break;
				case UIMode.Spacecraft:
					BuildSpacecraftMenu ();
					mnuMain.me.btnMode.GetComponent<WidePopup> ().Clone (mnuMain.me.btnSpacecraft.GetComponent<WidePopup> ());
					mnuMain.ShowSpacecraftButtons ();
					break;
				case UIMode.Rockets:
					BuildRocketsMenu ();
					break;
				case UIMode.FreeFlight:
					mnuMain.me.btnMode.GetComponent<WidePopup>().Clone(mnuMain.me.btnFreeFlight.GetComponent<WidePopup>());
					break;
			}
		}
	}

	/// <summary>
	/// Colours are added with Add, so a second Awake on another instance would throw on duplicate
	/// keys, because the dictionary is static.
	/// </summary>
	void Awake () {
		me = this;

		// Populate colours dictionary
		colours.Add ("grey", ParseColour("A9A9A9"));
		colours.Add ("white", ParseColour("FFFFFF"));
		colours.Add ("beige", ParseColour("EEE8AA"));
		colours.Add ("yellow", ParseColour("FFFACD"));
		colours.Add ("red", ParseColour("FA8072"));
		colours.Add ("pink", ParseColour("FFA07A"));
		colours.Add ("brown", ParseColour("DEB887"));
		colours.Add ("orange", ParseColour("F4A460"));
		colours.Add ("blue", ParseColour("6495ED"));
		colours.Add ("aqua", ParseColour("B0E0E6"));
		colours.Add ("green", ParseColour("90EE90"));
	}

	// Get the active window that has the highest brought to top value. An example of top most window would be a modal message window.
	public static GameObject GetTopmostActiveWindow() 
	{
		// Windows are considered only if active, have a dfPanel with a ZOrder above -99, and carry
		// a CustomWindow that is not a toolbar. Returns null when none qualify.
		int topMost = -99;
		GameObject topMostObj = null;
		foreach (GameObject window in UIManager.me.windows) 
		{
			if (window.activeSelf) 
			{
				dfPanel panel = window.GetComponent<dfPanel>();
				if (panel != null) 
				{
					if (panel.ZOrder > topMost) 
					{
						CustomWindow cw = window.GetComponent<CustomWindow>();
						if (cw != null && !cw.isToolbar) 
						{
							topMostObj = window;
							topMost = panel.ZOrder;
						}
					}
				}
			}
		}
		return topMostObj;
	}

	/// <summary>
	/// An empty code gives white, and a leading '#' is stripped. A value that is not hex makes
	/// int.Parse throw.
	/// </summary>
	public static Color ParseColour(string code) {
		if (code == string.Empty) {
			return Color.white;
		}

		// Convert color code to array of bytes
		byte[] byteRgb = BitConverter.GetBytes(int.Parse(code.Replace("#", string.Empty), NumberStyles.HexNumber));

		// convert to 0 > 1 float
		return new Color(byteRgb[2]/255.0f, byteRgb[1]/255.0f, byteRgb[0]/255.0f, 1.0f);
	}

	private float start;
	void Start() {
		// The handler is subscribed before Init in case Init raises onReady right away.
		NativeAPI.onReady += OnNativeAPIReady;
		start = Time.time;
		NativeAPI.Init();
		// This flag is set before the native API is ready. OnReady polls it together with the
		// other subsystem flags.
		isReady = true;
	}

	public static bool isReady = false;
	private void OnNativeAPIReady() {

		// Activate all UI managed objects
		foreach(GameObject obj in windows) 
		{
			// All managed windows are activated here, so their own startup runs before the ad
			// button and info panel are adjusted below.
			obj.SetActive(true);
		}

		// Hide the ad button
		mnuAd.me.gameObject.SetActive(false);

		// Setup the extra Targets Menu template button
		menuTargets.Init(me.pfbWideButton, 10, new Vector3(0, -65)); // should match pfbWideObj, which also includes all padding etc.

		// Setup the options menu
		menuOptions.Init(me.pfbWideButton, 5, new Vector3(0, -65));
		menuOptions.AddButton(Language.Get("prefs"), "icnSettings", OnOptionsPrefsClicked, "prefs");
		menuOptions.AddButton(Language.Get("infobox"), "icnEye", OnOptionsInfoBoxClicked, "infobox");
		menuOptions.AddButton(Language.Get("orbits"), "icnOrbits", OnOptionsOrbitsClicked, "orbits");
		menuOptions.AddButton(Language.Get("about"), "icnInfo", OnOptionsAboutClicked, "about");
		menuOptions.AddButton(Language.Get("quit"), "icnQuit", OnOptionsQuitClicked, "quit");

		// Activate info panel with default store for showing translatable content 
		mnuInfo.me.gameObject.SetActive(true);

		// Log the start view
		NativeAPI.LogView("Start");

		// Grab More Apps text from server
		NativeAPI.UpdateMoreApps();

        // Add pause handlers to SoundManager for ads
        NativeAds.onInterstitialShown += () => { SoundManager.Pause(); };
        NativeAds.onInterstitialDismissed += () => { SoundManager.UnPause(); };

		// Setup ads
		NativeAds.Init(OnAdsReady);
		NativeAPI.LogDebug("UIManager.OnNativeAPIReady: complete");

		// Poll until everything is ready
		InvokeRepeating("OnReady", 1f, 0.5f);
	}

	public static string urlFeedback = "http://apps.example/solar-explorer/";
	public static string urlFAQ = "http://apps.example/solar-explorer/solar-explorer-faq/";
	public static string urlNews = "http://apps.example/category/space-exploration/";

	// Once the native api is ready, this is called multiple times until all ready flags are done.
	public void OnReady() {
		// These locals hide the static isReady and missing fields. The static translation list is
		// never touched here.
		bool isReady = true;
		List<string> missing = new List<string>();
		if (!NativeAPI.isReady) {
			missing.Add("API");
			isReady = false;
		}
		if (!SolarManager.isReady) {
			missing.Add("SolarSystem");
			isReady = false;
		}
		if (!UIManager.isReady) {
			missing.Add("GUI");
			isReady = false;
		}
        if (!NativeAPI.spaceFeed.isReady) {
            missing.Add("Feed");
            isReady = false;
        }
        if (!NativeAds.isReady)
        {
            missing.Add("NA");
            isReady = false;
        }
		// Once OnReady succeeds it cancels its own repeat, so the block below runs exactly once.
		if (isReady) {
			CancelInvoke("OnReady");
			NativeAPI.LogDebug("UIManager.OnReady: app ready");

			// Update active spacecraft etc.
			UpdateUnlocks();

			// Play connection or start music
			SoundManager.PlayConnection(Application.loadedLevelName, false, 0);

			// Close the splash screen
			Splash.Hide();

            // The blocker is lifted here unless the feed menu is shown, which presumably handles
            // unblocking itself.
            if (NativeAPI.spaceFeed.feedData.Count > 0) {
                if (NativeAPI.me.target != NativeAPITarget.Squaggle) {
                    mnuFeed.Show();
                }  else {
                    pnlBlocker.Unblock();
                }
            } else {
                pnlBlocker.Unblock();
            }

			// Choose a language if this was a new install.
			if (NativeAPI.me.isNewInstall) {
				mnuLanguage.Show(null);
			}

		} else {
			float time = Time.time - start;
			// Waits are logged only after 5 s, to avoid noise during a normal startup.
			if (time > 5f) {
				Debug.LogWarning("UIManager.OnReady: Waiting " + time.ToString("0.0") + ": " + string.Join(", ", missing.ToArray()));
			}
			
		}
	}
	public void OnAdsReady() {
		// Wait for native ads to finish init, then cache Interstitials
		NativeAds.CacheInterstitial ();
	}

	// Frame Update
	private void Update() {
		// Update fps
		UpdateFPS();

		// Show exit confirmation on back key
		if (Input.GetKeyUp(KeyCode.Escape) && !pnlBlocker.me.gameObject.activeSelf && mode != UIMode.FreeFlight) {
			ConfirmQuit (me.name);
		}
	}
	void OnEnable() {
		// Subscribe to touch events
		EasyTouch.On_TouchDown += this.OnTouchDown;
	}
	void OnDisable() {
		EasyTouch.On_TouchDown -= this.OnTouchDown;
	}
	void OnDestroy() {
		EasyTouch.On_TouchDown -= this.OnTouchDown;
	}

	// Determines if the current control or a parent is a menubutton.
	private bool IsMenuButtonUnderMouse(PopupMenu menu) {
		if (dfInputManager.ControlUnderMouse == null) {
			return false;
		}
		int level = 1;
		dfControl mnuControl = menu.GetComponent<dfControl>();
		// The walk goes up at most 7 ancestors and stops at the first dfPanel, so it never leaves
		// the enclosing dialog. A hit at level 1 is the button itself, whose OnClick already
		// toggles it.
		for (dfControl control = dfInputManager.ControlUnderMouse; control != null && level < 8; control = control.Parent, level++) {
			if (control.Equals(mnuControl)) {
				if (level == 1) { // prevent double toggle, as it's handled in the OnClick.
					return false;
				}
				return true;
			}
			if (control.GetComponent<dfPanel>() != null) { // prevent probing parents outside of dialogs
				break;
			}
		}
		return false;
	}

	// Called when screen is touched. If the options menu I open
	// and the user clicks somewhere else. Close it.
	private void OnTouchDown(Gesture gesture) {
		// First check menus that auto-close
		if (menuOptions.IsOpen && !IsMenuButtonUnderMouse(menuOptions)) {
			menuOptions.Hide();
		}		
	}

	// Show the FPS?
	public static void ShowFPS(bool show) {
		me.txtFPS.SetActive(show);
	}

	// Called for every frame, updates the fps counter
	private static void UpdateFPS() {
		if (Settings.me.showFPS) {
			// Interval ended - update GUI text and start new interval
			fpsTimeLeft -= Time.deltaTime;
			// timeScale/deltaTime is the instantaneous FPS scaled by time speed. It is averaged
			// over the frames in the 0.5 s interval.
			fpsAccum += Time.timeScale/Time.deltaTime;
			++fpsFrames;
			if( fpsTimeLeft <= 0.0 ) {
				// display as a whole number
				int fps = Mathf.RoundToInt((float)fpsAccum/fpsFrames);
				me.txtFPS.GetComponent<dfLabel>().Text = string.Format("{0} FPS", fps);
				fpsTimeLeft = fpsUpdateInterval;
				fpsFrames = 0; fpsAccum = 0;
			}
		}
	}

	//---------------------------------
	// Options menu click event handlers
	//---------------------------------
	private static void OnOptionsQuitClicked(StandardButton source) {
		me.menuOptions.Hide();
	}

	private static void OnOptionsPrefsClicked(StandardButton source) {

		mnuSettings.Show ();
		me.menuOptions.Hide();
	}

	private static void OnOptionsInfoBoxClicked(StandardButton source) {
		me.menuOptions.Hide();
	}
	private static void OnOptionsOrbitsClicked(StandardButton source) {
		me.menuOptions.Hide();
	}
	private static void OnOptionsAboutClicked(StandardButton source) {
		me.menuOptions.Hide();
	}

	// Build the targets menu, depending on the selected object
	private static void BuildPlanetsMenu() {

		// Setup planet list the first time in
		if (objPlanets.Count == 0) {
			foreach(string planet in planets) {
				objPlanets.Add(SolarManager.FindBody(planet));
			}
		}

		// Get menu ready
		me.menuTargets.Clear();
		me.menuTargets.Show(false);

		// Must have selected object
		if (SolarManager.me.objSelected == null) {
			return;
		}

		// Assume sol if no selection or not in Planets mode
		Body body = SolarManager.me.objSelected.GetComponent<Body>();
		if (SolarManager.me.objSelected == null) {
			return;
		}
		// With no usable planet selection, or before the solar system is ready, the sun is used as
		// the body.
		if (body == null || body.mode != UIMode.Planets || !SolarManager.isReady) {
			body = SolarManager.me.objSol;
		}
		
		// Add sun
		me.menuTargets.AddButton(Language.Get(SolarManager.me.objSol.caption.ToLower().Replace(" ", string.Empty)), SolarManager.me.objSol.icon, new Action<StandardButton>(OnPlanetClicked), SolarManager.me.objSol.name);

		// Add in dependent on body type
		if (body.name == "sol") {
			// Add all planets
			AddDefaultPlanetButtons();
			// Before the solar system is ready, the toggle is held off so the next build still
			// shows the default list.
			if (!SolarManager.isReady) {
				isModeToggle = false;
			}
		} else if (body.type == BodyType.Moon) {
			// Start at parent level
			me.menuTargets.AddButton(Language.Get(body.objParent.caption.ToLower().Replace(" ", string.Empty)), body.objParent.icon, new Action<StandardButton>(OnPlanetClicked), body.objParent.name);
			foreach(Body b in body.objParent.objChildren) {
				me.menuTargets.AddButton(Language.Get(b.caption.ToLower().Replace(" ", string.Empty)), b.icon, new Action<StandardButton>(OnPlanetClicked), b.name);
			}
			isModeToggle = false;
		} else {
			if (isModeToggle || body.objChildren.Count == 0) {
				// Add all planets
				AddDefaultPlanetButtons();
			} else {
				me.menuTargets.AddButton(Language.Get(body.caption.ToLower().Replace(" ", string.Empty)), body.icon, new Action<StandardButton>(OnPlanetClicked), body.name);
				foreach(Body b in body.objChildren) {
					me.menuTargets.AddButton(Language.Get(b.caption.ToLower().Replace(" ", string.Empty)), b.icon, new Action<StandardButton>(OnPlanetClicked), b.name);
				}
			}
			// Toggle mode
			isModeToggle = !isModeToggle;
		}
	}
	private static void AddDefaultPlanetButtons() {
		foreach(Body planet in objPlanets) {
			me.menuTargets.AddButton(Language.Get(planet.caption.ToLower().Replace(" ", string.Empty)), planet.icon, new Action<StandardButton>(OnPlanetClicked), planet.name);
		}
	}
	private static void BuiltPlanetsSubMenu() {
	}
	private static void OnPlanetClicked(StandardButton source) {
        // Navigation waits for the interstitial callback. If it fails, the menu is rebuilt so the
        // list stays usable.
        NativeAds.ShowInterstitialOnCooldown(result =>
        {
            if (!SolarManager.NavigateToBody(source.id)) {
			    BuildPlanetsMenu();
		    }
        });
	}
	public static void BuildMiscMenu() {
		
		// Setup misc list the first time in
		if (objMisc.Count == 0) {
			foreach(string name in misc) {
				objMisc.Add(SolarManager.FindBody(name));
			}
		}
		
		// Get menu ready
		me.menuTargets.Clear();
		me.menuTargets.Show(false);
		
		// Get children of selected body, if we have selected.
		if (SolarManager.me.objSelected == null) {
			return;
		}
		Body body = SolarManager.me.objSelected.GetComponent<Body>();

		// Add in dependent on children of body, if any
		if (isModeToggle || body == null || body.objChildren.Count == 0) {
			// Add all misc
			AddDefaultMiscButtons();
			// Toggle mode
			isModeToggle = !isModeToggle;
		} else {
			me.menuTargets.AddButton(Language.Get(body.caption.ToLower().Replace(" ", string.Empty)), body.icon, new Action<StandardButton>(OnPlanetClicked), body.name);
			foreach(Body b in body.objChildren) {
				me.menuTargets.AddButton(Language.Get(b.caption.ToLower().Replace(" ", string.Empty)), b.icon, new Action<StandardButton>(OnPlanetClicked), b.name);
			}
			// Toggle mode
			isModeToggle = !isModeToggle;
		}
		
	}
	/// <summary>
	/// These buttons are fixed here and do not use objMisc.
	/// </summary>
	public static void AddDefaultMiscButtons() {
		me.menuTargets.AddButton(Language.Get("thebelt"), "icnAsteroid", new Action<StandardButton>(OnMiscClicked), "thebelt");
		me.menuTargets.AddButton(Language.Get("eris"), "icnAsteroid", new Action<StandardButton>(OnMiscClicked), "eris");
		me.menuTargets.AddButton(Language.Get("ceres"), "icnAsteroid", new Action<StandardButton>(OnMiscClicked), "ceres");
		me.menuTargets.AddButton(Language.Get("vesta"), "icnAsteroid", new Action<StandardButton>(OnMiscClicked), "vesta");
		me.menuTargets.AddButton(Language.Get("pluto"), "icnMoon", new Action<StandardButton>(OnMiscClicked), "pluto");
	}
	private static void OnMiscClicked(StandardButton source) {
		SolarManager.NavigateToBody(source.id);
	}
	public static void BuildSpacecraftMenu() { 
		// Get menu ready
		me.menuTargets.Clear();
		me.menuTargets.Show(false);

		// Verify spacecraft
		foreach(Spacecraft craft in SpacecraftManager.spacecraft) {
			me.menuTargets.AddButton(craft.caption, "icnSpacecraft", new Action<StandardButton>(OnSpacecraftClicked), craft.name);
			if (!isSpacecraftUnlocked) {
				break;
			}
		}
	}
	private static void OnSpacecraftClicked(StandardButton source) {
		SpacecraftManager.NavigateTo(source.id);
	}

	// Called when the unlock spacecraft button is clicked
	public static void OnUnlockSpacecraftClicked(StandardButton source) {
	}
	public static void BuildRocketsMenu() {
		// Get menu ready
		me.menuTargets.Clear();
		me.menuTargets.Show(false);

		// Verify spacecraft
		me.menuTargets.AddButton("Saturn V", "icnSaturnV", new Action<StandardButton>(OnRocketClicked), "saturnv");
	}
	private static void OnRocketClicked(StandardButton source) {
	}

	public static void RateApp(string source, OnMsgButtonClicked onClicked = null) {
		mnuMsg.Confirm(Language.Get("rate"), Language.Get("raterequest"), Language.Get("ratenow"), 
		               ()=> {
			NativeAPI.RateApp(source);
			if (onClicked != null)
				onClicked();
		}, 
		               Language.Get("later"), 
		               ()=>{
			if (onClicked != null)
				onClicked();
		}, false);
	}
	public static void GotoMoreApps(GameObject source) {
        NativeAds.ShowInterstitialOnCooldown(result => mnuMoreApps.Show(source));
	}
	public static void GotoTwitter(string source) {
		NativeAPI.LogClick("Twitter", source);
		Application.OpenURL(NativeAPI.urlSpaceTwitter);
	}
	public static void ShareApp(string source, bool confirm) {
		string sharemsg = Language.Get("sharemsg");
		MoreApps_App app = NativeAPI.moreApps.FindById(BundleInfo.bundleIdentifier.ToLower());
		if (app != null) {
			if (app.description.ContainsKey(Settings.me.language.ToLower())) {
				NativeAPI.LogDebug("ShareApp: Sharing moreapps description for " + BundleInfo.bundleIdentifier);
				sharemsg = app.description[Settings.me.language.ToLower()];
			}
		}
		if (confirm) {
			mnuMsg.Confirm(Language.Get("share"), Language.Get("sharerequest"), Language.Get("sharenow"), 
			               ()=> {
				NativeAPI.ShareApp("Share with your friends", source, sharemsg , Settings.me.language);
			}, Language.Get("later"), () => {}, false);
		} else {
			NativeAPI.ShareApp("Share with your friends", source, sharemsg , Settings.me.language);
		}
	}
	public static void GotoFAQ(string source) {
		NativeAPI.LogClick("FAQ", source);
		Application.OpenURL(urlFAQ);
	}
	public static void GotoFeedback(string source) {
		NativeAPI.LogClick("Feedback", source);
		Application.OpenURL(urlFeedback);
	}

	/// <summary>
	/// The Squaggle target quits at once, without a prompt. Elsewhere both buttons quit, and the
	/// "rate" choice opens the rating first.
	/// </summary>
	public static void ConfirmQuit(string source) {
		if (NativeAPI.me.target == NativeAPITarget.Squaggle) {
			Application.Quit();
		} else {
			// On ok, exit
			mnuMsg.Confirm(Translate("quit"), Translate("confirmquit"), Translate("rate"), 
		               () => { NativeAPI.LogClickQuit(source); NativeAPI.RateApp(me.name); Application.Quit(); }, 
		               Translate("quit"), 
		               () => { SoundManager.SetVolume(0); NativeAPI.LogClickQuit(source); Application.Quit(); }, true);
		}
	}

	// Translation - setup language
	//	Changing language switches the tk2d font, changes the dfFont used for dfLabel. 
	public static void Translate(List<GameObject> objs) {
		foreach(GameObject obj in objs)
			Translate(obj);
	}
	/// <summary>
	/// The translation key is the object name in lower case, without any "lbl" prefix, so renaming
	/// the object changes its key. Nothing changes until a font is selected.
	/// </summary>
	public static void Translate(GameObject obj) {
		if (me == null || me.selectedFont == null) {
			return;
		}
		string text = obj.name.ToLower();
		if (text.StartsWith("lbl"))
			text = text.Substring(3, text.Length - 3);
		dfLabel label = obj.GetComponent<dfLabel>();
		if (label != null) {
            label.Font = me.selectedFont;
            label.Atlas = me.selectedFont.Atlas;
			label.Text = Translate(text);
		}
	}
	/// <summary>
	/// Missing keys are recorded once each and shown as "* key *" so they are easy to spot.
	/// </summary>
	public static string Translate(string text) {
		if (!Language.Has (text)) {
			if (!missing.Contains (text)) {
				missing.Add (text);
			}
			return "* " + text + " *";
		}
		return Language.Get(text);
	}

	// Switch all labels/buttons to their alternate version for different resolution
	public static void SetLowRes(bool set) {
		// submenu
		foreach(GameObject obj in me.menuTargets.buttons) {
			obj.GetComponent<WidePopup>().SetLowRes(set);
		}
		// info panel
		if (mnuInfo.isReady) {
			mnuInfo.SetLowRes(set);
		}
		mnuMain.me.btnFreeFlight.GetComponent<WidePopup>().SetLowRes(set);
		mnuMain.me.btnMisc.GetComponent<WidePopup>().SetLowRes(set);
		mnuMain.me.btnMode.GetComponent<WidePopup>().SetLowRes(set);
		mnuMain.me.btnPlanets.GetComponent<WidePopup>().SetLowRes(set);
		mnuMain.me.btnSpacecraft.GetComponent<WidePopup>().SetLowRes(set);
	}

	// Setup the language fonts for the app based on the language setting
	public static void SetLanguage() {
		NativeAPI.LogDebug ("UIManager.SetLanguage: setting language " + Settings.me.language);
		string font = Language.Get("languagefont");
		// Fonts are matched by name prefix against the language's "languagefont" entry. No match
		// gives null, and then the label translation below is skipped.
		me.selectedFont = me.fonts.Find(f => f.name.StartsWith(font));
		me.selectedTK2DFont = me.tk2dFonts.Find(f => f.name.StartsWith(font));
		
		// Translate text in controls
		mnuMain.me.Translate();
		me.menuMode.Translate();
		me.menuTargets.Translate();
		
		// Localize data labels
		foreach(Body obj in objPlanets) {
			obj.Translate();
		}
		

		foreach(GameObject obj in me.windows) {
			CustomWindow c = obj.GetComponent<CustomWindow>();
			if (c != null) {
				c.Translate();
			}
		}

		mnuInfo.UpdateText();

		// Update all labels
		if (me.selectedFont != null) {
			foreach(BodyLabelTK2D label in me.labels) {
				label.Translate();
			}
		}
	}

	public static void HideToolbars() {
		me.menuTargets.gameObject.SetActive(false);
		mnuMain.me.gameObject.SetActive(false);
		me.menuControl.gameObject.SetActive(false);
	}
	public static void ShowToolbars() {
		me.menuTargets.gameObject.SetActive(true);
		mnuMain.me.gameObject.SetActive(true);
		me.menuControl.gameObject.SetActive(true);
	}
	//	Prepares / exit mode full screen.
	public static void EnableFlightMode(bool isActive) {
		// Asking for the state that is already active does nothing, so enter and exit each run
		// once.
		if (isActive && mnuSpaceshipControl.me.gameObject.activeSelf || (!isActive && !mnuSpaceshipControl.me.gameObject.activeSelf)) {
			return;
		}
		if (isActive) {
			preFlightMode = mode;
			SolarManager.ShowPrimaryBodyOrbitRings (false);
		}

		// Increase clipping range for larger distances
		if (isActive) {
			// Flight covers larger distances, so the far plane goes from 600 to 2000.
			OrbitCam.me.cam.farClipPlane = 2000f;
		} else {
			OrbitCam.me.cam.farClipPlane = 600f;
		}

		mnuInfo.Show(!isActive);
		mnuMain.me.gameObject.SetActive(!isActive);
		me.menuControl.gameObject.SetActive(!isActive);

		// Show/Hide spaceship control panel
		me.menuTargets.gameObject.SetActive(!isActive);
		if (isActive) {
			mnuSpaceshipControl.Show ();
		} else {
			mnuSpaceshipControl.Hide ();
		}
		Spaceship.EnableFlightMode (isActive);
		// Exiting flight clears the selection and moves the orbit pivot to the camera before
		// navigating to Earth.
		if (!isActive) {
			OrbitCam.me.camDstObject = null;
			SolarManager.me.objSelected = null;
			OrbitCam.me.camAxis.transform.position = OrbitCam.me.cam.transform.position;
			SolarManager.NavigateToBody("earth");
		}
		HolidayManager.me.flightMode = isActive;
	}

	// Exit flight mode
	public static void ExitFlightMode() {
		// Setting mode turns flight mode off through the setter's EnableFlightMode(false) call.
		mode = preFlightMode;
		HolidayManager.me.flightMode = false;
	}

	// Plays a neutral sound
	public static void DoButtonClick() {
		SoundManager.PlaySFX("ButtonTap", false);
	}

	public static void UpdateUnlocks() {
		// All unlocked for full version
		if (NativeAPI.me.versionType == NativeAPIVersionType.Full) {
			isSpacecraftUnlocked = true;
			isRocketryUnlocked = true;
		}

		// Override in editor
		if (Application.isEditor && isUnlockedInEditor) {
			isSpacecraftUnlocked = true;
		}
	

		// Show/Hide ads
		if (isSpacecraftUnlocked || isRocketryUnlocked) {
            NativeAds.SetAdsEnabled(false);
		} else {
            NativeAds.SetAdsEnabled(true);
            NativeAds.ShowBanner ();
		}

		// Update active menu if spacecraft is changed
		if (isSpacecraftUnlocked && mode == UIMode.Spacecraft) {
			BuildSpacecraftMenu ();
			mnuMain.me.btnMode.GetComponent<WidePopup>().Clone(mnuMain.me.btnSpacecraft.GetComponent<WidePopup>());
			mnuMain.ShowSpacecraftButtons();
		}
		NativeAPI.LogDebug ("UIManager.UpdateUnlocks: " + isSpacecraftUnlocked.ToString());

		// Update date label 
		mnuSpeed.me.btnCalendar.SetActive(isSpacecraftUnlocked || isRocketryUnlocked);
		mnuSpeed.me.pnlDate.SetActive(isSpacecraftUnlocked || isRocketryUnlocked);
		TextAlignment align = isSpacecraftUnlocked || isRocketryUnlocked ? TextAlignment.Left : TextAlignment.Center;
		mnuSpeed.me.txtSpeed.TextAlignment = align;

		mnuControl.me.btnUnlock.gameObject.SetActive (!(isSpacecraftUnlocked || isRocketryUnlocked));
	}

	public static void UnlockSpacecraft(Action onComplete) {
		// Only the editor path completes. Outside the editor, neither the callback nor the state
		// is touched.
		if (Application.isEditor) {
			// fake a ui callback in the editor
			isUnlockedInEditor = true;
			UpdateUnlocks();
			mnuMsg.Info(Translate("unlocked"), Translate("thankyou"), Translate("ok"), null);
			if (onComplete != null) 
				onComplete();
			return;
		}
	}
	
	private void OnApplicationQuit() {
		if(missing.Count > 0) {
			Debug.LogWarning ("Missing translations: " + string.Join(", ", missing.ToArray()));
		}
	}
}
