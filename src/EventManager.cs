/*
 * Acts as a static event hub. Each game signal has its own delegate type, a static event that
 * other classes subscribe to, and a Run method that raises it. Every Run method checks for null
 * first, so raising a signal with no subscribers does nothing instead of throwing. The events are
 * static, so handlers stay attached across scene loads until they remove themselves.
 */
using UnityEngine;

public static class EventManager
{
	public delegate void GameStart();
	public static event GameStart OnGameStart;
	/// <summary>
	/// Handlers run one after another in subscription order, and an exception in one stops the
	/// rest.
	/// </summary>
	public static void RunGameStart()
	{
		if (OnGameStart != null)
		{
			OnGameStart();
		}
	}

	public delegate void GamePause();
	public static event GamePause OnGamePause;
	public static void RunGamePause()
	{
		if (OnGamePause != null)
		{
			OnGamePause();
		}
	}

	public delegate void GameResume();
	public static event GameResume OnGameResume;
	public static void RunGameResume()
	{
		if (OnGameResume != null)
		{
			OnGameResume();
		}
	}

	public delegate void GameOver();
	public static event GameOver OnGameOver;
	public static void RunGameOver()
	{
		if (OnGameOver != null)
		{
			OnGameOver();
		}
	}

	/// <summary>
	/// GameRetry carries a string; SaveManager raises it with "AutoSave" on every autosave tick.
	/// </summary>
	public delegate void GameRetry(string word);
	public static event GameRetry OnGameRetry;
	public static void RunGameRetry(string word)
	{
		if (OnGameRetry != null)
		{
			OnGameRetry(word);
		}
	}

	public delegate void GameReset();
	public static event GameReset OnGameReset;
	public static void RunGameReset()
	{
		if (OnGameReset != null)
		{
			OnGameReset();
		}
	}

	public delegate void GameNews();
	public static event GameNews OnGameNews;
	public static void RunGameNews()
	{
		if (OnGameNews != null)
		{
			OnGameNews();
		}
	}

	public delegate void ScoreUpdate();
	public static event ScoreUpdate OnScoreUpdate;
	public static void RunScoreUpdate()
	{
		if (OnScoreUpdate != null)
		{
			OnScoreUpdate();
		}
	}

	public delegate void LevelUpdate();
	public static event LevelUpdate OnLevelUpdate;
	public static void RunLevelUpdate()
	{
		if (OnLevelUpdate != null)
		{
			OnLevelUpdate();
		}
	}

	public delegate void UIUpdate();
	public static event UIUpdate OnUIUpdate;
	public static void RunUIUpdate()
	{
		if (OnUIUpdate != null)
		{
			OnUIUpdate();
		}
	}

	public delegate void UIGridUpdate();
	public static event UIGridUpdate OnUIGridUpdate;
	public static void RunUIGridUpdate()
	{
		if (OnUIGridUpdate != null)
		{
			OnUIGridUpdate();
		}
	}

	public delegate void Achievement(AchievementType achievement, BusinessType business, int anyValue);
	public static event Achievement OnAchievement;
	/// <summary>
	/// anyValue defaults to 0. AchievementManager passes a business's businessBreach for
	/// businessCount, AllBusinessBreach for businessSameCount, and 0 or 1 for one-off awards.
	/// </summary>
	public static void RunAchievement(AchievementType achievement, BusinessType business, int anyValue = 0)
	{
		if (OnAchievement != null)
		{
			OnAchievement(achievement, business, anyValue);
		}
	}

	public delegate void UIGridReposition();
	public static event UIGridReposition OnUIGridReposition;
	public static void RunUIGridReposition()
	{
		if (OnUIGridReposition != null)
		{
			OnUIGridReposition();
		}
	}
}
