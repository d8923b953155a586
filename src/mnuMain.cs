/*
 * Drives the main toolbar: a mode popup and a row of context buttons created at runtime from a
 * shared prefab. Awake creates six hidden buttons and adds them to the static buttons list. The
 * Show...Buttons methods hide all of them, then lay out from left to right the subset that fits
 * the current mode and selection. Clicks on speed, info and structure first go through the ad
 * cooldown call and run their action in its callback.
 */
using System;
using System.Collections.Generic;
using PellaVex;
using UnityEngine;

public class mnuMain : CustomWindow
{
	public GameObject btnPlanets;
	public GameObject btnMisc;
	public GameObject btnSpacecraft;
	public GameObject btnRockets;
	public GameObject btnFreeFlight;
	public GameObject btnMode;
	
	public PopupMenu mnuMode;
	
	static GameObject btnSpeed;
	static GameObject btnDate;
	static GameObject btnInfo;
	static GameObject btnStructure;
	static GameObject btnStats;
	static GameObject btnShowAll;
	
	public static List<GameObject> buttons = new List<GameObject>();
	public static List<GameObject> activeButtons = new List<GameObject>();
	
	public static mnuMain me;
	
	void Awake()
	{
		me = this;
		
		btnSpeed = AddButton("btnSpeed", "icnSpeed1");
		btnDate = AddButton("btnDate", "icnTime");
		btnInfo = AddButton("btnInfo", "icnEye");
		btnStructure = AddButton("btnStructure", "icnPieChart", 0.75f);
		btnStats = AddButton("btnStats", "icnBarChart");
		btnShowAll = AddButton("btnShowAll", "icnOrbits");
		
		mnuMode.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds a hidden button with the given icon and registers it in buttons so that HideButtons
	/// can reach it.
	/// </summary>
	private GameObject AddButton(string name, string spriteName, float iconSize = 1f)
	{
		dfPanel container = GetComponent<dfPanel>();

		GameObject btn = container.AddPrefab(UIManager.me.pfbButton).gameObject;
		dfSprite icon = btn.GetComponentInChildren<dfSprite>();
		icon.SpriteName = spriteName;
		// Workaround to support the differecntly proportioned icons
		if(icon.SpriteInfo.sizeInPixels.x > icon.SpriteInfo.sizeInPixels.y)
		{
			icon.Height *= icon.SpriteInfo.sizeInPixels.y / icon.SpriteInfo.sizeInPixels.x;
		}
		else
		{
			icon.Width *= icon.SpriteInfo.sizeInPixels.x / icon.SpriteInfo.sizeInPixels.y;
		}
		icon.Size *= iconSize;
		btn.name = name;
		btn.SetActive(false);
		
		buttons.Add(btn);
		
		return btn;
	}
	
	public void OnButtonClick(StandardButton sender)
	{
		if(btnDate.Equals(sender.gameObject))
		{
		}
		else if(btnShowAll.Equals(sender.gameObject))
		{
			SolarManager.ShowAll();
		}
		else if(btnSpeed.Equals(sender.gameObject))
		{
			// The callback's result is not checked, so the speed menu toggles whatever the ad
			// outcome.
			NativeAds.ShowInterstitialOnCooldown((result) =>
			{
				mnuSpeed.Toggle();
			});
		}
		else if(btnInfo.Equals(sender.gameObject))
		{
			NativeAds.ShowInterstitialOnCooldown((result) =>
			{
				mnuInfo.Toggle(InfoPage.Description);
			});
		}
		else if(btnStructure.Equals(sender.gameObject))
		{
			NativeAds.ShowInterstitialOnCooldown((result) =>
			{
				mnuInfo.Toggle(InfoPage.Structure);
			});
		}
		else if(btnMode.Equals(sender.gameObject))
		{
			mnuMode.Show(false);
		}
	}
	
	public void OnModeClick(GameObject sender)
	{
		if(btnPlanets.Equals(sender.gameObject))
		{
			UIManager.mode = UIMode.Planets;
		}
		else if(btnMisc.Equals(sender.gameObject))
		{
			UIManager.mode = UIMode.Misc;
		}
		else if(btnSpacecraft.Equals(sender.gameObject))
		{
			UIManager.mode = UIMode.Spacecraft;
		}
		else if(btnFreeFlight.Equals(sender.gameObject))
		{
			UIManager.mode = UIMode.FreeFlight;
		}
		
		// An unmatched sender leaves the mode unchanged, but the mode is still logged.
		NativeAPI.LogView(UIManager.mode.ToString());
	}
	
	public static void HideButtons()
	{
		foreach(GameObject btn in buttons)
		{
			btn.SetActive(false);
		}
		// Clearing activeButtons resets the layout, so the next ShowButtons starts again at x 168.
		activeButtons.Clear();
	}
	
	public static void ShowButtons(List<GameObject> items)
	{
		foreach(GameObject btn in items)
		{
			btn.SetActive(true);
			// Buttons are placed after those already active: with two active, the next one lands
			// at x 168 + 2 * 75 = 318.
			float x = 168 + activeButtons.Count * 75;
			btn.GetComponent<dfControl>().RelativePosition = new Vector3(x, 0, 0);
			activeButtons.Add(btn);
		}
	}
	
	public static void ShowPlanetsButtons()
	{
		HideButtons();
		
		List<GameObject> buttons = new List<GameObject>{
			btnShowAll,
			btnSpeed, 
			btnInfo,
		};

		if(SolarManager.me.objSelected != null)
		{
			Body body = SolarManager.me.objSelected.GetComponent<Body>();
			// Structure is offered only when the composition is longer than ten characters, the
			// same limit mnuInfo uses before showing the Structure page.
			if(body != null && body.composition.Length > 10)
			{
				buttons.Add(btnStructure);
			}
		}

		ShowButtons(buttons);
	}
	
	public static void ShowMiscButtons()
	{
		HideButtons();
		
		List<GameObject> buttons = new List<GameObject>{
			btnShowAll,
			btnSpeed, 
			btnInfo,
		};

		if(SolarManager.me.objSelected != null)
		{
			Body body = SolarManager.me.objSelected.GetComponent<Body>();
			if(body != null && body.composition.Length > 10)
			{
				buttons.Add(btnStructure);
			}
		}

		ShowButtons(buttons);
	}
	
	public static void ShowSpacecraftButtons()
	{
		HideButtons();
		
		List<GameObject> buttons = new List<GameObject>{
			btnInfo,
		};
		ShowButtons(buttons);
		// Spacecraft mode has no speed button, so the speed menu is closed too.
		mnuSpeed.Hide();
	}
	

}
