/*
 * Holds a public flightMode flag, and Awake stores the instance in the static me.
 */
using UnityEngine;

public class HolidayManager : MonoBehaviour
{
	public bool flightMode;
	
	public static HolidayManager me;
	
	void Awake()
	{
		me = this;
	}
}
