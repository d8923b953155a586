using System;
using UnityEngine;

/// <summary>
/// The speed panel: each speed button carries its SimSpeed as id; txtSpeed shows the speed and the date panel the
/// simulated date.
/// </summary>
public class mnuSpeed : CustomWindow
{
	public GameObject btnCalendar;
	public GameObject pnlDate;
	public dfLabel txtSpeed;
	public dfLabel txtDate;
	
	public static mnuSpeed me;
	
	void Awake()
	{
		me = this;
		gameObject.SetActive(false);
	}
	
	public static void Toggle()
	{
		if(me.gameObject.activeSelf)
		{
			Hide();
		}
		else
		{
			me.gameObject.SetActive(true);
			me.GetComponent<dfPanel>().BringToFront();
		}
	}
	
	public static void Hide()
	{
		me.gameObject.SetActive(false);
	}
	
	public void OnButtonClick(StandardButton sender)
	{
		SimSpeed speed;
		if(Enum.TryParse(sender.id, out speed))
		{
			SolarManager.simSpeed = speed;
		}
	}
	
	void Update()
	{
		txtSpeed.Text = UIManager.Translate(SolarManager.simSpeed.ToString().ToLower());
		txtDate.Text = SolarManager.simDate.ToString("yyyy-MM-dd HH:mm");
	}
}
