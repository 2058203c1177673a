/*
 * Awards achievements by testing shared DataManager state and reporting each hit through
 * EventManager.RunAchievement. Start checks the date once per saved flag; FixedUpdate re-tests
 * play time, business counts and money on every physics step, and saved flags and breach values
 * keep awards from repeating.
 */
using UnityEngine;
using System;
using ScottGarland;

public class AchievementManager : MonoBehaviour
{
	void Start()
	{
		if (DateTime.Today.Month == 2)
		{
			if (DateTime.Today.Day == 14 && DataManager.isValentine == false)
			{
				DataManager.isValentine = true;
				EventManager.RunAchievement(AchievementType.iLoveYouJem, BusinessType.none, 1);
			}
		}
	}

	void FixedUpdate()
	{
		// timeSinceLevelLoad restarts with each scene load, so the hour has to be reached within
		// one session.
		if (Time.timeSinceLevelLoad >= 3600f && DataManager.isPlayedHours == false)
		{
			DataManager.isPlayedHours = true;
			EventManager.RunAchievement(AchievementType.dobroGratitude, BusinessType.none, 1);
		}

		int leastBusinessCount = int.MaxValue;
		BusinessData leastBusiness = new BusinessData();
		foreach (var businessData in DataManager.businessDatas)
		{
			if (businessData.Value.businessCount < leastBusinessCount)
			{
				leastBusinessCount = businessData.Value.businessCount;
				leastBusiness = businessData.Value;
			}
		}
		// Only the business with the smallest businessCount gets AllBusinessCount, and only that
		// business is tested for the businessSameCount award below.
		leastBusiness.AllBusinessCount = leastBusinessCount;

		foreach (var businessData in DataManager.businessDatas)
		{
			if (businessData.Value.IsBusinessBreached)
			{
				EventManager.RunAchievement(AchievementType.businessCount, businessData.Key, businessData.Value.businessBreach);
			}
		}
		if (leastBusiness.IsAllBusinessBreached)
		{
			EventManager.RunAchievement(AchievementType.businessSameCount, BusinessType.none, leastBusiness.AllBusinessBreach);
		}

		string totalMoneySize = DataManager.totalMoney.ToString();
		// Thirteen or more digits means at least 10^12. If totalMoneyBreach is 10^12, the award
		// fires once money reaches 10^15 and the breach rises to 10^15, so the next award needs
		// 10^18. At most one step happens per physics tick.
		if (totalMoneySize.Length >= 13 && DataManager.totalMoney >= DataManager.totalMoneyBreach * 1000)
		{
			DataManager.totalMoneyBreach *= 1000;
			EventManager.RunAchievement(AchievementType.totalMoney, BusinessType.none, 0);
		}
		string overAllMoneySize = DataManager.overAllMoney.ToString();
		if (overAllMoneySize.Length >= 13 && DataManager.overAllMoney >= DataManager.overAllMoneyBreach * 1000)
		{
			DataManager.overAllMoneyBreach *= 1000;
			EventManager.RunAchievement(AchievementType.overAllMoney, BusinessType.none, 0);
		}
	}
}
