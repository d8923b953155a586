/*
 * Hide deactivates the splash object through me, which Awake sets first.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
	public static Splash me;
	
	void Awake()
	{
		me = this;
	}
	
	public static void Hide()
	{
		me.gameObject.SetActive(false);
	}
}
