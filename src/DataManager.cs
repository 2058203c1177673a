/*
 * Holds the game's shared progress in static fields and stores it through ES2 under string keys.
 * Big money values are kept as decimal strings, timestamps as DateTime.ToBinary numbers in string
 * form, and each business's fields under "name/field" keys built by BusinessTypeToString.
 * LoadAllData reads every key and writes a default for any key not yet stored; LoadBusinessDatas
 * rebuilds the businessDatas dictionary that the other methods index by BusinessType. UpdateMoneys
 * credits earnings for the gap between lastTimeLog and currentTimeLog, which is never assigned
 * here and must be set by a caller first. A bounded stack of GameState values tracks screen
 * navigation, and SaveResettedGameData clears per-run progress while keeping lifetime totals.
 */
using System;
using System.Collections.Generic;
using ScottGarland;
using UnityEngine;

public static class DataManager
{
	/// <summary>
	/// Spendable balance. UpdateMoneys adds offline earnings to it and to totalMoney and
	/// overAllMoney; SaveResettedGameData zeroes it and totalMoney but leaves overAllMoney.
	/// </summary>
	public static BigInteger currentMoney = new BigInteger();
	public static BigInteger totalMoney = new BigInteger();
	/// <summary>
	/// Both Breach money totals are held at or above 1000000000000 by their save methods, and
	/// default to that value when loaded from a save that lacks them.
	/// </summary>
	public static BigInteger totalMoneyBreach = new BigInteger();
	public static BigInteger overAllMoney = new BigInteger();
	public static BigInteger overAllMoneyBreach = new BigInteger();

	/// <summary>
	/// Every Out and Played property measures from this value. It must be updated before
	/// UpdateMoneys runs or those properties are read.
	/// </summary>
	public static DateTime currentTimeLog = new DateTime();
	/// <summary>
	/// Loaded from disk and then set to now by UpdateMoneys; the span from it to currentTimeLog is
	/// the away time.
	/// </summary>
	public static DateTime lastTimeLog = new DateTime();
	public static DateTime firstTimeLog = new DateTime();
	/// <summary>
	/// Day anchor for the news step in UpdateMoneys. SaveAllData and SaveLastNewsTimeLog write the
	/// current time for this key on disk, but the field itself only changes on load.
	/// </summary>
	public static DateTime lastNewsTimeLog = new DateTime();

	public static int resetCount = 0;
	public static int resetBreach = 0;
	public static int totalAchievement = 0;

	/// <summary>
	/// Passed to UpgradeCost in IsBusinessUpgradable.
	/// </summary>
	public static int upgradeMultiplier = 1;
	public static int investmentMax = 200;
	
	
	public static bool isPlayedHours = false;
	public static bool isValentine = false;
	public static bool isNewsPaperRead = false;
	public static bool isFirstNewsPaperRead = false;
	/// <summary>
	/// Starts true. LoadIsFirstGame keeps it true when no key exists but writes false to disk, so
	/// only the first load of a fresh save reports a first game.
	/// </summary>
	public static bool isFirstGame = true;
	public static bool isApplicationPlay = true;
	/// <summary>
	/// Filled with one entry per named business by LoadBusinessDatas. Most methods index it
	/// directly, so a business without an entry throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<BusinessType, BusinessData> businessDatas = new Dictionary<BusinessType, BusinessData>();
	/// <summary>
	/// Navigation history used as a stack with the newest entry last; AddGameState keeps it to at
	/// most 20 entries.
	/// </summary>
	public static List<GameState> gameStates = new List<GameState>();

	/// <summary>
	/// A cost equal to the balance counts as upgradable because the test is &lt;=.
	/// </summary>
	public static bool IsBusinessUpgradable(BusinessType business)
	{
		if (businessDatas[business].UpgradeCost(upgradeMultiplier) <= currentMoney)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The reference is the smallest businessCount, so every business gains one for each 100 units
	/// that all of them own. Integer division by 100 drops any remainder.
	/// </summary>
	public static void AlignMultiplier()
	{
		// Starting at int.MaxValue lets the first entry always replace it. For example, counts of
		// 250, 120 and 340 leave 120, and 120 / 100 gives every business an alignMultiplier of 1.
		// With an empty dictionary neither loop runs.
		int alignedMultiplierReference = int.MaxValue;

		foreach (KeyValuePair<BusinessType, BusinessData> pair in businessDatas)
		{
			if (pair.Value.businessCount <= alignedMultiplierReference)
			{
				alignedMultiplierReference = pair.Value.businessCount;
			}
		}

		foreach (KeyValuePair<BusinessType, BusinessData> pair in businessDatas)
		{
			pair.Value.alignMultiplier = alignedMultiplierReference / 100;
		}
	}

	/// <summary>
	/// Credits earnings for time away and returns the amount credited, which is zero when
	/// SecondsOut is not positive. Only businesses with a manager earn. The away time is cut to one
	/// week, then split into a news step covering whole days since the last news day and a general
	/// step for the rest. Each step turns seconds into whole income cycles and carries the partial
	/// cycle in currentTime. The balances are then raised, and lastTimeLog is set to now and saved.
	/// </summary>
	public static BigInteger UpdateMoneys()
	{
		float secondsOut = SecondsOut;
		BigInteger awayMoney = new BigInteger();

		if (secondsOut > 0)
		{
			// Beyond seven whole days the away time becomes 604800 seconds, one week. At seven
			// days or fewer the true seconds stand.
			if (DaysOut > 7)
			{
				secondsOut = 604800;
			}
			
			// The news step runs only once more than one whole day has passed since firstTimeLog.
			if (DaysPlayedSinceStart > 1)
			{
				// Both dates are pinned to 7:00 so subDays counts calendar days whatever the times
				// of day. A news log at 23:00 on one day and a check at 6:00 the next still give
				// subDays 1.
				DateTime today = new DateTime(currentTimeLog.Year, currentTimeLog.Month, currentTimeLog.Day, 7, 0, 0);
				DateTime lastNewsDay = new DateTime(lastNewsTimeLog.Year, lastNewsTimeLog.Month, lastNewsTimeLog.Day, 7, 0, 0);
				
				int subDays = (today - lastNewsDay).Days;
				
				if (subDays >= 1)
				{
					// The paid span starts the day after the last news day. For last news on day D
					// and today D+3, it runs from 7:00 on D+1 to 7:00 on D+3, which is 172800
					// seconds.
					DateTime dayAfterLastNews = lastNewsDay.AddDays(1);
					float inGameSeconds = (float)(today - dayAfterLastNews).TotalSeconds;
					// This step pays no more than the (capped) seconds away.
					if (inGameSeconds > secondsOut)
					{
						inGameSeconds = secondsOut;
					}
					
					// Seconds paid in this step are taken off the general offline time, so the
					// same seconds are not paid twice.
					secondsOut = secondsOut - inGameSeconds;
					
					foreach (KeyValuePair<BusinessType, BusinessData> pair in businessDatas)
					{
						if (pair.Value.hasManager)
						{
							float incomeTimerReference = pair.Value.IncomeTimer;

							// The timer is floored at Time.deltaTime so a zero or tiny IncomeTimer
							// cannot make the division below blow up.
							if (incomeTimerReference < Time.deltaTime)
							{
								incomeTimerReference = Time.deltaTime;
							}
							
							// Same cycle arithmetic as the general step below, applied to the news
							// span; the worked example there applies here too.
							float barDelta = (Mathf.Abs(inGameSeconds - pair.Value.currentTime)) / incomeTimerReference;

							int availableTurn = Mathf.FloorToInt(barDelta);
							float availableDelta = barDelta - availableTurn;

							awayMoney += pair.Value.IncomeValue * availableTurn;
							// currentTime keeps the leftover fraction in seconds, so the general
							// step below starts from it.
							pair.Value.currentTime = availableDelta * incomeTimerReference;
						}
                        
                        // newsBonus is cleared for every business, with or without a manager. It
                        // is cleared after that business's payout here and before the general
                        // step, and it is saved at once.
                        pair.Value.newsBonus = 0;
                        SaveBusinessNewsBonus(pair.Key);
					}
				}
			}
			
			// Pays the away time left after any news step, using the same cycle arithmetic.
			foreach (KeyValuePair<BusinessType, BusinessData> pair in businessDatas)
			{
				if (pair.Value.hasManager)
				{
					float incomeTimerReference = pair.Value.IncomeTimer;

					if (incomeTimerReference < Time.deltaTime)
					{
						incomeTimerReference = Time.deltaTime;
					}
					
					// For IncomeTimer 2, currentTime 0.5 and 10 seconds away, |10 - 0.5| / 2 =
					// 4.75, which gives 4 payouts of IncomeValue and a leftover 0.75 cycle.
					float barDelta = (Mathf.Abs(secondsOut - pair.Value.currentTime)) / incomeTimerReference;
					
					int availableTurn = Mathf.FloorToInt(barDelta);
					float availableDelta = barDelta - availableTurn;

					awayMoney += pair.Value.IncomeValue * availableTurn;
					// In that example, 0.75 * 2 leaves currentTime at 1.5 seconds.
					pair.Value.currentTime = availableDelta * incomeTimerReference;
				}
			}
		}

		currentMoney += awayMoney;
		totalMoney += awayMoney;
		overAllMoney += awayMoney;

		// The in-memory stamp and the saved one come from two separate DateTime.Now reads.
		lastTimeLog = DateTime.Now;
		SaveLastTimeLog();

		return awayMoney;
	}

	/// <summary>
	/// Whole days since firstTimeLog. TimeSpan.Days truncates, so 47 hours gives 1.
	/// </summary>
	public static int DaysPlayedSinceStart
	{
		get
		{
			return (currentTimeLog - firstTimeLog).Days;
		}
	}

	/// <summary>
	/// DaysPlayed and DaysOut compute the same value, measured from lastTimeLog.
	/// </summary>
	public static int DaysPlayed
	{
		get
		{
			return (currentTimeLog - lastTimeLog).Days;
		}
	}

	public static int DaysOut
	{
		get
		{
			return (currentTimeLog - lastTimeLog).Days;
		}
	}

	/// <summary>
	/// Negative when currentTimeLog is earlier than lastTimeLog; UpdateMoneys pays nothing in that
	/// case.
	/// </summary>
	public static float SecondsOut
	{
		get
		{
			return (float)(currentTimeLog - lastTimeLog).TotalSeconds;
		}
	}

	/// <summary>
	/// Floored through float, so 90 minutes away gives 1.
	/// </summary>
	public static int HoursOut
	{
		get
		{
			return Mathf.FloorToInt((float)(currentTimeLog - lastTimeLog).TotalHours);
		}
	}

	public static int MinutesOut
	{
		get
		{
			return Mathf.FloorToInt((float)(currentTimeLog - lastTimeLog).TotalMinutes);
		}
	}

	/// <summary>
	/// Pushes the state. When a 21st entry arrives, the oldest is dropped, so the latest 20 are
	/// kept.
	/// </summary>
	public static void AddGameState(GameState state)
	{
		gameStates.Add(state);
		
		if (gameStates.Count > 20)
		{
			gameStates.RemoveAt(0);
		}
	}

	/// <summary>
	/// Peeks at the top without removing it; an empty history reports the business screen.
	/// </summary>
	public static GameState GetCurrentGameState()
	{
		if (gameStates.Count > 0)
		{
			return gameStates[gameStates.Count - 1];
		}

		return GameState.business;
	}

	/// <summary>
	/// This pops the current state and returns the one beneath it; with nothing beneath, the
	/// business screen, as an empty history reports.
	/// </summary>
	public static GameState BackToOldGameState()
	{
		if (gameStates.Count > 0)
		{
			gameStates.RemoveAt(gameStates.Count - 1);
		}

		return GetCurrentGameState();
	}

	/// <summary>
	/// Writes every stored value. The timestamp saves store the current time rather than the
	/// lastTimeLog and lastNewsTimeLog fields, and firstTimeLog is written only if it is absent.
	/// </summary>
	public static void SaveAllData()
	{
		SaveCurrentMoney();
		SaveTotalMoney();
		SaveTotalMoneyBreach();
		SaveOverAllMoney();
		SaveOverAllMoneyBreach();
		SaveResetCount();
		SaveResetBreach();
		SaveTotalAchievement();

		SaveFirstTimeLog();
		SaveLastTimeLog();
		SaveLastNewsTimeLog();
		SaveBusinessDatas();
		
		SaveIsPlayedHours();
		SaveIsValentine();
		SaveIsNewsPaperRead();
		SaveIsFirstGame();
	}

	/// <summary>
	/// Like the other save methods that check Exists, this writes the field only once the key
	/// exists. The first call on a fresh save writes the default "0" instead of currentMoney.
	/// </summary>
	public static void SaveCurrentMoney()
	{
		if (ES2.Exists("currentMoney"))
		{
			ES2.Save(currentMoney.ToString(), "currentMoney");
		}
		else
		{
			ES2.Save("0", "currentMoney");
		}
	}

	public static void SaveTotalMoney()
	{
		if (ES2.Exists("totalMoney"))
		{
			ES2.Save(totalMoney.ToString(), "totalMoney");
		}
		else
		{
			ES2.Save("0", "totalMoney");
		}
	}

	public static void SaveTotalMoneyBreach()
	{
		if (ES2.Exists("totalMoneyBreach"))
		{
			// Raises the field itself to the 1000000000000 floor before saving. A value of 5 in
			// memory becomes 1000000000000 both in memory and on disk.
			if (totalMoneyBreach < new BigInteger("1000000000000"))
			{
				totalMoneyBreach = new BigInteger("1000000000000");
			}

			ES2.Save(totalMoneyBreach.ToString(), "totalMoneyBreach");
		}
		else
		{
			ES2.Save("1000000000000", "totalMoneyBreach");
		}
	}

	public static void SaveOverAllMoney()
	{
		if (ES2.Exists("overAllMoney"))
		{
			ES2.Save(overAllMoney.ToString(), "overAllMoney");
		}
		else
		{
			ES2.Save("0", "overAllMoney");
		}
	}

	public static void SaveOverAllMoneyBreach()
	{
		if (ES2.Exists("overAllMoneyBreach"))
		{
			if (overAllMoneyBreach < new BigInteger("1000000000000"))
			{
				overAllMoneyBreach = new BigInteger("1000000000000");
			}

			ES2.Save(overAllMoneyBreach.ToString(), "overAllMoneyBreach");
		}
		else
		{
			ES2.Save("1000000000000", "overAllMoneyBreach");
		}
	}

	public static void SaveResetCount()
	{
		if (ES2.Exists("resetCount"))
		{
			ES2.Save(resetCount, "resetCount");
		}
		else
		{
			ES2.Save(0, "resetCount");
		}
	}

	public static void SaveResetBreach()
	{
		if (ES2.Exists("resetBreach"))
		{
			ES2.Save(resetBreach, "resetBreach");
		}
		else
		{
			ES2.Save(0, "resetBreach");
		}
	}

	public static void SaveTotalAchievement()
	{
		if (ES2.Exists("totalAchievement"))
		{
			ES2.Save(totalAchievement, "totalAchievement");
		}
		else
		{
			ES2.Save(0, "totalAchievement");
		}
	}
	
	public static void SaveIsValentine()
	{
		if (ES2.Exists("isValentine"))
		{
			ES2.Save(isValentine, "isValentine");
		}
		else
		{
			ES2.Save(false, "isValentine");
		}
	}
	
	public static void SaveIsNewsPaperRead()
	{
		if (ES2.Exists("isNewsPaperRead"))
		{
			ES2.Save(isNewsPaperRead, "isNewsPaperRead");
		}
		else
		{
			ES2.Save(false, "isNewsPaperRead");
		}
		
		// Both newspaper flags are saved together here, so LoadIsNewsPaperRead can call this
		// method for either missing key.
		if (ES2.Exists("isFirstNewsPaperRead"))
		{
			ES2.Save(isFirstNewsPaperRead, "isFirstNewsPaperRead");
		}
		else
		{
			ES2.Save(false, "isFirstNewsPaperRead");
		}
	}
	
	public static void SaveIsPlayedHours()
	{
		if (ES2.Exists("isPlayedHours"))
		{
			ES2.Save(isPlayedHours, "isPlayedHours");
		}
		else
		{
			ES2.Save(false, "isPlayedHours");
		}
	}
	
	public static void SaveIsFirstGame()
	{
		// Writes false whatever isFirstGame holds.
		ES2.Save(false, "isFirstGame");
	}

	public static void SaveLastTimeLog()
	{
		// Stores the moment of the call, not the lastTimeLog field, as a ToBinary number in string
		// form.
		ES2.Save(DateTime.Now.ToBinary().ToString(), "lastTimeLog");
	}
	
	public static void SaveLastNewsTimeLog()
	{
		ES2.Save(DateTime.Now.ToBinary().ToString(), "lastNewsTimeLog");
	}
	
	public static void SaveFirstTimeLog()
	{
		// Written once; later calls leave the stored first start time unchanged.
		if (!ES2.Exists("firstTimeLog"))
		{
			ES2.Save(DateTime.Now.ToBinary().ToString(), "firstTimeLog");
		}
	}

	/// <summary>
	/// Zeroes currentMoney, totalMoney and per-run business progress, then saves everything.
	/// overAllMoney, the breach money totals, the reset counts and the business fields that
	/// ResetData leaves alone all survive.
	/// </summary>
	public static void SaveResettedGameData()
	{
		ResetMoney();
		ResetDatas();
		SaveAllData();
	}
	
	static void ResetMoney()
	{
		currentMoney = 0;
		totalMoney = 0;
	}
	
	static void ResetDatas()
	{
		ResetData(BusinessType.matchStick);
		ResetData(BusinessType.sweepPotato);
		ResetData(BusinessType.iceCream);
		ResetData(BusinessType.burger);
		ResetData(BusinessType.foodTruck);
		ResetData(BusinessType.restaurant);
		ResetData(BusinessType.hotel);
		ResetData(BusinessType.cinema);
		ResetData(BusinessType.bank);
		ResetData(BusinessType.casino);
	}
	
	/// <summary>
	/// matchStick restarts with one unit and every other business with none. permanentCount,
	/// permanentBreach, the manager and unlock breach flags, isFirstInvest and newsBonus keep their
	/// values.
	/// </summary>
	static void ResetData(BusinessType business)
	{
		if (business == BusinessType.matchStick)
		{
			businessDatas[business].businessCount = 1;
		}
		else
		{
			businessDatas[business].businessCount = 0;
		}

		businessDatas[business].businessBreach = 0;
		businessDatas[business].alignMultiplier = 0;
		businessDatas[business].AllBusinessCount = 0;
		businessDatas[business].AllBusinessBreach = 0;
		
		businessDatas[business].currentTime = 0;
		businessDatas[business].hasManager = false;
		businessDatas[business].investCount = 0;
		businessDatas[business].investCountBreach = 0;
		businessDatas[business].isBusinessRun = false;
	}
		
	public static void SaveBusinessDatas()
	{
		SaveBusinessData(BusinessType.matchStick);
		SaveBusinessData(BusinessType.sweepPotato);
		SaveBusinessData(BusinessType.iceCream);
		SaveBusinessData(BusinessType.burger);
		SaveBusinessData(BusinessType.foodTruck);
		SaveBusinessData(BusinessType.restaurant);
		SaveBusinessData(BusinessType.hotel);
		SaveBusinessData(BusinessType.cinema);
		SaveBusinessData(BusinessType.bank);
		SaveBusinessData(BusinessType.casino);
	}

	/// <summary>
	/// Writes every stored field of one business under "name/field" keys. BusinessType.none is
	/// skipped because it has no name.
	/// </summary>
	public static void SaveBusinessData(BusinessType business)
	{
		if (business == BusinessType.none)
		{
			return;
		}

		ES2.Save(businessDatas[business].currentTime, BusinessTypeToString(business) + "/currentTime");
		ES2.Save(businessDatas[business].businessCount, BusinessTypeToString(business) + "/businessCount");
		ES2.Save(businessDatas[business].businessBreach, BusinessTypeToString(business) + "/businessBreach");
		ES2.Save(businessDatas[business].AllBusinessCount, BusinessTypeToString(business) + "/allBusinessCount");
		ES2.Save(businessDatas[business].AllBusinessBreach, BusinessTypeToString(business) + "/allBusinessBreach");
		ES2.Save(businessDatas[business].investCount, BusinessTypeToString(business) + "/investCount");
		ES2.Save(businessDatas[business].investCountBreach, BusinessTypeToString(business) + "/investCountBreach");
		ES2.Save(businessDatas[business].isFirstInvest, BusinessTypeToString(business) + "/isFirstInvest");
		ES2.Save(businessDatas[business].hasManager, BusinessTypeToString(business) + "/hasManager");
		ES2.Save(businessDatas[business].hasManagerBreach, BusinessTypeToString(business) + "/hasManagerBreach");
		ES2.Save(businessDatas[business].hasAllManagerBreach, BusinessTypeToString(business) + "/hasAllManagerBreach");
		ES2.Save(businessDatas[business].permanentCount, BusinessTypeToString(business) + "/permanentCount");
		ES2.Save(businessDatas[business].permanentBreach, BusinessTypeToString(business) + "/permanentBreach");
		ES2.Save(businessDatas[business].isUnlockBreach, BusinessTypeToString(business) + "/isUnlockBreach");
		ES2.Save(businessDatas[business].isBusinessRun, BusinessTypeToString(business) + "/isBusinessRun");
        ES2.Save(businessDatas[business].newsBonus, BusinessTypeToString(business) + "/newsBonus");
    }
    
    /// <summary>
    /// Writes only newsBonus, the field UpdateMoneys clears for each business.
    /// </summary>
    public static void SaveBusinessNewsBonus(BusinessType business)
    {
        ES2.Save(businessDatas[business].newsBonus, BusinessTypeToString(business) + "/newsBonus");
    }

	public static void SaveBusinessCount(BusinessType business)
	{
		ES2.Save(businessDatas[business].businessCount, BusinessTypeToString(business) + "/businessCount");
	}

	public static void SaveIsBusinessRun(BusinessType business)
	{
		ES2.Save(businessDatas[business].isBusinessRun, BusinessTypeToString(business) + "/isBusinessRun");
	}

	public static void SaveBusinessIsFirstInvest()
	{
		SaveIsFirstInvest(BusinessType.matchStick);
		SaveIsFirstInvest(BusinessType.sweepPotato);
		SaveIsFirstInvest(BusinessType.iceCream);
		SaveIsFirstInvest(BusinessType.burger);
		SaveIsFirstInvest(BusinessType.foodTruck);
		SaveIsFirstInvest(BusinessType.restaurant);
		SaveIsFirstInvest(BusinessType.hotel);
		SaveIsFirstInvest(BusinessType.cinema);
		SaveIsFirstInvest(BusinessType.bank);
		SaveIsFirstInvest(BusinessType.casino);
	}

	public static void SaveIsFirstInvest(BusinessType business)
	{
		ES2.Save(businessDatas[business].isFirstInvest, BusinessTypeToString(business) + "/isFirstInvest");
	}

	public static void SaveIsUnlockBreach(BusinessType business)
	{
		ES2.Save(businessDatas[business].isUnlockBreach, BusinessTypeToString(business) + "/isUnlockBreach");
	}

	public static void SaveInvestCount(BusinessType business)
	{
		ES2.Save(businessDatas[business].investCount, BusinessTypeToString(business) + "/investCount");
	}

	public static void SaveInvestCountBreach(BusinessType business)
	{
		ES2.Save(businessDatas[business].investCountBreach, BusinessTypeToString(business) + "/investCountBreach");
	}

	public static void SaveHasManager(BusinessType business)
	{
		ES2.Save(businessDatas[business].hasManager, BusinessTypeToString(business) + "/hasManager");
	}

	public static void SaveHasManagerBreach(BusinessType business)
	{
		ES2.Save(businessDatas[business].hasManagerBreach, BusinessTypeToString(business) + "/hasManagerBreach");
	}

	public static void SaveBusinessHasAllManagerBreach()
	{
		SaveHasAllManagerBreach(BusinessType.matchStick);
		SaveHasAllManagerBreach(BusinessType.sweepPotato);
		SaveHasAllManagerBreach(BusinessType.iceCream);
		SaveHasAllManagerBreach(BusinessType.burger);
		SaveHasAllManagerBreach(BusinessType.foodTruck);
		SaveHasAllManagerBreach(BusinessType.restaurant);
		SaveHasAllManagerBreach(BusinessType.hotel);
		SaveHasAllManagerBreach(BusinessType.cinema);
		SaveHasAllManagerBreach(BusinessType.bank);
		SaveHasAllManagerBreach(BusinessType.casino);
	}

	public static void SaveHasAllManagerBreach(BusinessType business)
	{
		ES2.Save(businessDatas[business].hasAllManagerBreach, BusinessTypeToString(business) + "/hasAllManagerBreach");
	}

	public static void SaveInfoCount(BusinessType business)
	{
		ES2.Save(businessDatas[business].permanentCount, BusinessTypeToString(business) + "/permanentCount");
	}

	public static void SaveInfoCountBreach(BusinessType business)
	{
		ES2.Save(businessDatas[business].permanentBreach, BusinessTypeToString(business) + "/permanentBreach");
	}

	/// <summary>
	/// Maps each of the ten businesses to the key prefix used on disk. Any other value, none
	/// included, gives an empty string.
	/// </summary>
	public static string BusinessTypeToString(BusinessType business)
	{
		string businessName = string.Empty;

		switch (business)
		{
			case BusinessType.matchStick:
				businessName = "matchStick";
				break;

			case BusinessType.sweepPotato:
				businessName = "sweepPotato";
				break;

			case BusinessType.iceCream:
				businessName = "iceCream";
				break;

			case BusinessType.burger:
				businessName = "burger";
				break;

			case BusinessType.foodTruck:
				businessName = "foodTruck";
				break;

			case BusinessType.restaurant:
				businessName = "restaurant";
				break;

			case BusinessType.hotel:
				businessName = "hotel";
				break;

			case BusinessType.cinema:
				businessName = "cinema";
				break;

			case BusinessType.bank:
				businessName = "bank";
				break;

			case BusinessType.casino:
				businessName = "casino";
				break;

			default:
				businessName = string.Empty;
				break;
		}

		return businessName;
	}

	/// <summary>
	/// Inverse of BusinessTypeToString for the ten names. Any other string, the empty one included,
	/// gives BusinessType.none.
	/// </summary>
	public static BusinessType BusinessNameToType(string businessName)
	{
		BusinessType business = BusinessType.none;

		switch (businessName)
		{
			case "matchStick":
				business = BusinessType.matchStick;
				break;

			case "sweepPotato":
				business = BusinessType.sweepPotato;
				break;

			case "iceCream":
				business = BusinessType.iceCream;
				break;

			case "burger":
				business = BusinessType.burger;
				break;

			case "foodTruck":
				business = BusinessType.foodTruck;
				break;

			case "restaurant":
				business = BusinessType.restaurant;
				break;

			case "hotel":
				business = BusinessType.hotel;
				break;

			case "cinema":
				business = BusinessType.cinema;
				break;

			case "bank":
				business = BusinessType.bank;
				break;

			case "casino":
				business = BusinessType.casino;
				break;

			default:
				business = BusinessType.none;
				break;
		}

		return business;
	}

	/// <summary>
	/// Saves all of that business's fields, not only businessCount.
	/// </summary>
	public static void IncreaseBusinessCount(BusinessType business)
	{
		businessDatas[business].businessCount++;
		SaveBusinessData(business);
	}

	/// <summary>
	/// Clears only the ES2 default folder. Static fields keep their values until LoadAllData runs,
	/// and that call then writes a default for every key.
	/// </summary>
	public static void DeleteAllData()
	{
		ES2.DeleteDefaultFolder();
	}

	/// <summary>
	/// Time logs load before business data. LoadBusinessDatas replaces the dictionary, so
	/// BusinessData objects held from before the call are no longer the ones that get saved.
	/// </summary>
	public static void LoadAllData()
	{
		LoadCurrentMoney();
		LoadTotalMoney();
		LoadTotalMoneyBreach();
		LoadOverAllMoney();
		LoadOverAllMoneyBreach();
		LoadResetCount();
		LoadResetBreach();
		LoadTotalAchievement();

		LoadFirstTimeLog();
		LoadLastTimeLog();
		LoadLastNewsTimeLog();
		LoadBusinessDatas();
		LoadIsPlayedHours();
		LoadIsValentine();
		LoadIsNewsPaperRead();
		LoadIsFirstGame();
	}

	public static void LoadBusinessDatas()
	{
		// A new dictionary is made on each call, so repeated loads do not fail on Add with
		// duplicate keys.
		businessDatas = new Dictionary<BusinessType, BusinessData>();
		businessDatas.Add(BusinessType.matchStick, LoadBusinessData(BusinessTypeToString(BusinessType.matchStick)));
		businessDatas.Add(BusinessType.sweepPotato, LoadBusinessData(BusinessTypeToString(BusinessType.sweepPotato)));
		businessDatas.Add(BusinessType.iceCream, LoadBusinessData(BusinessTypeToString(BusinessType.iceCream)));
		businessDatas.Add(BusinessType.burger, LoadBusinessData(BusinessTypeToString(BusinessType.burger)));
		businessDatas.Add(BusinessType.foodTruck, LoadBusinessData(BusinessTypeToString(BusinessType.foodTruck)));
		businessDatas.Add(BusinessType.restaurant, LoadBusinessData(BusinessTypeToString(BusinessType.restaurant)));
		businessDatas.Add(BusinessType.hotel, LoadBusinessData(BusinessTypeToString(BusinessType.hotel)));
		businessDatas.Add(BusinessType.cinema, LoadBusinessData(BusinessTypeToString(BusinessType.cinema)));
		businessDatas.Add(BusinessType.bank, LoadBusinessData(BusinessTypeToString(BusinessType.bank)));
		businessDatas.Add(BusinessType.casino, LoadBusinessData(BusinessTypeToString(BusinessType.casino)));
	}

	/// <summary>
	/// On a missing key the field gets its default and the save method runs. With the key still
	/// absent, that method writes the default, so memory and disk agree.
	/// </summary>
	public static void LoadCurrentMoney()
	{
		if (ES2.Exists("currentMoney"))
		{
			// The stored decimal string is parsed back into a BigInteger.
			currentMoney = new BigInteger(ES2.Load<string>("currentMoney"));
		}
		else
		{
			currentMoney = new BigInteger(0);
			SaveCurrentMoney();
		}
	}

	public static void LoadTotalMoney()
	{
		if (ES2.Exists("totalMoney"))
		{
			totalMoney = new BigInteger(ES2.Load<string>("totalMoney"));
		}
		else
		{
			totalMoney = new BigInteger(0);
			SaveTotalMoney();
		}
	}

	/// <summary>
	/// A missing key gives the 1000000000000 floor, in memory as on disk.
	/// </summary>
	public static void LoadTotalMoneyBreach()
	{
		if (ES2.Exists("totalMoneyBreach"))
		{
			totalMoneyBreach = new BigInteger(ES2.Load<string>("totalMoneyBreach"));
		}
		else
		{
			totalMoneyBreach = new BigInteger("1000000000000");
			SaveTotalMoneyBreach();
		}
	}

	public static void LoadOverAllMoney()
	{
		if (ES2.Exists("overAllMoney"))
		{
			overAllMoney = new BigInteger(ES2.Load<string>("overAllMoney"));
		}
		else
		{
			overAllMoney = new BigInteger(0);
			SaveOverAllMoney();
		}
	}

	public static void LoadOverAllMoneyBreach()
	{
		if (ES2.Exists("overAllMoneyBreach"))
		{
			overAllMoneyBreach = new BigInteger(ES2.Load<string>("overAllMoneyBreach"));
		}
		else
		{
			overAllMoneyBreach = new BigInteger("1000000000000");
			SaveOverAllMoneyBreach();
		}
	}

	public static void LoadResetCount()
	{
		if (ES2.Exists("resetCount"))
		{
			resetCount = ES2.Load<int>("resetCount");
		}
		else
		{
			resetCount = 0;
			SaveResetCount();
		}
	}

	public static void LoadResetBreach()
	{
		if (ES2.Exists("resetBreach"))
		{
			resetBreach = ES2.Load<int>("resetBreach");
		}
		else
		{
			resetBreach = 0;
			SaveResetBreach();
		}
	}
	
	public static void LoadIsValentine()
	{
		if (ES2.Exists("isValentine"))
		{
			isValentine = ES2.Load<bool>("isValentine");
		}
		else
		{
			isValentine = false;
			SaveIsValentine();
		}
	}
	
	public static void LoadIsNewsPaperRead()
	{
		if (ES2.Exists("isNewsPaperRead"))
		{
			isNewsPaperRead = ES2.Load<bool>("isNewsPaperRead");
		}
		else
		{
			isNewsPaperRead = false;
			SaveIsNewsPaperRead();
		}
		
		if (ES2.Exists("isFirstNewsPaperRead"))
		{
			isFirstNewsPaperRead = ES2.Load<bool>("isFirstNewsPaperRead");
		}
		else
		{
			isFirstNewsPaperRead = false;
			// SaveIsNewsPaperRead writes both flags. isNewsPaperRead was loaded or written just
			// above, so its stored value is rewritten unchanged.
			SaveIsNewsPaperRead();
		}
	}
	
	public static void LoadIsPlayedHours()
	{
		if (ES2.Exists("isPlayedHours"))
		{
			isPlayedHours = ES2.Load<bool>("isPlayedHours");
		}
		else
		{
			isPlayedHours = false;
			SaveIsPlayedHours();
		}
	}
	
	public static void LoadIsFirstGame()
	{
		if (ES2.Exists("isFirstGame"))
		{
			isFirstGame = ES2.Load<bool>("isFirstGame");
		}
		else
		{
			isFirstGame = true;
			SaveIsFirstGame();
		}
	}

	public static void LoadTotalAchievement()
	{
		if (ES2.Exists("totalAchievement"))
		{
			totalAchievement = ES2.Load<int>("totalAchievement");
		}
		else
		{
			totalAchievement = 0;
			SaveTotalAchievement();
		}
	}
	
	public static void LoadFirstTimeLog()
	{
		if (ES2.Exists("firstTimeLog"))
		{
			// The ToBinary number is stored as a string, so it is parsed with Convert.ToInt64
			// before FromBinary rebuilds the DateTime.
			firstTimeLog = DateTime.FromBinary(Convert.ToInt64(ES2.Load<string>("firstTimeLog")));
		}
		else
		{
			firstTimeLog = DateTime.Now;
			ES2.Save(DateTime.Now.ToBinary().ToString(), "firstTimeLog");
		}
	}

	public static void LoadLastTimeLog()
	{
		if (ES2.Exists("lastTimeLog"))
		{
			lastTimeLog = DateTime.FromBinary(Convert.ToInt64(ES2.Load<string>("lastTimeLog")));
		}
		else
		{
			lastTimeLog = DateTime.Now;
			ES2.Save(DateTime.Now.ToBinary().ToString(), "lastTimeLog");
		}
	}

	public static void LoadLastNewsTimeLog()
	{
		if (ES2.Exists("lastNewsTimeLog"))
		{
			lastNewsTimeLog = DateTime.FromBinary(Convert.ToInt64(ES2.Load<string>("lastNewsTimeLog")));
		}
		else
		{
			lastNewsTimeLog = DateTime.Now;
			ES2.Save(DateTime.Now.ToBinary().ToString(), "lastNewsTimeLog");
		}
	}

	/// <summary>
	/// Builds one BusinessData from the "name/field" keys. Each stored field is loaded, and each
	/// missing one gets a default in memory that is also written to disk.
	/// </summary>
	public static BusinessData LoadBusinessData(string name)
	{
		BusinessData data = new BusinessData();

		// businessCount is seeded first, so a missing count key falls back to 1 for matchStick and
		// 0 elsewhere, and that seed is what gets saved.
		if (name == "matchStick")
		{
			data.businessCount = 1;
		}
		else
		{
			data.businessCount = 0;
		}

		if (ES2.Exists(name + "/currentTime"))
		{
			data.currentTime = ES2.Load<float>(name + "/currentTime");
		}
		else
		{
			// A business with no stored timer starts with currentTime 1, not 0.
			data.currentTime = 1;
			ES2.Save(1f, name + "/currentTime");
		}

		if (ES2.Exists(name + "/businessCount"))
		{
			data.businessCount = ES2.Load<int>(name + "/businessCount");
		}
		else
		{
			ES2.Save(data.businessCount, name + "/businessCount");
		}

		if (ES2.Exists(name + "/businessBreach"))
		{
			data.businessBreach = ES2.Load<int>(name + "/businessBreach");
		}
		else
		{
			data.businessBreach = 0;
			ES2.Save(0, name + "/businessBreach");
		}

		if (ES2.Exists(name + "/allBusinessCount"))
		{
			data.AllBusinessCount = ES2.Load<int>(name + "/allBusinessCount");
		}
		else
		{
			data.AllBusinessCount = 0;
			ES2.Save(0, name + "/allBusinessCount");
		}

		if (ES2.Exists(name + "/allBusinessBreach"))
		{
			data.AllBusinessBreach = ES2.Load<int>(name + "/allBusinessBreach");
		}
		else
		{
			data.AllBusinessBreach = 0;
			ES2.Save(0, name + "/allBusinessBreach");
		}

		if (ES2.Exists(name + "/investCount"))
		{
			data.investCount = ES2.Load<int>(name + "/investCount");
		}
		else
		{
			data.investCount = 0;
			ES2.Save(0, name + "/investCount");
		}

		if (ES2.Exists(name + "/investCountBreach"))
		{
			data.investCountBreach = ES2.Load<int>(name + "/investCountBreach");
		}
		else
		{
			data.investCountBreach = 0;
			ES2.Save(0, name + "/investCountBreach");
		}

		if (ES2.Exists(name + "/permanentCount"))
		{
			data.permanentCount = ES2.Load<int>(name + "/permanentCount");
		}
		else
		{
			data.permanentCount = 0;
			ES2.Save(0, name + "/permanentCount");
		}

		if (ES2.Exists(name + "/permanentBreach"))
		{
			data.permanentBreach = ES2.Load<int>(name + "/permanentBreach");
		}
		else
		{
			data.permanentBreach = 0;
			ES2.Save(0, name + "/permanentBreach");
		}

		if (ES2.Exists(name + "/hasManager"))
		{
			data.hasManager = ES2.Load<bool>(name + "/hasManager");
		}
		else
		{
			data.hasManager = false;
			ES2.Save(false, name + "/hasManager");
		}

		if (ES2.Exists(name + "/hasManagerBreach"))
		{
			data.hasManagerBreach = ES2.Load<bool>(name + "/hasManagerBreach");
		}
		else
		{
			data.hasManagerBreach = false;
			ES2.Save(false, name + "/hasManagerBreach");
		}

		if (ES2.Exists(name + "/hasAllManagerBreach"))
		{
			data.hasAllManagerBreach = ES2.Load<bool>(name + "/hasAllManagerBreach");
		}
		else
		{
			data.hasAllManagerBreach = false;
			ES2.Save(false, name + "/hasAllManagerBreach");
		}

		if (ES2.Exists(name + "/isBusinessRun"))
		{
			data.isBusinessRun = ES2.Load<bool>(name + "/isBusinessRun");
		}
		else
		{
			data.isBusinessRun = false;
			ES2.Save(false, name + "/isBusinessRun");
		}

		if (ES2.Exists(name + "/isUnlockBreach"))
		{
			data.isUnlockBreach = ES2.Load<bool>(name + "/isUnlockBreach");
		}
		else
		{
			data.isUnlockBreach = false;
			ES2.Save(false, name + "/isUnlockBreach");
		}

		if (ES2.Exists(name + "/isFirstInvest"))
		{
			data.isFirstInvest = ES2.Load<bool>(name + "/isFirstInvest");
		}
		else
		{
			data.isFirstInvest = false;
			ES2.Save(false, name + "/isFirstInvest");
		}
        
        if (ES2.Exists(name + "/newsBonus"))
        {
            data.newsBonus = ES2.Load<int>(name + "/newsBonus");
        }
        else
        {
            data.newsBonus = 0;
            ES2.Save(0, name + "/newsBonus");
        }

		return data;
	}

}
