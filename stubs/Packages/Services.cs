// Plain stand-ins for the services the game calls, with no network: analytics, Unity Ads, AdMob interstitials and the phone's native popup.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>The names of the events sent, in order.</summary>
		public static List<string> events = new List<string>();
		public static void CustomEvent(string customEventName) { events.Add(customEventName); }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>Every placement is ready, and each ad is watched to the end.</summary>
	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return true; }
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ad shown: " + placementId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	/// <summary>Loads at once; Show opens and closes the ad, which is then used up.</summary>
	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdOpening, OnAdClosed, OnAdFailedToLoad;

		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}

/// <summary>The phone's native popup: it logs its title and message.</summary>
public class MobileNativeMessage
{
	public MobileNativeMessage(string title, string message) { Debug.Log(title + ": " + message); }
}
