/*
 * Shows the preferences window over the blocker and writes each click on one of four toggle
 * buttons back into Settings, saving and applying before the check marks are refreshed; the
 * language and close buttons return before that shared step.
 */
using PellaVex;
using UnityEngine;

/// <summary>
/// The preferences window: each toggle is saved and applied at once; its check mark shows the setting.
/// </summary>
public class mnuSettings : CustomWindow
{
	public GameObject btnShowFPS;
	public GameObject btnShowTags;
	public GameObject btnLowRes;
	public GameObject btnEnglishInfo;
	public GameObject btnLanguage;
	public GameObject btnClose;
	public dfSprite chkShowFPS;
	public dfSprite chkShowTags;
	public dfSprite chkLowRes;
	public dfSprite chkEnglishInfo;
	
	public static mnuSettings me;
	
	void Awake()
	{
		me = this;
		// Starts hidden once me is set, so Show, which reads me, works only after Awake has run.
		gameObject.SetActive(false);
	}
	
	public static void Show()
	{
		me.UpdateChecks();
		me.gameObject.SetActive(true);
		pnlBlocker.Block();
		me.GetComponent<dfPanel>().BringToFront();
	}
	
	void UpdateChecks()
	{
		chkShowFPS.IsVisible = Settings.me.showFPS;
		chkShowTags.IsVisible = Settings.me.showTags;
		chkLowRes.IsVisible = Settings.me.isLowRes;
		chkEnglishInfo.IsVisible = Settings.me.englishInfo;
	}
	
	public void OnButtonClick(StandardButton sender)
	{
		if(btnShowFPS.Equals(sender.gameObject)) Settings.me.showFPS = !Settings.me.showFPS;
		else if(btnShowTags.Equals(sender.gameObject)) Settings.me.showTags = !Settings.me.showTags;
		else if(btnLowRes.Equals(sender.gameObject)) Settings.me.isLowRes = !Settings.me.isLowRes;
		else if(btnEnglishInfo.Equals(sender.gameObject)) Settings.me.englishInfo = !Settings.me.englishInfo;
		else if(btnLanguage.Equals(sender.gameObject))
		{
			// Returns early so that opening the language window saves and applies nothing.
			mnuLanguage.Show(gameObject);
			return;
		}
		else if(btnClose.Equals(sender.gameObject))
		{
			gameObject.SetActive(false);
			pnlBlocker.Unblock();
			return;
		}
		
		// Also reached when the sender matches none of the buttons, in which case the unchanged
		// settings are saved and applied again.
		Settings.Save();
		Settings.Apply(false);
		UpdateChecks();
	}
}
