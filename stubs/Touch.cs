// Stand-in for the touch library (EasyTouch): the gesture events that the program subscribes to, raised by
// the start for its click, tap and swipe commands.
using UnityEngine;

public class Gesture
{
	public GameObject pickObject;
	public Vector2 deltaPosition;
}

public static class EasyTouch
{
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void SimpleTapHandler(Gesture gesture);
	public delegate void DragHandler(Gesture gesture);
	public delegate void SwipeHandler(Gesture gesture);

	public static event TouchDownHandler On_TouchDown;
	public static event SimpleTapHandler On_SimpleTap;
	public static event DragHandler On_Drag;
	public static event SwipeHandler On_Swipe;

	public static void TouchDown(Gesture gesture) { if (On_TouchDown != null) On_TouchDown(gesture); }
	public static void SimpleTap(Gesture gesture) { if (On_SimpleTap != null) On_SimpleTap(gesture); }
	public static void Swipe(Gesture gesture) { if (On_Swipe != null) On_Swipe(gesture); }
}
