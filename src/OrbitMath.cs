using System;
using UnityEngine;

/// <summary>
/// Positions of the bodies on their orbits around their parents.
/// </summary>
public static class OrbitMath
{
	public const double J2000 = 2451545.0;
	
	public static Vector3 calcPlanetCoords(DateTime date, string name, float distance)
	{
		return calcPlanetCoords(date.ToOADate() + 2415018.5, name, distance);
	}
	
	/// <summary>
	/// The body's position at the julian date from its orbital elements (Body.data), its semi-major axis scaled
	/// to distance. A body without elements moves on a circle of that radius with period stats.year (days).
	/// </summary>
	public static Vector3 calcPlanetCoords(double julianDate, string name, float distance)
	{
		Body body = SolarManager.FindBody(name);
		Body.BodyData d = body.data;
		if(!d.isInitialised)
		{
			double angle = 2 * Math.PI * (julianDate - J2000) / body.stats.year;
			return new Vector3((float)Math.Cos(angle) * distance, 0f, (float)Math.Sin(angle) * distance);
		}
		
		// Mean anomaly, then the true anomaly by the equation of the centre.
		double days = julianDate - (d.epoch.ToOADate() + 2415018.5);
		double meanAnomaly = Rad(360.0 / 365.242191 * days / d.period + d.epochLong - d.periLong);
		double trueAnomaly = meanAnomaly + 2 * d.ecc * Math.Sin(meanAnomaly);
		double radius = d.semiMajAxis * (1 - d.ecc * d.ecc) / (1 + d.ecc * Math.Cos(trueAnomaly)) * distance / d.semiMajAxis;
		
		// Heliocentric longitude and latitude from the node and inclination.
		double node = Rad(d.ascNode);
		double fromNode = trueAnomaly + Rad(d.periLong) - node;
		double latitude = Math.Asin(Math.Sin(fromNode) * Math.Sin(Rad(d.inc)));
		double longitude = Math.Atan2(Math.Sin(fromNode) * Math.Cos(Rad(d.inc)), Math.Cos(fromNode)) + node;
		
		return new Vector3((float)(radius * Math.Cos(latitude) * Math.Cos(longitude)), (float)(radius * Math.Sin(latitude)), (float)(radius * Math.Cos(latitude) * Math.Sin(longitude)));
	}
	
	static double Rad(double degrees)
	{
		return degrees * Math.PI / 180.0;
	}
}
