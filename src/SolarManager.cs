using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using PellaVex;
using UnityEngine;

/// <summary>
/// Loads the bodies of the scene from the data file, runs the simulated clock, moves the bodies each frame and
/// navigates the camera between them.
/// </summary>
public class SolarManager : MonoBehaviour
{
	public static SolarManager me;
	public static List<Body> bodies = new List<Body>();
	public static bool isReady;
	public static bool isFlareVisible;
	public static bool isOrbitRingsVisible = true;
	public static SimSpeed simSpeed = SimSpeed.Realtime;
	public static double simFrameSecs;
	public static DateTime simDate = DateTime.UtcNow;
	public static float planetScale = 1f;
	public static float solScale = 5f;
	public static float orbitScale = 10f;
	
	public GameObject objSelected;
	public Body objSol;
	public string startBody = "earth";
	public Mesh meshGeosphereSurface10;
	public Mesh meshGeosphereSurface10Half;
	public Mesh meshGeosphereSurface3;
	public Mesh meshGeosphereSurface3Half;
	
	public static double simJulianDate { get { return simDate.ToOADate() + 2415018.5; } }
	
	void Awake()
	{
		me = this;
	}
	
	void Start()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>("bodies").text);
		
		bodies = FindObjectsOfType<Body>().ToList();
		foreach(Body body in bodies)
		{
			XmlNode node = doc.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(n => n.Name == "body" && n.GetAttribute("name") == body.name);
			if(node != null) body.ReadXML(node);
		}
		objSol = FindBody("sol");
		
		foreach(Body body in bodies) body.Init();
		foreach(Body body in bodies) body.AfterInit();
		SpacecraftManager.Load(doc);
		
		Settings.Apply(true);
		NavigateToBody(startBody);
		isReady = true;
	}
	
	void Update()
	{
		if(!isReady) return;
		
		simFrameSecs = Time.deltaTime * (int)simSpeed;
		simDate = simDate.AddSeconds(simFrameSecs);
		foreach(Body body in bodies)
		{
			body.DoUpdate();
			body.UpdatePosition();
			body.UpdateLOD();
			body.UpdateLabel();
		}
	}
	
	public static Body FindBody(string name)
	{
		return bodies.Find(b => b.name == name);
	}
	
	public static bool NavigateToBody(string name)
	{
		Body body = FindBody(name);
		if(body == null) return false;
		NavigateTo(body.gameObject, false);
		return true;
	}
	
	/// <summary>
	/// Selects the body (or spacecraft) of the object and sends the camera to it, at its zoom or, with showAll,
	/// far enough out to show the whole system.
	/// </summary>
	public static void NavigateTo(GameObject obj, bool showAll)
	{
		Spacecraft craft = obj.GetComponentInParent<Spacecraft>();
		if(craft != null)
		{
			SpacecraftManager.NavigateTo(craft.name);
			return;
		}
		Body body = obj.GetComponentInParent<Body>();
		if(body == null) return;
		Select(body.gameObject, showAll ? bodies.Max(b => b.distance) * 1.2f : body.zoomTarget, body.mode);
	}
	
	/// <summary>
	/// Selects the object, sends the camera to it at that zoom, sets the mode (which rebuilds the menus) and
	/// updates the info text.
	/// </summary>
	public static void Select(GameObject obj, float zoom, UIMode mode)
	{
		me.objSelected = obj;
		OrbitCam.me.camDstObject = obj;
		OrbitCam.me.zoom = zoom;
		ShowPrimaryBodyOrbitRings(true);
		UIManager.mode = mode;
		mnuInfo.UpdateText();
	}
	
	public static void ShowAll()
	{
		NavigateTo(me.objSol.gameObject, true);
	}
	
	public static void ShowPrimaryBodyOrbitRings(bool show)
	{
		isOrbitRingsVisible = show;
	}
	
	public static void OnSwipe(Gesture gesture)
	{
		OrbitCam.me.Turn(gesture.deltaPosition);
	}
}
