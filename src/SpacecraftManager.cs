using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

/// <summary>
/// The spacecraft of the scene, read from the bodies data file; navigating to one selects it in Spacecraft mode.
/// </summary>
public static class SpacecraftManager
{
	public static List<Spacecraft> spacecraft = new List<Spacecraft>();
	
	public static void Load(XmlDocument doc)
	{
		Spacecraft[] objects = Object.FindObjectsOfType<Spacecraft>();
		foreach(XmlElement node in doc.DocumentElement.GetElementsByTagName("spacecraft"))
		{
			Spacecraft craft = objects.FirstOrDefault(c => c.name == node.GetAttribute("name"));
			if(craft == null) continue;
			craft.caption = node.GetAttribute("caption");
			craft.description = node["description"].InnerText.Trim();
			Body body = SolarManager.FindBody(node.GetAttribute("body"));
			if(body != null) body.nearbySpacecraft.Add(craft);
			spacecraft.Add(craft);
		}
	}
	
	public static void NavigateTo(string id)
	{
		Spacecraft craft = spacecraft.Find(c => c.name == id);
		if(craft != null) SolarManager.Select(craft.gameObject, craft.zoom, UIMode.Spacecraft);
	}
}
