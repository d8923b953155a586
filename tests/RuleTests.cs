/*
 * Calls the program's classes directly in the test process. The tests cover orbit positions from
 * elements or from a circle, reading a body from XML, and AfterInit placing moons. A second class
 * runs the whole Program.Run with the version switched to Full. Both classes are in the in-process
 * collection, so xUnit runs them one after the other, because SolarManager.bodies, NativeAPI and
 * the console are shared statics. SolarManager.bodies is never cleared here, so every test body
 * needs a name of its own.
 */
using System;
using System.IO;
using System.Xml;
using PellaVex;
using UnityEngine;
using Xunit;

/// <summary>The program's own rules, called in this process; one collection, as the engine's state is shared.</summary>
[Collection("in-process")]
public class RuleTests
{
	/// <summary>
	/// Built once, when the class first loads; every body without a given parent hangs under this
	/// deactivated object.
	/// </summary>
	static GameObject root = Inactive();

	static GameObject Inactive()
	{
		GameObject g = new GameObject("tests");
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Gives the body empty stats from a bare stats element, so fields a test does not set keep
	/// their defaults. It also adds the body to SolarManager.bodies, the list the tests rely on
	/// when they pass calcPlanetCoords a body name.
	/// </summary>
	static Body NewBody(string name, BodyType type, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = (parent ?? root).transform;
		Body body = g.AddComponent<Body>();
		body.type = type;
		body.stats = new Body.BodyStats(Xml("<stats/>"));
		SolarManager.bodies.Add(body);
		return body;
	}

	/// <summary>
	/// Returns the root element, the node form that BodyStats and ReadXML take.
	/// </summary>
	static XmlNode Xml(string text)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(text);
		return doc.DocumentElement;
	}

	[Fact]
	public void OrbitMathFollowsElementsOrCircle()
	{
		Body earth = NewBody("orbit-earth", BodyType.Planet);
		earth.data = new Body.BodyData(new DateTime(1990, 1, 1), 1.00004, 99.403308, 102.768413, 0.016713, 1, 0, 0, false);
		// At J2000, earth must lie between 70 × 0.9832 = 68.82 and 70 × 1.0168 = 71.18 from the
		// origin, a band just wider than the 0.016713 passed as the fifth element. It must also
		// lie in the y = 0 plane.
		UnityEngine.Vector3 now = OrbitMath.calcPlanetCoords(OrbitMath.J2000, earth.name, 70f);
		UnityEngine.Vector3 half = OrbitMath.calcPlanetCoords(OrbitMath.J2000 + 182.6, earth.name, 70f);
		Assert.InRange(now.magnitude, 70 * (1 - 0.0168), 70 * (1 + 0.0168));
		Assert.Equal(0f, now.y, 3);
		// After 182.6 days, the two positions must point almost opposite ways. A dot product in
		// the x-z plane below −0.9 times both lengths means an angle of more than about 154
		// degrees.
		Assert.True(now.x * half.x + now.z * half.z < -0.9f * now.magnitude * half.magnitude);
		// The DateTime overload must give the same point for the moment J2000 names as the
		// day-number overload.
		Assert.Equal(now.ToString(), OrbitMath.calcPlanetCoords(new DateTime(2000, 1, 1, 12, 0, 0), earth.name, 70f).ToString());

		// An asteroid with no orbital data and a 100-day year moves on a circle of the given
		// radius. At J2000 it sits on +x at (5, 0, 0); a quarter year, 25 days, later it sits on
		// +z at (0, 0, 5).
		Body rock = NewBody("orbit-rock", BodyType.Asteroid);
		rock.stats.year = 100f;
		Assert.Equal("(5.00, 0.00, 0.00)", OrbitMath.calcPlanetCoords(OrbitMath.J2000, rock.name, 5f).ToString());
		Assert.Equal("(0.00, 0.00, 5.00)", OrbitMath.calcPlanetCoords(OrbitMath.J2000 + 25, rock.name, 5f).ToString());
	}

	[Fact]
	public void ReadXmlDefaultsMissingValuesAndKeepsTypeWhenUnknown()
	{
		// The XML gives an unknown type, a parent, radius and day values, a year with only a
		// visible flag, a model with only a distance, a description and a layer without a colour.
		Body body = NewBody("xml-body", BodyType.Moon);
		body.ReadXML(Xml("<body type='nebula' caption='Xml' parent='sol'><stats><radius value='2'/><day value='3'/><year visible='true'/></stats>"
			+ "<model distance='50'/><description>Text</description><layers><layer caption='Core' width='40'/></layers></body>"));
		// The unknown type keeps the type NewBody set. A year without a value reads 0 but keeps
		// its visible flag. Missing values give false, 0, a green channel of 1 and an empty layer
		// colour.
		Assert.Equal(BodyType.Moon, body.type);
		Assert.Equal("sol", body.parentName);
		Assert.Equal(2f, body.stats.radius);
		Assert.Equal(0f, body.stats.year);
		Assert.True(body.stats.isYearVisible);
		Assert.False(body.stats.isTidallyLocked);
		Assert.Equal(0f, body.model.minDist);
		Assert.Equal(1f, body.model.colour.g);
		Assert.Equal("Text", body.description);
		Assert.Equal(string.Empty, body.layers[0].colour);

		// With no stats or model element, the lower-case type star is still read as Star, but the
		// description stays empty.
		Body broken = NewBody("xml-broken", BodyType.Planet);
		broken.ReadXML(Xml("<body type='star'><description>Lost</description></body>"));
		Assert.Equal(BodyType.Star, broken.type);
		Assert.Equal(string.Empty, broken.description);
	}

	[Fact]
	public void AfterInitSpreadsMoonsFromZoomTargetAndTiltsTheirAxes()
	{
		// Moon a starts at distance 2 and moon b at 1, under a planet with zoom target 4, zoom max
		// 6 and tilt 10.
		Body planet = NewBody("rule-planet", BodyType.Planet);
		planet.zoomTarget = 4f;
		planet.zoomMax = 6f;
		planet.stats.tilt = 10f;
		foreach (string name in new[] { "rule-moon-a", "rule-moon-b" })
		{
			Body moon = NewBody(name, BodyType.Moon, planet.gameObject);
			moon.parentName = planet.name;
			moon.distance = name.EndsWith("a") ? 2f : 1f;
			moon.objAxis = new GameObject(name + " axis");
		}
		planet.AfterInit();
		// AfterInit orders the children by distance, putting b before a, and rescales them. b, at
		// 1, ends at 4; a, at 2, ends at 8, beyond the zoomMax of 6. The test checks only the
		// outer moon's axis for the planet's 10-degree tilt.
		Assert.Equal(new[] { "rule-moon-b", "rule-moon-a" }, planet.objChildren.ConvertAll(b => b.name));
		Assert.Equal(4f, planet.objChildren[0].distance);
		Assert.Equal(8f, planet.objChildren[1].distance);
		Assert.Equal(10f, planet.objChildren[1].objAxis.transform.eulerAngles.x, 3);
		// A moon's own AfterInit links it back to the planet as objParent.
		planet.objChildren[0].AfterInit();
		Assert.Same(planet, planet.objChildren[0].objParent);

		// luna only hangs under earth's object, with no parentName and no axis, yet it still moves
		// from 1 to 3, earth's zoom target.
		Body earth = NewBody("rule-earth", BodyType.Planet);
		earth.zoomTarget = 3f;
		Body luna = NewBody("luna", BodyType.Moon, earth.gameObject);
		luna.distance = 1f;
		earth.AfterInit();
		Assert.Equal(3f, luna.distance);
	}
}

/// <summary>The full version, set by this test's own call while the start runs in this process.</summary>
[Collection("in-process")]
public class FullVersionTests
{
	/// <summary>
	/// Feeds Program.Run one line at a time and builds each line only when it is asked for, so a
	/// step can act on state the run has set up by then. Returns null once the steps run out.
	/// </summary>
	class Script : TextReader
	{
		public Func<string>[] steps;
		int next;
		public override string ReadLine() { return next < steps.Length ? steps[next++]() : null; }
	}

	[Fact]
	public void FullVersionUnlocksSpacecraftCalendarAndTurnsAdsOff()
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Output is captured for the assertions and restored in finally, even if the run throws.
		Console.SetOut(output);
		try
		{
			// The switch to Full happens while the third line is read, after two seconds and the
			// language pick, by which time NativeAPI.me must exist; UpdateUnlocks then applies the
			// new version.
			Program.Run(new Script { steps = new Func<string>[] {
				() => "wait 2", () => "click EN",
				() => { NativeAPI.me.versionType = NativeAPIVersionType.Full; return "call UIManager.UpdateUnlocks"; },
				() => "click btnSpeed", () => "click btnCalendar", () => "screen", () => "click btnMode", () => "click btnSpacecraft", () => "screen" } });
		}
		finally
		{
			Console.SetOut(console);
		}
		string text = output.ToString();
		Assert.DoesNotContain("ad: interstitial", text);
		Assert.DoesNotContain("Exception", text);
		// Only the first screen, the text before the first labels: line, is searched for the speed
		// window with its calendar button and date panel.
		Assert.Contains("  btnCalendar", Start.Window(text.Substring(0, text.IndexOf("labels:")), "mnuSpeed"));
		Assert.Contains("  pnlDate", Start.Window(text.Substring(0, text.IndexOf("labels:")), "mnuSpeed"));
		Assert.DoesNotContain("  btnUnlock", Start.Window(text, "mnuControl"));
		// The full version lists all three spacecraft and shows no unlock button.
		Assert.Equal(new[] { "hubble", "curiosity", "cassini" }, Start.Targets(text));
	}
}
