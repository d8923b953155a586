// Stand-in for the phone platform's bridge and services (namespace PellaVex) that this product cannot have:
// the device, analytics (written to the log), the news feed and more-apps server (here the XML files named by
// NATIVEAPI_FEED and NATIVEAPI_MOREAPPS; absent means empty), the store target (NATIVEAPI_TARGET) and ads.
// The version always answers unpaid (Free); only a test's own call may set another.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace PellaVex
{
	public enum NativeAPITarget { GooglePlay, Amazon, Squaggle }

	public enum NativeAPIVersionType { Free, Full }

	public class SpaceFeedEntry
	{
		public string title, text, link;
	}

	public class SpaceFeed
	{
		public List<SpaceFeedEntry> feedData = new List<SpaceFeedEntry>();
		public bool isReady;
	}

	public class MoreApps_App
	{
		public string id, name, url;
		public Dictionary<string, string> description = new Dictionary<string, string>();
	}

	public class MoreApps
	{
		public List<MoreApps_App> apps = new List<MoreApps_App>();
		public MoreApps_App FindById(string id) { return apps.Find(a => a.id == id); }
	}

	public static class BundleInfo
	{
		public static string bundleIdentifier = "com.example.SolarViewer";
	}

	public class NativeAPI
	{
		public static NativeAPI me;
		public static bool isReady;
		public static event Action onReady;
		public static SpaceFeed spaceFeed = new SpaceFeed();
		public static MoreApps moreApps = new MoreApps();
		public static string urlSpaceTwitter = "http://twitter.example/space";

		public NativeAPITarget target;
		public bool isNewInstall;
		public NativeAPIVersionType versionType = NativeAPIVersionType.Free;

		/// <summary>The device is ready at once: a new install when no preferences were saved.</summary>
		public static void Init()
		{
			me = new NativeAPI();
			Enum.TryParse(Environment.GetEnvironmentVariable("NATIVEAPI_TARGET"), true, out me.target);
			me.isNewInstall = !PlayerPrefs.IsSaved;
			foreach (XmlElement item in Read("NATIVEAPI_FEED"))
			{
				spaceFeed.feedData.Add(new SpaceFeedEntry { title = item.GetAttribute("title"), link = item.GetAttribute("link"), text = item.InnerText.Trim() });
			}
			spaceFeed.isReady = true;
			isReady = true;
			if (onReady != null) onReady();
		}

		// The elements under the root of the XML file that the variable names.
		static IEnumerable<XmlElement> Read(string variable)
		{
			string file = Environment.GetEnvironmentVariable(variable);
			if (string.IsNullOrEmpty(file) || !File.Exists(file)) return new XmlElement[0];
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			return doc.DocumentElement.ChildNodes.OfType<XmlElement>();
		}

		public static void UpdateMoreApps()
		{
			moreApps = new MoreApps();
			foreach (XmlElement app in Read("NATIVEAPI_MOREAPPS"))
			{
				MoreApps_App a = new MoreApps_App { id = app.GetAttribute("id"), name = app.GetAttribute("name"), url = app.GetAttribute("url") };
				foreach (XmlElement d in app.GetElementsByTagName("description")) a.description[d.GetAttribute("lang")] = d.InnerText.Trim();
				moreApps.apps.Add(a);
			}
		}

		public static void LogView(string view) { Debug.Log("view: " + view); }
		public static void LogDebug(string message) { Debug.Log(message); }
		public static void LogClick(string what, string source) { Debug.Log("click: " + what + " from " + source); }
		public static void LogClickQuit(string source) { Debug.Log("click: quit from " + source); }
		public static void RateApp(string source) { Application.OpenURL("market://details?id=" + BundleInfo.bundleIdentifier); }
		public static void ShareApp(string title, string source, string message, string language) { Console.WriteLine("share: " + message); }
	}

	public enum NativeAdsResult { Shown, Skipped }

	/// <summary>Ads: a banner, and interstitials at most once a cooldown, each reporting its result.</summary>
	public static class NativeAds
	{
		public static bool isReady;
		public static event Action onInterstitialShown;
		public static event Action onInterstitialDismissed;
		public static float cooldown = 60f;
		static bool adsEnabled = true, isCached;
		static float lastShown = -1000f;

		public static void Init(Action onReady)
		{
			isReady = true;
			if (onReady != null) onReady();
		}

		public static void CacheInterstitial() { isCached = true; }

		public static void SetAdsEnabled(bool enabled) { adsEnabled = enabled; }

		public static void ShowBanner() { if (adsEnabled) Debug.Log("ad: banner"); }

		public static void ShowInterstitialOnCooldown(Action<NativeAdsResult> onResult)
		{
			if (adsEnabled && isCached && Time.time - lastShown >= cooldown)
			{
				lastShown = Time.time;
				if (onInterstitialShown != null) onInterstitialShown();
				Debug.Log("ad: interstitial");
				if (onInterstitialDismissed != null) onInterstitialDismissed();
				onResult(NativeAdsResult.Shown);
			}
			else
			{
				onResult(NativeAdsResult.Skipped);
			}
		}
	}
}
