using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Attribute readers for the data classes; a missing attribute gives the default.
/// </summary>
public class XMLData
{
	public static float ReadFloat(XmlAttribute attribute, float defaultValue)
	{
		return attribute == null ? defaultValue : float.Parse(attribute.Value, CultureInfo.InvariantCulture);
	}
	
	public static string ReadString(XmlAttribute attribute)
	{
		return attribute == null ? string.Empty : attribute.Value;
	}
	
	public static bool ReadBool(XmlAttribute attribute, bool defaultValue)
	{
		return attribute == null ? defaultValue : bool.Parse(attribute.Value);
	}
	
	// A colour is one of UIManager's named colours or a hex code; missing is white.
	public static Color ReadColour(XmlAttribute attribute)
	{
		if(attribute == null) return Color.white;
		Color colour;
		return UIManager.colours.TryGetValue(attribute.Value, out colour) ? colour : UIManager.ParseColour(attribute.Value);
	}
}
