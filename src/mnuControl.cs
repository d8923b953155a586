using UnityEngine;

/// <summary>
/// The control toolbar: the options menu and the unlock button.
/// </summary>
public class mnuControl : CustomWindow
{
	public GameObject btnOptions;
	public GameObject btnUnlock;
	
	public static mnuControl me;
	
	void Awake()
	{
		me = this;
	}
	
	// The options menu belongs to this toolbar.
	public override void OnTranslate()
	{
		UIManager.me.menuOptions.Translate();
	}
	
	public void OnButtonClick(StandardButton sender)
	{
		if(btnOptions.Equals(sender.gameObject))
		{
			UIManager.me.menuOptions.Show(false);
		}
		else if(btnUnlock.Equals(sender.gameObject))
		{
			UIManager.OnUnlockSpacecraftClicked(sender);
		}
	}
}
