using UnityEngine;
using System.Collections;
using ScottGarland;

//This Class Handles the Profile Dialougue in Restaurant Lobby
public class UIProfile : MonoBehaviour {

	//Member Attributes
	public UILabel daysPlayedLabel;
	public UILabel totalIncomeLabel;
	public UILabel overAllIncomeLabel;
	public UILabel totalResetCount;
	public UILabel totalAchievementsLabel;

	//Member Functions
	void Start ()
	{
		// Stopping first leaves only one refresh loop running on this object.
		StopCoroutine ("DelayUpdate");
		StartCoroutine ("DelayUpdate");
	}

	//Update is Called Every Frame
	void Update ()
	{
		//Only Update When Application Actually Runs
		if (DataManager.isApplicationPlay)
		{
			//Refresh Total Income & Overall Income
			totalIncomeLabel.text = NumberManager.NumberToText (DataManager.totalMoney.ToString ());
			// The money labels refresh every frame, while the tally below refreshes every half
			// second.
			overAllIncomeLabel.text = NumberManager.NumberToText (DataManager.overAllMoney.ToString ());
		}
	}

	//Function to Delay Informations
	IEnumerator DelayUpdate ()
	{
		//Wait for Some Time
		yield return new WaitForSeconds (0.5f);
		
		//Update Informations Every 0.5 Seconds
		while (true)
		{
			//Temporary Variables
			int trophyCount = 0;
			
			//Loop Through All Businesses
			foreach (var businessData in DataManager.businessDatas)
			{
				//Business Manager Achievement
				if (businessData.Value.hasManagerBreach)
					trophyCount ++;
				
				//Update Business & Investment Achievement
				if (businessData.Value.businessBreach >= 100)
					trophyCount += 2 + businessData.Value.businessBreach / 100;
				else if (businessData.Value.businessBreach >= 50)
					trophyCount += 2;
				else if (businessData.Value.businessBreach >= 25)
					trophyCount += 1;
				if (businessData.Value.investCountBreach >= 100)
					trophyCount += businessData.Value.investCountBreach / 100;
				
				//Check if Business Has Been Unlocked
				if (businessData.Value.isUnlockBreach)
					trophyCount ++;
				
				//Update Permanent Count
				trophyCount += Mathf.FloorToInt (businessData.Value.permanentCount / 50f);
				
				//Wait for Next Frame
				yield return new WaitForEndOfFrame ();
			}
			
			//Newspaper Breach
			if (DataManager.isFirstNewsPaperRead)
				trophyCount ++;
			
			//MatchStick Bonus
			BusinessData business = DataManager.businessDatas [BusinessType.matchStick];
			if (business.hasAllManagerBreach)
				trophyCount ++;
			if (business.isFirstInvest)
				trophyCount ++;
			// Match stick overall breach: 50 gives one trophy, and 100 or more gives 1 + n/100.
			// For example, 250 gives 3.
			int allBusinessBreach = business.AllBusinessBreach;
			if (allBusinessBreach >= 100)
				trophyCount += 1 + allBusinessBreach / 100;
			else if (allBusinessBreach >= 50)
				trophyCount ++;
			
			//Update Reset Count
			if (DataManager.resetBreach > 0)
				trophyCount ++;
			// One trophy for the first reset, plus one per two in the breach. For example, breach
			// 7 gives 1 + 3 = 4.
			trophyCount += DataManager.resetBreach / 2;
			
			//Hours Played Count
			if (DataManager.isPlayedHours)
				trophyCount ++;
			if (DataManager.isValentine)
				trophyCount ++;
			
			//Check for Total Money Moving Too Fast Achievement
			BigInteger breachedCopy = DataManager.totalMoneyBreach;
			// One trophy per thousandfold step from 10^12 upward. For example, 5×10^15 counts
			// twice: at 10^12 and 10^15.
			BigInteger compareValue = new BigInteger ("1000" + "000" + "000" + "000");
			while (breachedCopy >= compareValue)
			{
				//Allocate Achievement
				trophyCount ++;
				
				//Remove Three Zeros
				breachedCopy /= 1000;
			}
			
			//Check for Cash Flowing Achievement
			breachedCopy = DataManager.overAllMoneyBreach;
			compareValue = new BigInteger ("1000" + "000" + "000" + "000");
			while (breachedCopy >= compareValue)
			{
				//Allocate Achievement
				trophyCount ++;
				
				//Remove Three Zeros
				breachedCopy /= 1000;
			}
			
			//Display Information on Labels
			daysPlayedLabel.text = (DataManager.DaysPlayedSinceStart).ToString () + " Days";
			totalResetCount.text = NumberManager.NumberToText (DataManager.resetCount.ToString ());
			// The tally is shown against a fixed total of 920 and also stored in DataManager.
			totalAchievementsLabel.text = NumberManager.NumberToText (trophyCount.ToString () + " / " + 920);
			DataManager.totalAchievement = trophyCount;
			
			//Wait for Some Time
			yield return new WaitForSeconds (0.5f);
		}
	}
}
