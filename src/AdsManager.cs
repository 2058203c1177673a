/*
 * Sets up a banner and an interstitial ad, and makes quitting wait for the interstitial when one
 * is loaded. Start registers three ad callbacks and starts a delayed coroutine, and the callbacks
 * keep isInterstisialsAdReady in step with the ad's state. ShowInterstitialBeforeQuitting either
 * shows the ad, whose open callback then runs Quitting, or runs Quitting straight away.
 */
using UnityEngine;
using System.Collections;

public class AdsManager : MonoBehaviour
{
	private GoogleMobileAdBanner banner1;
	private bool isInterstisialsAdReady = false;
	private bool isQuitting = false;

	void Start()
	{
		SA_Singleton<AndroidAdMobController>.instance.Init("YOUR_ADMOB_BANNER_UNIT_ID"); //banner
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID("YOUR_ADMOB_INTERSTITIAL_UNIT_ID"); //interstitial
		SA_Singleton<AndroidAdMobController>.instance.AddTestDevice("0123456789ABCDEF");//for testing

		SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
		SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_failed_loading", OnInterstitialLoadFailed);
		SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);

		// StopCoroutine and StartCoroutine find the method by its name as a string, so renaming
		// DelayStartIAd means changing both strings.
		StopCoroutine("DelayStartIAd");
		StartCoroutine("DelayStartIAd");
	}

	IEnumerator DelayStartIAd()
	{
		// The banner appears 10 seconds after Start, and the interstitial is requested 60 seconds
		// after that, 70 seconds in all. A quit before then finds no ad ready and exits directly.
		yield return new WaitForSeconds(10f);

		CreateBannerUpperCenter();

		//reload interstitial.
		yield return new WaitForSeconds(60f);
		LoadInterstitialAd();
	}

	public void ShowInterstitialBeforeQuitting()
	{
		// Once quitting has begun, isQuitting turns every later call into a no-op, so repeated
		// calls cannot show the ad twice or save twice.
		if (isQuitting == false)
		{
			isQuitting = true;
			if (isInterstisialsAdReady == true)
			{
				ShowInterstitialAd();
			}
			else
			{
				Quitting();
			}
		}
	}

	void Quitting()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting; //Turn on screenlock
		DataManager.lastTimeLog = System.DateTime.Now;
		DataManager.SaveAllData();
		// Stores whether music and effects are on, which is the inverse of their muted state.
		ES2.Save<bool>(!SoundManager.IsMusicMuted(), "BGM");
		ES2.Save<bool>(!SoundManager.IsSFXMuted(), "SFX");
		Application.Quit();
	}

	#region Interstisials Banner

	void StartInterstitialAd()
	{
		SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
	}

	void LoadInterstitialAd()
	{
		if (isInterstisialsAdReady == false)
		{
			SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
		}
	}

	void ShowInterstitialAd()
	{
		SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
	}

	void OnInterstisialsLoaded()
	{
		isInterstisialsAdReady = true;
	}

	void OnInterstitialLoadFailed()
	{
		isInterstisialsAdReady = false;
	}

	void OnInterstisialsOpen()
	{
		isInterstisialsAdReady = false;
		Quitting();
	}

	#endregion

	#region Native Banner

	public void CreateBannerUpperCenter()
	{
		banner1 = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
		B1Show();
	}

	/// <summary>
	/// The B1 helpers check banner1 because it stays null until CreateBannerUpperCenter runs after
	/// the start delay.
	/// </summary>
	void B1Hide()
	{
		if (banner1 != null)
		{
			banner1.Hide();
		}
	}

	void B1Show()
	{
		if (banner1 != null)
		{
			banner1.Show();
		}
	}

	void B1Refresh()
	{
		if (banner1 != null)
		{
			banner1.Refresh();
		}
	}

	void B1Destroy()
	{
		SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(banner1.id);
		banner1 = null;
	}

	#endregion
}
