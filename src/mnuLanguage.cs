/*
 * Presents a modal list of supported languages and applies the chosen one to the saved settings.
 * The list is built on the first Show and kept after that. Hide either brings back the window that
 * opened the list or removes the blocker.
 */
using System;
using System.Collections.Generic;
using PellaVex;
using UnityEngine;

public class mnuLanguage : CustomWindow
{
	public GameObject pfbLanguageItem;
	public dfScrollPanel pnlScroll;
	public bool isReady;
	
	public List<LanguageItem> languageItems = new List<LanguageItem>();
	public static mnuLanguage me;
	
	protected static GameObject source;
	
	void Awake()
	{
		me = this;
		gameObject.SetActive(false);
	}

	public override void OnTranslate()
	{
		
	}
	
	public static void Show(GameObject source = null)
	{
		mnuLanguage.source = source;
		if(me.languageItems.Count == 0)
		{
			// Each language is switched to briefly to read its own font and spoken name. A
			// language is skipped when its font is empty or equals the literal marker text.
			foreach(string lang in Language.languages)
			{
				if(Settings.supportedLanguages.Contains(lang.ToUpper()))
				{
					Language.SwitchLanguage(lang);
					string font = Language.Get("languagefont");
					if(font != string.Empty && font != "#!#languagefont#!#")
					{
						GameObject item = ((dfScrollPanel)me.pnlScroll).AddPrefab(me.pfbLanguageItem).gameObject;
						LanguageItem langItem = item.GetComponent<LanguageItem>();
					
						me.languageItems.Add(langItem);
						langItem.Set(lang, Language.Get("languagespoken"), font);
					}
				}
			}
			// Restores the saved language after the scan.
			Language.SwitchLanguage(Settings.me.language);
		}
		
		me.gameObject.SetActive(true);
		
		pnlBlocker.Block();
		me.GetComponent<dfPanel>().BringToFront();
	}
	
	public static void Hide()
	{
		me.gameObject.SetActive(false);
		
		// When the list was opened from another window, the blocker stays and that window is
		// brought back to the front.
		if(mnuLanguage.source != null)
		{
			mnuLanguage.source.GetComponent<dfPanel>().BringToFront();
			mnuLanguage.source = null;
		}
		else
		{
			pnlBlocker.Unblock();
		}
	}
	
	public void OnLanguageClick(LanguageItem item)
	{
		PellaVex.NativeAPI.LogView("mnuLanguage: " + item.code);
		Hide();
		Settings.me.language = item.code;
		Settings.Save();
		Settings.Apply(false);
	}
}
