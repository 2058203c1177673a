/*
 * Tests for three parts of the game: NumberManager turning digit strings into grouped or named
 * text, BusinessData's timer, purchase, investment, income, milestone and permanent-cost rules,
 * and DataManager's away income and screen history. The business tests build a fresh matchStick
 * row with fixed rates through MatchStick. The DataManager tests share static state, so each test
 * first points the save folder at its own temporary directory and resets the fields it reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ScottGarland;
using UnityEngine;
using Xunit;

public class NumberManagerTests
{
	[Theory]
	[InlineData("7", "7")]
	[InlineData("480480", "480 480")]
	public void ShortAmountsAreGroupedInThrees(string number, string text)
	{
		Assert.Equal(text, NumberManager.NumberToText(number));
	}

	[Theory]
	[InlineData(12, "123 billion")]
	[InlineData(13, "1.23 trillion")]
	[InlineData(34, "1.23 decillion")]
	[InlineData(38, "12.34 undecillion")]
	[InlineData(64, "1.23 vigintillion")]
	[InlineData(304, "1.23 centillion")]
	[InlineData(334, "1.23 YOU WIN! I GIVE UP! :)")]
	public void LongAmountsKeepThreeLeadDigitsAndTakeTheirName(int digits, string text)
	{
		// Builds a number of that many digits, such as 13 digits "1234444444444", which should
		// read "1.23 trillion"; at 334 digits the expected text is the give-up message.
		Assert.Equal(text, NumberManager.NumberToText("123" + new string('4', digits - 3)));
	}
}

public class BusinessDataTests
{
	/// <summary>
	/// Fixed economy: unit cost 2, rate 0.065, income 1, investment 75000 and permanent cost
	/// 20000000000.
	/// </summary>
	static BusinessData MatchStick(int count)
	{
		return new BusinessData { businessCount = count, upgradeCost = 2, upgradeRate = 0.065f, initialIncome = 1, initialInvestment = 75000, initialPermaCost = new BigInteger("20000000000") };
	}

	/// <summary>
	/// The timer halves at 25, 50 and 100 units, is 1/16 at 250, and is 0.05 at 100000.
	/// </summary>
	[Theory]
	[InlineData(24, 1f)]
	[InlineData(25, 0.5f)]
	[InlineData(50, 0.25f)]
	[InlineData(100, 0.125f)]
	[InlineData(250, 1f / 16)]
	[InlineData(100000, 0.05f)]
	public void IncomeTimerShortensAtEachTier(int count, float timer)
	{
		Assert.Equal(timer, MatchStick(count).IncomeTimer);
	}

	/// <summary>
	/// The money goes in through ref and comes back as the amount charged: with multiplier 10,
	/// money 22 buys 9 units for 20, and money 23 buys all 10 for 23.
	/// </summary>
	[Theory]
	[InlineData(1, "2", 1, "2")]
	[InlineData(10, "22", 9, "20")]
	[InlineData(10, "23", 10, "23")]
	public void BuyingChargesExactlyTheUnitsItCountsAndNoMoreThanTheMoney(int multiplier, string money, int units, string charged)
	{
		BusinessData data = MatchStick(1);
		BigInteger cost = new BigInteger(money);
		Assert.Equal(units, data.UpgradeBusinessCount(ref cost, multiplier));
		Assert.Equal(charged, cost.ToString());
		// The charge equals the full UpgradeCost only when every requested unit was bought.
		Assert.Equal(units == multiplier, data.UpgradeCost(multiplier) == cost);
	}

	[Fact]
	public void InvestmentCostStepsTenfoldEveryFiveInvests()
	{
		BusinessData data = MatchStick(1);
		data.investCount = 4;
		Assert.Equal("75000", data.InvestmentCost.ToString());
		data.IncrementInvestCount();
		// After the fifth invest the cost goes from 75000 to 187500, then to 1875000 after the
		// next.
		Assert.Equal("187500", data.InvestmentCost.ToString());
		data.IncrementInvestCount();
		Assert.Equal("1875000", data.InvestmentCost.ToString());
	}

	[Fact]
	public void IncomeMultiplierAddsBonusesAndIsLeftOutBelowOne()
	{
		BusinessData data = MatchStick(3);
		data.permanentCount = 10;
		data.investCount = 5;
		data.newsBonus = 4;
		// 3 units times (10 + 5 + 4) gives 57; in the second case the total is -3, below one, so
		// it is left out and the income is just the 3 units.
		Assert.Equal("57", data.IncomeValue.ToString());
		data.permanentCount = 0;
		data.investCount = 0;
		data.newsBonus = -3;
		Assert.Equal("3", data.IncomeValue.ToString());
	}

	[Fact]
	public void MilestonesAreReportedOnceEach()
	{
		BusinessData data = MatchStick(60);
		// Each read reports one milestone and moves businessBreach: 10 to 25, 25 to 50, then false
		// at 60; at 250 a single read moves 50 straight to 200.
		data.businessBreach = 10;
		Assert.True(data.IsBusinessBreached);
		Assert.Equal(25, data.businessBreach);
		Assert.True(data.IsBusinessBreached);
		Assert.Equal(50, data.businessBreach);
		Assert.False(data.IsBusinessBreached);

		data.businessCount = 250;
		Assert.True(data.IsBusinessBreached);
		Assert.Equal(200, data.businessBreach);

		data.AllBusinessBreach = 0;
		data.AllBusinessCount = 120;
		Assert.True(data.IsAllBusinessBreached);
		Assert.Equal(100, data.AllBusinessBreach);
		Assert.False(data.IsAllBusinessBreached);
	}

	[Fact]
	public void PermanentStepsDoubleInCostForAnyCount()
	{
		BusinessData data = MatchStick(1);
		// The reset threshold is inclusive at exactly the initial permanent cost.
		Assert.False(data.CanReset(new BigInteger("19999999999")));
		Assert.True(data.CanReset(new BigInteger("20000000000")));
		data.SetPermaCount(new BigInteger("50000000000"));
		Assert.Equal(10, data.permanentCount);
		// Successive step costs are 40000000000 and then a further 80000000000, each increment
		// double the last.
		Assert.Equal("40000000000", data.GetNextPermaCost(0).ToString());
		Assert.Equal("120000000000", data.GetNextNextPermaCost(0).ToString());

		// At 400 permanent units the cost is the initial cost times 2 to the 40th, and the next
		// count is 410.
		data.permanentCount = 400;
		BigInteger last = data.GetLastPermaCost(40);
		Assert.Equal(new BigInteger("20000000000") * new BigInteger("1099511627776"), last);
		BigInteger next = data.GetNextPermaCost(last);
		Assert.Equal((next - last) * 2, data.GetNextNextPermaCost(last) - next);
		Assert.Equal(410, data.GetNextPermaCount(last));
	}
}

public class DataManagerTests : IDisposable
{
	/// <summary>
	/// A unique folder per instance keeps save files apart between tests.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "game-rules-" + Guid.NewGuid().ToString("N"));

	public DataManagerTests()
	{
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// A managed one-second row earning 6 with its news bonus of 5 and 1 without it, away for
	/// lastDays, the last paper newsDays ago and the first start firstDays ago.
	/// </summary>
	static string AwayIncome(int lastDays, int newsDays, int firstDays)
	{
		// DataManager fields are static, so every call resets them before computing.
		DataManager.businessDatas = new Dictionary<BusinessType, BusinessData>
		{
			{ BusinessType.matchStick, new BusinessData { initialIncome = 1, hasManager = true, newsBonus = 5 } },
		};
		DataManager.currentMoney = 0;
		// Times are offsets from one captured now, so the day counts are exact.
		DataManager.currentTimeLog = DateTime.Now;
		DataManager.lastTimeLog = DataManager.currentTimeLog.AddDays(-lastDays);
		DataManager.lastNewsTimeLog = DataManager.currentTimeLog.AddDays(-newsDays);
		DataManager.firstTimeLog = DataManager.currentTimeLog.AddDays(-firstDays);
		return DataManager.UpdateMoneys().ToString();
	}

	[Fact]
	public void AwayIncomeIsCappedAtSevenDays()
	{
		// Seven days at 6 per second: 604800 seconds times 6 is 3628800.
		Assert.Equal("3628800", AwayIncome(10, 0, 1));
		Assert.Equal(5, DataManager.businessDatas[BusinessType.matchStick].newsBonus);
	}

	[Fact]
	public void NewspaperDaysArePaidFromTheDayAfterTheLastPaperWithinTheCap()
	{
		// Seven days at 6 with the bonus; the news step may not pay more than the capped time away.
		Assert.Equal("3628800", AwayIncome(10, 10, 20));
		// A paper older than the time away clears the bonus after paying.
		Assert.Equal(0, DataManager.businessDatas[BusinessType.matchStick].newsBonus);
		// One day at 6 with the bonus, then the other day at 1.
		Assert.Equal("604800", AwayIncome(2, 2, 5));
	}

	[Fact]
	public void HistoryKeepsTwentyStatesAndBackStopsOnTheBusinessPanel()
	{
		DataManager.gameStates.Clear();
		// 25 alternating states leave only the last 20; the last added (i = 24) is city and the
		// one before it is invest.
		for (int i = 0; i < 25; i++)
		{
			DataManager.AddGameState(i % 2 == 0 ? GameState.city : GameState.invest);
		}
		Assert.Equal(20, DataManager.gameStates.Count);
		Assert.Equal(GameState.city, DataManager.GetCurrentGameState());
		Assert.Equal(GameState.invest, DataManager.BackToOldGameState());

		DataManager.gameStates.Clear();
		DataManager.AddGameState(GameState.profile);
		// Going back from a single state, or from none, returns business and leaves the list
		// empty.
		Assert.Equal(GameState.business, DataManager.BackToOldGameState());
		Assert.Empty(DataManager.gameStates);
		Assert.Equal(GameState.business, DataManager.BackToOldGameState());
	}
}
