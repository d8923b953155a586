using UnityEngine;

/// <summary>
/// The camera orbiting its axis object: the axis follows the destination object, the camera keeps the zoom
/// distance from it and looks at it; swipes turn it around the axis.
/// </summary>
public class OrbitCam : MonoBehaviour
{
	public Camera cam;
	public GameObject camDstObject;
	public GameObject camAxis;
	public float zoom = 100f;
	public float speed = 0.2f;	// share of the remaining way covered each frame
	
	float yaw;
	float pitch = 20f;
	float distance = 100f;
	
	public static OrbitCam me;
	
	void Awake()
	{
		me = this;
	}
	
	void Update()
	{
		if(camDstObject != null)
		{
			camAxis.transform.position = Vector3.Lerp(camAxis.transform.position, camDstObject.transform.position, speed);
		}
		distance = Mathf.Lerp(distance, zoom, speed);
		camAxis.transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
		cam.transform.position = camAxis.transform.position + camAxis.transform.rotation * new Vector3(0f, 0f, -distance);
		cam.transform.LookAt(camAxis.transform);
	}
	
	public void Turn(Vector2 delta)
	{
		yaw += delta.x * 0.1f;
		pitch = Mathf.Clamp(pitch - delta.y * 0.1f, -80f, 80f);
	}
}
