using System;
using UnityEngine;

/// <summary>
/// A button: a click plays the button sound, then runs the action it was given, or else tells its window.
/// </summary>
public class StandardButton : MonoBehaviour
{
	public string id;
	public Action<StandardButton> action;

	void OnClick()
	{
		UIManager.DoButtonClick();
		if(action != null)
		{
			action(this);
		}
		else
		{
			SendMessageUpwards("OnButtonClick", this);
		}
	}
}
