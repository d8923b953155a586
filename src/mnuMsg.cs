/*
 * Provides a single modal message box that is reused for busy notices, OK-only info, yes/no
 * confirmations and yes/no/cancel prompts. Each public entry point does nothing while the box is
 * already open. Otherwise it calls Show, enables only its own buttons, sets the texts and stores
 * its callbacks in static fields. Show remembers the topmost window, and Hide uses it to decide
 * whether to lower the blocker beneath that window or remove the blocker. A button click hides the
 * box before running the matching callback.
 */
using System;
using PellaVex;
using UnityEngine;

/// <summary>
/// Callback that runs after a dialog button has closed the box.
/// </summary>
public delegate void OnMsgButtonClicked();

public class mnuMsg : CustomWindow
{
	public GameObject btnYes;
	public GameObject btnNo;
	public GameObject btnOK;
	public GameObject btnYNCYes;
	public GameObject btnYNCNo;
	public GameObject btnYNCCancel;
	public GameObject lblText;
	public GameObject lblTitle;
	
	public GameObject btnClose;
	
	/// <summary>
	/// Callbacks persist across dialogs, and each entry point overwrites only the ones for its own
	/// buttons.
	/// </summary>
	static OnMsgButtonClicked onYesClicked;
	static OnMsgButtonClicked onNoClicked;
	static OnMsgButtonClicked onOKClicked;
	static OnMsgButtonClicked onCancelClicked;

	static GameObject topmostWindow;
	
	public static mnuMsg me;
	
	void Awake()
	{
		me = this;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows the title and text with every button hidden; since the close button is hidden too,
	/// Escape does nothing and only a call to Hide closes the box.
	/// </summary>
	public static void Busy(string title, string text, TextAlignment alignment = TextAlignment.Center, float duration = 0)
	{
		// The first open dialog wins, and a later request is dropped rather than queued.
		if(me.gameObject.activeSelf)
		{
			return;
		}
		
		Show();
		
		me.btnYes.SetActive(false);
		me.btnNo.SetActive(false);
		me.btnOK.SetActive(false);
		me.btnYNCYes.SetActive(false);
		me.btnYNCNo.SetActive(false);
		me.btnYNCCancel.SetActive(false);
		me.btnClose.SetActive(false);
		
		me.lblText.GetComponent<dfLabel>().Text = text;
		me.lblTitle.GetComponent<dfLabel>().Text = title;
	}
	
	public static void Info(string title, string text, string lblOK, OnMsgButtonClicked onOKClicked = null)
	{
		if(me.gameObject.activeSelf)
		{
			return;
		}
		
		Show();
		
		me.btnYes.SetActive(false);
		me.btnNo.SetActive(false);
		me.btnYNCYes.SetActive(false);
		me.btnYNCNo.SetActive(false);
		me.btnYNCCancel.SetActive(false);
		me.btnClose.SetActive(false);

		me.btnOK.SetActive(true);
		me.btnOK.GetComponentInChildren<dfLabel>().Text = lblOK;
		
		me.lblText.GetComponent<dfLabel>().Text = text;
		me.lblTitle.GetComponent<dfLabel>().Text = title;
		
		mnuMsg.onOKClicked = onOKClicked;
	}
	
	public static void Confirm(string title, string text, string lblYes, OnMsgButtonClicked onYesClicked, 
		string lblNo, OnMsgButtonClicked onNoClicked = null, bool allowClose = false)
	{
		if(me.gameObject.activeSelf)
		{
			return;
		}
		
		Show();
		
		me.btnOK.SetActive(false);
		me.btnYNCYes.SetActive(false);
		me.btnYNCNo.SetActive(false);
		me.btnYNCCancel.SetActive(false);
		// allowClose shows the close button, which also enables Escape in Update.
		me.btnClose.SetActive(allowClose);
		
		me.btnYes.SetActive(true);
		me.btnNo.SetActive(true);
		me.btnYes.GetComponentInChildren<dfLabel>().Text = lblYes;
		me.btnNo.GetComponentInChildren<dfLabel>().Text = lblNo;
		
		me.lblText.GetComponent<dfLabel>().Text = text;
		me.lblTitle.GetComponent<dfLabel>().Text = title;

		mnuMsg.onYesClicked = onYesClicked;
		mnuMsg.onNoClicked = onNoClicked;
	}
	
	public static void YesNoCancel(string title, string text, 
		string lblYes, OnMsgButtonClicked onYesClicked, 
		string lblNo, OnMsgButtonClicked onNoClicked,
		string lblCancel, OnMsgButtonClicked onCancelClicked = null)
	{
		if(me.gameObject.activeSelf)
		{
			return;
		}
		
		Show();
		
		me.btnOK.SetActive(false);
		me.btnYes.SetActive(false);
		me.btnNo.SetActive(false);
		me.btnClose.SetActive(false);
		
		me.btnYNCYes.SetActive(true);
		me.btnYNCNo.SetActive(true);
		me.btnYNCCancel.SetActive(true);	
		me.btnYNCYes.GetComponentInChildren<dfLabel>().Text = lblYes;
		me.btnYNCNo.GetComponentInChildren<dfLabel>().Text = lblNo;
		me.btnYNCCancel.GetComponentInChildren<dfLabel>().Text = lblCancel;
		
		me.lblText.GetComponent<dfLabel>().Text = text;
		me.lblTitle.GetComponent<dfLabel>().Text = title;
		
		mnuMsg.onYesClicked = onYesClicked;
		mnuMsg.onNoClicked = onNoClicked;
		mnuMsg.onCancelClicked = onCancelClicked;
	}
	
	public static void Show()
	{
		// Captured before blocking so that Hide can put back the window that was on top before the
		// box opened.
		topmostWindow = UIManager.GetTopmostActiveWindow();
		
		pnlBlocker.Block();
		me.gameObject.SetActive(true);
		me.GetComponent<dfPanel>().BringToFront();
	}
	
	public static void Hide()
	{
		if(topmostWindow != null)
		{
			dfPanel panel = topmostWindow.GetComponent<dfPanel>();
			// Places the blocker one step below that window, so that window sits just above the
			// blocker again.
			pnlBlocker.me.GetComponent<dfPanel>().ZOrder = panel.ZOrder-1;
		}
		else
		{
			pnlBlocker.Unblock();
		}
		me.gameObject.SetActive(false);
	}
	
	public void OnButtonClick(StandardButton sender)
	{
		// Hiding first lets a callback open a new dialog, because the already-open check then sees
		// the box as inactive.
		Hide();
		
		if(btnYes.Equals(sender.gameObject) || btnYNCYes.Equals(sender.gameObject))
		{
			if(onYesClicked != null) onYesClicked();
		}
		else if(btnNo.Equals(sender.gameObject) || btnYNCNo.Equals(sender.gameObject))
		{
			if(onNoClicked != null) onNoClicked();
		}
		else if(btnOK.Equals(sender.gameObject))
		{
			if(onOKClicked != null) onOKClicked();
		}
		else if(btnYNCCancel.Equals(sender.gameObject))
		{
			if(onCancelClicked != null) onCancelClicked();
		}
	}

	public override void Translate()
	{
		foreach(GameObject tItem in labels)
		{
			// Without a selected font nothing changes; only label fonts and atlases are updated
			// here, not label text.
			if(UIManager.me.selectedFont == null) return;
			dfLabel label = tItem.GetComponent<dfLabel>();
			if(label != null)
			{
				label.Font = UIManager.me.selectedFont;
				label.Atlas = UIManager.me.selectedFont.Atlas;
				
			}
		}
	}
	
	public void Update()
	{
		// Escape does what the close button does, and only while that button is shown.
		if(Input.GetKeyUp(KeyCode.Escape) && btnClose.activeSelf)
		{
			// Escape applies only while the box is above the blocker.
			if(pnlBlocker.me.GetComponent<dfPanel>().ZOrder < me.GetComponent<dfPanel>().ZOrder)
			{
				Hide();
			}
		}
	}
	
}
