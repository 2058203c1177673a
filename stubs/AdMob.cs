// Stand-in for the AdMob plug-in (AndroidAdMobController), not rebuilt: no ad service is reached.
// It raises the events the service would and writes a line where an ad would be shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T current;

	/// <summary>One object per loaded scene, made on first use.</summary>
	public static T instance
	{
		get
		{
			if (current == null || current.destroyed)
			{
				current = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return current;
		}
	}
}

public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner
{
	public readonly int id;
	readonly string place;

	public GoogleMobileAdBanner(int id, string place)
	{
		this.id = id;
		this.place = place;
	}

	public void Show() { Console.WriteLine("ad banner " + id + " shown at " + place); }
	public void Hide() { Console.WriteLine("ad banner " + id + " hidden"); }
	public void Refresh() { Console.WriteLine("ad banner " + id + " refreshed"); }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();
	readonly List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();
	string bannerUnitId;
	string interstitialUnitId;
	readonly List<string> testDevices = new List<string>();

	public void Init(string unitId) { bannerUnitId = unitId; }
	public void SetInterstisialsUnitID(string unitId) { interstitialUnitId = unitId; }
	public void AddTestDevice(string deviceId) { testDevices.Add(deviceId); }

	public void addEventListener(string eventName, Action handler)
	{
		listeners.TryGetValue(eventName, out Action handlers);
		listeners[eventName] = handlers + handler;
	}

	void Dispatch(string eventName)
	{
		if (listeners.TryGetValue(eventName, out Action handlers) && handlers != null)
		{
			handlers();
		}
	}

	public void LoadInterstitialAd()
	{
		Dispatch("on_interstitial_ad_loaded");
	}

	public void ShowInterstitialAd()
	{
		Console.WriteLine("ad interstitial " + interstitialUnitId + " shown");
		Dispatch("on_interstitial_ad_opened");
	}

	public void StartInterstitialAd()
	{
		LoadInterstitialAd();
		ShowInterstitialAd();
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner(banners.Count + 1, anchor + " (" + bannerUnitId + ", test devices " + testDevices.Count + ")");
		banners.Add(banner);
		return banner;
	}

	public void DestroyBanner(int id)
	{
		banners.RemoveAll(banner => banner.id == id);
	}
}
