/*
 * On scene start, decides whether a new newspaper is due, gives random income changes to
 * businesses when it is, and lets the player dismiss it. The paper starts hidden and is shown only
 * when the day check passes.
 */
using UnityEngine;

public class NewsManager : MonoBehaviour
{
	public GameObject newsPaper;

	void Start()
	{
		newsPaper.SetActive(false);

		if (DataManager.DaysPlayedSinceStart >= 1)
		{
			// Both timestamps are moved to 07:00 on their own date, so only calendar dates count.
			// Last read at 23:00 yesterday and now 00:30 today gives exactly 1 day, so a new paper
			// appears.
			System.DateTime now = new System.DateTime(DataManager.currentTimeLog.Year, DataManager.currentTimeLog.Month, DataManager.currentTimeLog.Day, 07, 00, 00);
			System.DateTime last = new System.DateTime(DataManager.lastNewsTimeLog.Year, DataManager.lastNewsTimeLog.Month, DataManager.lastNewsTimeLog.Day, 07, 00, 00);
			if ((now - last).TotalDays >= 1)
			{
				SetNewsBonus();
				DataManager.lastNewsTimeLog = System.DateTime.Now;
				DataManager.SaveLastNewsTimeLog();
				DataManager.isNewsPaperRead = false;
				DataManager.SaveIsNewsPaperRead();
				newsPaper.SetActive(true);
			}
		}
	}

	public void ReadNewsPaper()
	{
		if (DataManager.isFirstNewsPaperRead == false)
		{
			DataManager.isFirstNewsPaperRead = true;
			EventManager.RunAchievement(AchievementType.firstNewsPaper, BusinessType.none, 0);
		}
		DataManager.isNewsPaperRead = true;
		DataManager.SaveIsNewsPaperRead();
		newsPaper.SetActive(false);
	}

	void SetNewsBonus()
	{
		int multiplier = Multiplier;
		
		foreach (var data in DataManager.businessDatas)
		{
			if (IsRandomBonusOrDecrease)
			{
				if (IsRandomBonus) //bonus case
				{
					data.Value.newsBonus = RandomBonus(multiplier);
				}
				else //decrease case
				{
					data.Value.newsBonus = RandomDecrease(multiplier);
				}
			}
		}
	}

	int Multiplier
	{
		get
		{
			int magnitude = 0;
			var value = new ScottGarland.BigInteger("1000000000000"); //trillion
			// Counts the thousandfold steps of totalMoneyBreach from 10^12 up. A breach of 10^15
			// counts 2, which doubles to 4, while anything under 10^12 counts 0 and is clamped up
			// to 2. Because Random.Range excludes its int maximum, a value of 4 makes RandomBonus
			// return 2 to 13 and RandomDecrease return -2 to -8.
			for (var i = DataManager.totalMoneyBreach; i >= value; i /= 1000)
			{
				magnitude++;
			}

			magnitude = Mathf.Clamp(magnitude * 2, 2, 100);
			return magnitude;
		}
	}

	int RandomBonus(int multiplier)
	{
		return Random.Range(2, multiplier + 10);
	}

	int RandomDecrease(int multiplier)
	{
		return -Random.Range(2, ((multiplier + 15) / 2));
	}

	bool IsRandomBonusOrDecrease
	{
		get
		{
			return Random.value <= 0.25f;
		}
	}

	bool IsRandomBonus
	{
		get
		{
			return Random.value >= 0.10f;
		}
	}
}
