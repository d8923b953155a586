using UnityEngine;

/// <summary>
/// The ship of free flight: it takes the camera from the orbit camera while flying and gives it back after.
/// </summary>
public class Spaceship : MonoBehaviour
{
	public static Spaceship me;
	
	void Awake()
	{
		me = this;
	}
	
	public static void EnableFlightMode(bool isActive)
	{
		Transform cam = OrbitCam.me.cam.transform;
		OrbitCam.me.enabled = !isActive;
		if(isActive)
		{
			me.transform.position = cam.position;
			me.transform.rotation = cam.rotation;
			cam.parent = me.transform;
		}
		else
		{
			cam.parent = null;
		}
	}
}
