/*
 * Keeps one static blocking panel that starts hidden; Block shows it in front of other panels, and
 * Unblock hides it.
 */
using UnityEngine;

public class pnlBlocker : MonoBehaviour {
	
	public static pnlBlocker me;

	private void Awake() 
	{
		me = this;
		Unblock();
	}

	public static void Block() 
	{
		me.gameObject.SetActive(true);
		me.GetComponent<dfPanel>().BringToFront();
	}

	public static void Unblock() 
	{
		me.gameObject.SetActive(false);
	}
}
