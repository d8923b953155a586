using PellaVex;
using UnityEngine;

/// <summary>
/// The list of the maker's other apps from the more-apps server, each a link with its description in the
/// current language; closing raises the window it was opened from again.
/// </summary>
public class mnuMoreApps : CustomWindow
{
	public GameObject btnClose;
	public dfRichTextLabel txtApps;
	
	public static mnuMoreApps me;
	
	static GameObject source;
	
	void Awake()
	{
		me = this;
		txtApps.LinkClicked += OnLinkClicked;
		gameObject.SetActive(false);
	}
	
	public static void Show(GameObject source)
	{
		mnuMoreApps.source = source;
		string text = string.Empty;
		foreach(MoreApps_App app in NativeAPI.moreApps.apps)
		{
			string description;
			app.description.TryGetValue(Settings.me.language.ToLower(), out description);
			text += "<p><a href='" + app.url + "'>" + app.name + "</a> " + description + "</p>";
		}
		me.txtApps.Text = text;
		
		me.gameObject.SetActive(true);
		pnlBlocker.Block();
		me.GetComponent<dfPanel>().BringToFront();
	}
	
	public void OnButtonClick(StandardButton sender)
	{
		if(btnClose.Equals(sender.gameObject))
		{
			gameObject.SetActive(false);
			if(source != null)
			{
				source.GetComponent<dfPanel>().BringToFront();
				source = null;
			}
			else
			{
				pnlBlocker.Unblock();
			}
		}
	}
	
	void OnLinkClicked(dfRichTextLabel sender, dfMarkupTagAnchor tag)
	{
		Application.OpenURL(tag.HRef);
	}
}
