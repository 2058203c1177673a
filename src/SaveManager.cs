/*
 * Saves the money values every half second, keeps the screen from sleeping, and tracks focus
 * changes so time away can be paid out as income on return.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SaveManager : MonoBehaviour
{
	public UIIncomePopUp uiIncomePopUp;

	void Start()
	{
		StopCoroutine("RunAutoSave");
		StartCoroutine("RunAutoSave");
		Screen.sleepTimeout = SleepTimeout.NeverSleep; //Turn off screenlock
	}
	
	IEnumerator RunAutoSave()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			EventManager.RunGameRetry("AutoSave");
			DataManager.SaveCurrentMoney();
			DataManager.SaveTotalMoney();
			DataManager.SaveOverAllMoney();
			DataManager.SaveOverAllMoneyBreach();
		}
	}

	void OnApplicationFocus(bool isPlay)
	{
		// Repeats LoadManager.Awake's offline-income steps. A true focus event while
		// isApplicationPlay is already true falls to the else branch and records lastTimeLog as
		// well.
		if (isPlay == true && DataManager.isApplicationPlay == false) //in case that application plays again
		{
			DataManager.currentTimeLog = System.DateTime.Now;
			int hours = DataManager.HoursOut;
			int minutes = DataManager.MinutesOut;
			float seconds = DataManager.SecondsOut;
			
			ScottGarland.BigInteger money = DataManager.UpdateMoneys(); //calculating!
			
			uiIncomePopUp.NotifyLastIncome(money, hours, minutes, seconds);
			
			DataManager.AlignMultiplier();
		}
		else //in case that application finished
		{
			DataManager.lastTimeLog = System.DateTime.Now;
			DataManager.SaveLastTimeLog();
		}
		DataManager.isApplicationPlay = isPlay;
	}

	void OnApplicationQuit()
	{
		// Runs only while isApplicationPlay is false, as after a lost-focus event. The steps match
		// AdsManager.Quitting without the call to Application.Quit.
		if (DataManager.isApplicationPlay == false)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting; //Turn on screenlock
			DataManager.lastTimeLog = System.DateTime.Now;
			DataManager.SaveAllData();
			ES2.Save<bool>(!SoundManager.IsMusicMuted(), "BGM");
			ES2.Save<bool>(!SoundManager.IsSFXMuted(), "SFX");
		}
	}
}
