/*
 * Manages a slide-in side panel that shows text for the selected planet or spacecraft, with a
 * Description page and a Structure page. Visibility follows the saved showInfo setting. Show saves
 * that setting, and Apply compares it with the current state and plays the show or hide tween.
 * Static flags block new transitions until a tween finishes and until Start has run. SetLowRes
 * recomputes the tween endpoints and panel width for the layout mode. UpdateText rebuilds the rich
 * text from the current selection, UI mode, language and page.
 */
using System;
using PellaVex;
using UnityEngine;

public enum InfoPage { Current, Description, Structure }

public class mnuInfo : CustomWindow
{
	public string wikipediaURL;
	public string licenseURL;
	public dfLabel lblTitle;
	public GameObject btnHide;
	public dfRichTextLabel txtText;
	public GameObject btnWikipedia;
	static dfTweenVector3 twnShow;
	static dfTweenVector3 twnHide;
	public static bool isReady;
	
	private static bool isVisible = true;
	static bool isTweening;
	
	static Vector3 hrPos;
	static Vector3 lrPos;
	
	static InfoPage _page = InfoPage.Description;
	public static InfoPage page { 
		get{ return _page; } 
		// Setting the same page does nothing; switching to any page but Description also drops the
		// simulation speed to real time.
		set{ 
			if(value != _page)
			{
				_page = value;
				if(_page != InfoPage.Description)
				{
					SolarManager.simSpeed = SimSpeed.Realtime;
				}
			}
		} 
	}

	public static mnuInfo me;
	
	void Awake()
	{
		me = this;
		dfTweenVector3[] tweens = transform.GetComponentsInChildren<dfTweenVector3>();
		foreach(dfTweenVector3 tween in tweens)
		{
			// Only the tween named Show becomes twnShow; every other child tween is stored in
			// twnHide, and the last one found wins.
			if(tween.TweenName == "Show")
			{
				twnShow = tween;
			}
			else
			{
				twnHide = tween;
			}
		}
		// Both tweens clear isTweening when they finish, which lets Apply and Show run again.
		twnShow.TweenCompleted += OnTweenCompleted;
		twnHide.TweenCompleted += OnTweenCompleted;
		
		txtText.LinkClicked += OnLinkClicked;
	}

	void Start()
	{
		// In high res the panel is 450 wide against the right screen edge; in low res it starts
		// 175 from the left.
		hrPos = new Vector3(me.GetComponent<dfControl>().GUIManager.GetScreenSize().x-450, 84, 0);
		lrPos = new Vector3(175, 84, 0);
		
		// isReady is set before SetLowRes because the Apply at the end of SetLowRes returns early
		// while isReady is false.
		isReady = true;
		SetLowRes(PellaVex.Settings.me.isLowRes);
	}
	
	
	public void OnButtonClick(StandardButton sender)
	{
		if(btnWikipedia.Equals(sender.gameObject))
		{
			Application.OpenURL(wikipediaURL);
		}
	}
	
	static void VerifyLanguage()
	{
		foreach(Body body in SolarManager.bodies)
		{
			if(Settings.me.wikipedia[body.name] == null)
			{
				Debug.Log("No language defined for " + body.name);
			}
		}
		foreach(Spacecraft sc in SpacecraftManager.spacecraft)
		{
			if(Settings.me.wikipedia[sc.name] == null)
			{
				Debug.Log("No language defined for " + sc.name);
			}
		}
	}
	
	public static void UpdateText()
	{	
		if(SolarManager.me.objSelected != null)
		{
			if(UIManager.mode == UIMode.Planets || UIManager.mode == UIMode.Misc)
			{
				Body bodySelected = SolarManager.me.objSelected.GetComponent<Body>();
				me.lblTitle.Text = Language.Get(bodySelected.name);
				me.lblTitle.name = bodySelected.name;
			
				string data = string.Empty;
				string description = bodySelected.description;
				me.wikipediaURL = Settings.me.wikipedia[bodySelected.name].url;
				// In any language other than English, unless English info is forced, the localized
				// text from the wikipedia settings plus a license link replaces the description,
				// and the Structure page is not used.
				if(Settings.me.language.ToLower() != LanguageCode.EN.ToString().ToLower() && !Settings.me.englishInfo)
				{
					description = Settings.me.wikipedia[bodySelected.name].description.Trim() + 
						"<br><br>" +
						"<a style='color: #b7ebf8' href='" + Language.Get("cclicense") + "'>" +
						Language.Get("wikipediacopyright") + 
						"</a>";
				}
				else if(page == InfoPage.Structure)
				{
					// A composition of ten characters or fewer counts as missing. With an
					// 8-character composition, the page falls back to Description and the plain
					// description is shown.
					if(bodySelected.composition.Length > 10)
					{
						description = bodySelected.composition;
						data = "<h4><p align='center'>Composition</p></h4>";
					}
					else
					{
						page = InfoPage.Description;
					}
				}
				
				if(description == string.Empty)
				{
					description = bodySelected.description;
				}
			
				// Each non-empty line becomes one justified paragraph, and blank lines are
				// dropped.
				string[] lines = description.Split(new string[] {"\n", "\r\n"}, StringSplitOptions.RemoveEmptyEntries);
				foreach(string line in lines)
				{
					data += "<p style='text-align:justify;'>" + line + "</p>";
				}
				
				me.txtText.Text = data;
			}
			else if(UIManager.mode == UIMode.Spacecraft)
			{
				Spacecraft spacecraftSelected = SolarManager.me.objSelected.GetComponent<Spacecraft>();
				me.lblTitle.Text = Language.Get(spacecraftSelected.name);

				string data = string.Empty;
				string description = spacecraftSelected.description;
				me.wikipediaURL = Settings.me.wikipedia[spacecraftSelected.name].url;
				if(Settings.me.language.ToLower() != LanguageCode.EN.ToString().ToLower() && !Settings.me.englishInfo)
				{
					description = Settings.me.wikipedia[spacecraftSelected.name].description.Trim() +
						"<br><br>" +
						"<a style='color: #b7ebf8' href='" + Language.Get("cclicense") + "'>" +
						Language.Get("wikipediacopyright") + 
						"</a>";
				}
				
				if(description == string.Empty)
				{
					description = spacecraftSelected.description;
				}
				
				string[] lines = description.Split(new string[] {"\n", "\r\n"}, StringSplitOptions.RemoveEmptyEntries);
				foreach(string line in lines)
				{
					data += "<p style='text-align:justify;'>" + line + "</p>";
				}
				
				me.txtText.Text = data;
			}
			else
			{
				me.txtText.Text = string.Empty;
			}
		}
		else
		{
			me.txtText.Text = string.Empty;
		}
	}
	
	public void OnLinkClicked(dfRichTextLabel sender, dfMarkupTagAnchor tag)
	{
		// Every link in the text opens licenseURL, whatever its href.
		Application.OpenURL(licenseURL);
	}
	
	public static void Show(bool show)
	{
		if(show)
		{
			// The speed menu is hidden whenever show is true, even if the call then returns early
			// because a tween is running.
			mnuSpeed.Hide();
		}
		
		if(isTweening || !isReady) return;
		
		Settings.me.showInfo = show;
		Settings.Save();
		Apply();
	}
	
	public static void Apply()
	{
		if(isTweening || !isReady) return;

		// Nothing happens when the panel already matches the setting. isVisible starts true, so a
		// saved false hides the panel on the first Apply.
		if((isVisible && PellaVex.Settings.me.showInfo) || (!isVisible && !PellaVex.Settings.me.showInfo))
		{
			return;
		}
		
		if(Settings.me.showInfo)
		{
			ShowPanel();
		}
		else
		{
			HidePanel();
		}
	}
	
	private static void ShowPanel()
	{
		isVisible = true;
		isTweening = true;
		me.GetComponent<dfPanel>().BringToFront();
		// Stop and Reset restart the tween from its start value even if it was midway.
		twnShow.Stop();
		twnShow.Reset();
		twnShow.Play();
	}
	
	private static void HidePanel()
	{
		if(isTweening || !isReady) return;
		isVisible = false;
		isTweening = true;
		twnHide.Stop();
		twnHide.Reset();
		twnHide.Play();
	}
	
	public static void Toggle(InfoPage page = InfoPage.Current)
	{
		// Asking for the current page toggles visibility. Asking for another page switches the
		// content and opens the panel only if it is hidden, so it never closes it.
		if(page == InfoPage.Current || page == mnuInfo.page)
		{
			Show(!Settings.me.showInfo);
		}
		else
		{
			mnuInfo.page = page;
			UpdateText();
			if(!isVisible)
			{
				Show(!Settings.me.showInfo);
			}
		}
	}
	
	public static void OnTweenCompleted(dfTweenPlayableBase tween)
	{
		isTweening = false;
	}
	
	public static void SetLowRes(bool set)
	{		
		if(set)
		{
			twnHide.StartValue = lrPos;
			// In low res the panel stretches from x 175 to the right screen edge.
			me.GetComponent<dfPanel>().Width = me.GetComponent<dfControl>().GUIManager.GetScreenSize().x - lrPos.x;
			me.txtText.GetComponent<dfRichTextLabel>().textScale = 1.5f;
		}
		else
		{
			twnHide.StartValue = hrPos;
			me.GetComponent<dfPanel>().Width = 450;
			me.txtText.GetComponent<dfRichTextLabel>().textScale = 1f;
		}
		
		// The hidden position is one pixel past the right screen edge, and the show tween runs the
		// hide path in reverse.
		twnHide.EndValue = new Vector3(me.GetComponent<dfControl>().GUIManager.GetScreenSize().x + 1, hrPos.y, 0);
		twnShow.StartValue = twnHide.EndValue;
		twnShow.EndValue = twnHide.StartValue;
		
		// Apply moves the panel only if its visibility must change; the new endpoints take effect
		// on the next tween.
		Apply();
	}
}
