using System;
using System.Collections.Generic;
using PellaVex;
using UnityEngine;

/// <summary>
/// A list of wide buttons. Init prepares a number of them from a prefab, which AddButton fills in turn and Clear
/// hides again; more are made when needed.
/// </summary>
public class PopupMenu : MonoBehaviour
{
	public List<GameObject> buttons = new List<GameObject>();
	
	GameObject prefab;
	Vector3 offset;
	int used;
	
	public bool IsOpen { get { return gameObject.activeSelf; } }
	
	public void Init(GameObject prefab, int count, Vector3 offset)
	{
		this.prefab = prefab;
		this.offset = offset;
		for(int i = 0; i < count; i++)
		{
			NewButton();
		}
	}
	
	GameObject NewButton()
	{
		GameObject btn = GetComponent<dfControl>().AddPrefab(prefab).gameObject;
		btn.GetComponent<dfControl>().RelativePosition = offset * buttons.Count;
		btn.SetActive(false);
		buttons.Add(btn);
		return btn;
	}
	
	public void AddButton(string caption, string icon, Action<StandardButton> action, string id)
	{
		GameObject btn = used < buttons.Count ? buttons[used] : NewButton();
		used++;
		
		// The labels are named by the id, which is their translation key.
		WidePopup popup = btn.GetComponent<WidePopup>();
		popup.labelNormal.Text = popup.labelLowRes.Text = caption;
		popup.labelNormal.name = popup.labelLowRes.name = id;
		popup.icon.SpriteName = icon;
		popup.SetLowRes(Settings.me.isLowRes);
		
		StandardButton button = btn.GetComponent<StandardButton>();
		button.id = id;
		button.action = action;
		btn.name = id;
		btn.SetActive(true);
	}
	
	public void Clear()
	{
		foreach(GameObject btn in buttons)
		{
			btn.SetActive(false);
		}
		used = 0;
	}
	
	// The toolkit here has no popup animation, so the menu shows at once either way.
	public void Show(bool animate)
	{
		gameObject.SetActive(true);
		GetComponent<dfControl>().BringToFront();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	// Buttons not in use keep their prefab names, which are no translation keys.
	public void Translate()
	{
		foreach(GameObject btn in buttons)
		{
			if(btn.activeSelf) btn.GetComponent<WidePopup>().Translate();
		}
	}
	
	// Buttons without an action (the mode popup's) report the choice to the window above; a choice closes the menu.
	public void OnButtonClick(StandardButton sender)
	{
		SendMessageUpwards("OnModeClick", sender.gameObject);
		Hide();
	}
}
