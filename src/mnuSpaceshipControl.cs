using UnityEngine;

/// <summary>
/// The free flight panel; its exit button and Escape leave flight.
/// </summary>
public class mnuSpaceshipControl : CustomWindow
{
	public GameObject btnExit;
	
	public static mnuSpaceshipControl me;
	
	void Awake()
	{
		me = this;
		gameObject.SetActive(false);
	}
	
	public static void Show()
	{
		me.gameObject.SetActive(true);
	}
	
	public static void Hide()
	{
		me.gameObject.SetActive(false);
	}
	
	public void OnButtonClick(StandardButton sender)
	{
		if(btnExit.Equals(sender.gameObject))
		{
			UIManager.ExitFlightMode();
		}
	}
	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			UIManager.ExitFlightMode();
		}
	}
}
