using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, driven by the start's own commands.</summary>
public class JobTests
{
	/// <summary>
	/// Most jobs drive this row, so the name is fixed once here.
	/// </summary>
	const BusinessType match = BusinessType.matchStick;

	/// <summary>
	/// Reads the live static table, so it reflects whatever the current session last loaded or
	/// changed.
	/// </summary>
	static BusinessData Data(BusinessType business = match)
	{
		return DataManager.businessDatas[business];
	}

	[Fact]
	public void StartWritesDefaultsThenReadsTheSaveAndPaysTheTimeAway()
	{
		using Session game = new Session();
		Assert.Equal("1", game.File("matchStick/businessCount"));
		Assert.Equal("0", game.File("currentMoney"));
		// The first start flips this to False on disk, so a restart does not show the instruction
		// again.
		Assert.Equal("False", game.File("isFirstGame"));
		Assert.Contains("open: Instruction (isPopOut)", game.Show());
		game.Do("instruction");
		Assert.DoesNotContain("open: Instruction", game.Show());

		game.Do("tap matchStick", "wait 1.6");
		game.Restart(seed =>
		{
			seed.Save("matchStick/hasManager", true);
			seed.SaveTime("lastTimeLog", DateTime.Now.AddHours(-2));
		});

		// The saved 1 plus two hours of a one-second row, less the second of progress it starts with.
		Assert.InRange(int.Parse(DataManager.currentMoney.ToString()), 7199, 7201);
		Assert.Equal("( 2 Hrs Gone )", game.Line("Income PopUp/Title"));
		// Only a prefix is checked because the exact sum may land anywhere from 7199 to 7201;
		// amounts are grouped in threes.
		Assert.StartsWith("$ 7 19", game.Line("Income PopUp/Income"));
		Assert.DoesNotContain("open: Instruction", game.Show());
	}

	[Fact]
	public void RunningARowPaysItsIncomeWhenTheTimerEnds()
	{
		using Session game = new Session();
		UIProgressBar[] bars = game.scene.rows[match].uiProgressBars;
		// Half of the one-second timer has run, so nothing is paid yet.
		game.Do("tap matchStick", "wait 0.5");
		Assert.Equal("0", DataManager.currentMoney.ToString());
		Assert.Equal(1f, bars[0].value);
		Assert.Equal(0.05f, bars[9].value, 3);

		// 0.5 + 0.6 passes the one-second timer, so exactly one income of 1 is paid.
		game.Do("wait 0.6");
		Assert.Equal(Data().IncomeValue, DataManager.currentMoney);
		Assert.Equal("1", DataManager.totalMoney.ToString());
		Assert.Equal("1", DataManager.overAllMoney.ToString());
		Assert.Equal("$ 1", game.Line("Money"));
		Assert.Equal("00:00:00", game.Line("Business Panel/matchStick/Timer"));
		// Every bar drops back to the same small start value after the pay.
		Assert.All(bars, bar => Assert.Equal(0.005f, bar.value));
	}

	static void SeedEveryRow(Session seed, int businessCount)
	{
		// none is not a row, so it gets no count key.
		foreach (BusinessType business in Enum.GetValues<BusinessType>().Where(business => business != BusinessType.none))
		{
			seed.Save(DataManager.BusinessTypeToString(business) + "/businessCount", businessCount);
		}
	}

	[Fact]
	public void BuyingTakesWhatTheMultiplierAndMoneyAllowAndIsKeptWithoutTheQuitButton()
	{
		using Session game = new Session(seed => seed.Save("currentMoney", "19"));
		Assert.Contains("Business Panel/matchStick/Buy tint: 1 0.5 0", game.Show());
		game.Do("multiplier");
		Assert.Equal("*10", game.Line("Multiplier/Label"));
		// Ten units at cost 2 and rate 0.065 come to 23, the same figure BusinessDataTests
		// charges.
		Assert.Equal("$ 23", game.Line("Business Panel/matchStick/Buy/Cost"));

		// Eight more units cost 17 of the 19; the ninth would cost 3.
		game.Do("buy matchStick", "wait 0.6");
		Assert.Equal(9, Data().businessCount);
		Assert.Equal("2", DataManager.currentMoney.ToString());
		Assert.Equal("9", game.Line("Business Panel/matchStick/Count"));
		Assert.Contains("Business Panel/matchStick/Buy tint: 0.5 0.5 0.5", game.Show());
		// The file already holds 2 here, before any quit, so the buy is saved as it happens.
		Assert.Equal("2", game.File("currentMoney"));

		game.Restart();
		Assert.Equal(9, Data().businessCount);

		// Every row owning 200 doubles each row's income.
		game.Restart(seed => SeedEveryRow(seed, 200));
		// One income of 1, times 200 units, times the doubling comes to 400.
		Assert.Equal("$ 400", game.Line("Business Panel/matchStick/Income"));
	}

	[Fact]
	public void HiredManagerRunsTheRowAndTheAwardsComeOnce()
	{
		using Session game = new Session(seed =>
		{
			seed.Save("currentMoney", "200000000000");
			seed.Save("totalMoney", "50000000000");
		});
		game.Do("panel managers");
		Assert.Equal("$ 750", game.Line("Managers Panel/matchStick/Manager Cost"));

		game.Do("hire matchStick");
		// 200000000000 − 750 = 199999999250.
		Assert.Equal("199999999250", DataManager.currentMoney.ToString());
		Assert.Null(game.Line("Managers Panel/matchStick/Manager Cost"));
		Assert.Equal("Human Resource! / Hired / Stick Man", game.Line("Achievement/Text"));
		Assert.Equal("True", game.File("matchStick/hasManager"));
		game.Do("wait 1.1");
		// No tap was made, so this 1 comes from the manager running the row.
		Assert.Equal("199999999251", DataManager.currentMoney.ToString());

		foreach (BusinessType business in game.scene.managers.Keys.Where(business => business != match))
		{
			game.Do("hire " + business);
		}
		Assert.Equal("Easy Go Lucky / Go And Invest!", game.Line("Achievement/Text"));
		Assert.Equal("True", game.File("casino/hasAllManagerBreach"));

		game.Do("panel info", "trade matchStick", "reset");
		// The reset zeroes money, so it is topped up before hiring again.
		DataManager.currentMoney = 1000;
		game.Do("hire matchStick");
		Assert.True(Data().hasManager);
		// The saved breach keeps the all-managers award from coming twice after a reset.
		Assert.Single(game.awards, award => award.StartsWith("allManager"));
	}

	[Fact]
	public void InvestingRaisesIncomeStepsTheCostAndReordersTheGrid()
	{
		using Session game = new Session(seed => seed.Save("currentMoney", "1000000000000000000000000"));
		game.Do("panel invest", "invest matchStick");
		Assert.Equal(5, Data().investCount);
		// Five invests with one unit give 1 × 5.
		Assert.Equal("5", Data().IncomeValue.ToString());
		Assert.Equal("Invest 187 500", game.Line("Invest Panel/Grid/matchStick/Label"));
		// After the invest, matchStick sits second in the grid, behind sweepPotato.
		Assert.Equal(new[] { "sweepPotato", "matchStick", "iceCream" }, game.scene.clickManager.m_investGrid.GetComponentsInChildren<UIInvest>().Take(3).Select(invest => invest.name));
		Assert.Contains("firstInvest matchStick 0", game.awards);

		// The first invest gave 5, so 19 more reach 100.
		for (int i = 1; i < 20; i++)
		{
			game.Do("invest matchStick");
		}
		Assert.Equal(100, Data().investCount);
		Assert.Equal(0.5f, game.scene.invests[match].uiSlider.value);
		Assert.Equal("Venture Capitalis / matchStick / Reached 100!", game.Line("Achievement/Text"));
		// The mark is saved so this award is not repeated.
		Assert.Equal("100", game.File("matchStick/investCountBreach"));
	}

	[Fact]
	public void TradingIncomeSetsThePermanentCountAndResetsTheGame()
	{
		using Session game = new Session(seed =>
		{
			seed.Save("totalMoney", "50000000000");
			seed.Save("currentMoney", "7");
			// These units must be gone after the reset.
			seed.Save("sweepPotato/businessCount", 3);
		});
		game.Do("panel info");
		Assert.Equal("Aromatic Matchstick / Trade Total Income", game.Line("Info Panel/matchStick/Title"));
		Assert.Equal("for ( *10 )", game.Line("Info Panel/matchStick/Next Count"));

		game.Do("trade matchStick");
		Assert.Equal("[ *10 ] / Income", game.Line("Reset PopUp/Permanent"));
		Assert.Equal("MatchStick", game.Line("Reset PopUp/Logos/MatchStick Logo"));
		// Cancel closes the popup without resetting anything.
		game.Do("cancel");
		Assert.DoesNotContain("open: Reset PopUp", game.Show());

		game.Do("trade matchStick", "reset");
		// A total of 5×10^10 buys 10 permanent steps, and only this survives the reset.
		Assert.Equal(10, Data().permanentCount);
		// One unit times 10 gives 10.
		Assert.Equal("10", Data().IncomeValue.ToString());
		Assert.Equal("0", DataManager.currentMoney.ToString());
		Assert.Equal("0", DataManager.totalMoney.ToString());
		Assert.Equal(0, Data(BusinessType.sweepPotato).businessCount);
		Assert.Equal("1", game.File("resetCount"));
		Assert.Contains("firstReset none 1", game.awards);
		Assert.DoesNotContain("open: Reset PopUp", game.Show());

		// 40 permanent steps unlock sweepPotato's info but not iceCream's.
		game.Restart(seed => seed.Save("matchStick/permanentCount", 40));
		game.Do("panel info");
		Assert.Null(game.Line("Info Panel/sweepPotato/Unlock"));
		Assert.Equal("Locked", game.Line("Info Panel/iceCream/Unlock"));
		Assert.Contains("informationUnlock sweepPotato 0", game.awards);
	}

	[Fact]
	public void AchievementsAreShownAndSavedAndTheirAdviceOpens()
	{
		using Session game = new Session(seed =>
		{
			SeedEveryRow(seed, 50);
			seed.Save("totalMoney", "1000000000000000");
			seed.Save("overAllMoney", "1000000000000000");
			seed.Save("currentMoney", "1000");
		});
		Assert.Equal("OverAll Money / Reached 1.00 quadrillion / Great Broker!", game.Line("Achievement/Text"));
		game.Do("wait 0.1");
		// The 25 mark is awarded as well as 50, because each milestone is reported once in turn.
		Assert.Contains("businessCount matchStick 25", game.awards);
		Assert.Contains("businessCount casino 50", game.awards);
		Assert.Contains("businessSameCount none 50", game.awards);
		Assert.Equal("50", game.File("matchStick/businessBreach"));
		Assert.Equal("1000000000000000", game.File("totalMoneyBreach"));
		Assert.Equal("1000000000000000", game.File("overAllMoneyBreach"));

		game.Do("hire matchStick", "advice");
		Assert.Equal("Managers Will Run Your Businesses Even When Youre Out!", game.Line("Income PopUp/Income"));
		Assert.Null(game.Line("Advice/Text"));
	}

	static void SeedNewDay(Session seed)
	{
		// Not a first game, so no instruction popup covers the newspaper.
		seed.Save("isFirstGame", false);
		seed.SaveTime("firstTimeLog", DateTime.Now.AddDays(-2));
		// The last paper was yesterday, so today counts as a new day.
		seed.SaveTime("lastNewsTimeLog", DateTime.Now.AddDays(-1));
	}

	[Fact]
	public void NewspaperComesOnANewDayAndShowsEachBonusOnceRead()
	{
		using (Session sameDay = new Session())
		{
			// On the same day the paper is not opened at all.
			Assert.Equal("not shown: news\n", sameDay.scene.Do("news"));
			sameDay.Do("wait 0.1");
			Assert.DoesNotContain("firstNewsPaper none 0", sameDay.awards);
		}
		using Session game = new Session(SeedNewDay);
		Assert.NotNull(game.Line("Newspaper/Headline"));
		Assert.Equal(DateTime.Today, DateTime.FromBinary(long.Parse(game.File("lastNewsTimeLog"))).Date);
		// The bonus stays hidden until the paper is read.
		Assert.Null(game.Line("Business Panel/matchStick/Notification/Bonus"));

		game.Do("news", "wait 0.1");
		Assert.Null(game.Line("Newspaper/Headline"));
		Assert.Contains("firstNewsPaper none 0", game.awards);
		Assert.Equal("True", game.File("isNewsPaperRead"));
		foreach (UIBusinessBar row in game.scene.rows.Values)
		{
			int bonus = Data(row.businessType).newsBonus;
			string shown = game.Line("Business Panel/" + row.businessType + "/Notification/Bonus");
			// Positive bonuses show with a star, negative ones as they are, and zero shows
			// nothing.
			Assert.Equal(bonus > 0 ? "*" + bonus : bonus < 0 ? bonus.ToString() : null, shown);
		}
	}

	[Fact]
	public void ProfileShowsDaysIncomesResetsAndTrophies()
	{
		using Session game = new Session(seed =>
		{
			seed.SaveTime("firstTimeLog", DateTime.Now.AddDays(-2));
			seed.Save("totalMoney", "1234567");
			seed.Save("overAllMoney", "9876543210");
			seed.Save("overAllMoneyBreach", "1000000000000000");
			seed.Save("resetCount", 3);
			seed.Save("resetBreach", 3);
			seed.Save("matchStick/investCountBreach", 100);
			seed.Save("matchStick/isFirstInvest", true);
		});
		game.Do("panel profile", "wait 1");
		Assert.Equal("2 Days", game.Line("Profile Panel/Days Played"));
		Assert.Equal("1 234 567", game.Line("Profile Panel/Total Income"));
		// 9876543210 shows as 9.87: the digits are cut, not rounded.
		Assert.Equal("9.87 billion", game.Line("Profile Panel/Overall Income"));
		Assert.Equal("3", game.Line("Profile Panel/Resets"));
		// 100 invests 1, first invest 1, resets 1 + 3 / 2, total money from 10^12 1, overall from 10^12 to 10^15 2.
		Assert.Equal(7, DataManager.totalAchievement);
	}

	[Fact]
	public void PanelsFollowTheButtonsTheHistoryAndTheKeys()
	{
		using Session game = new Session();
		game.Do("panel city");
		// Only one panel is open at a time.
		Assert.Equal(new[] { "open: City Panel (isMovingIn)" }, game.Show().Split('\n').Where(line => line.Contains("Panel (")));
		game.Do("panel managers", "key escape");
		Assert.Contains("open: City Panel (isMovingIn)", game.Show());
		// Escape walks back through the history to the business panel.
		game.Do("key escape", "key escape");
		Assert.Contains("open: Business Panel (isMovingIn)", game.Show());
		Assert.Equal(GameState.business, DataManager.GetCurrentGameState());

		game.Do("key menu");
		Assert.Contains("open: Profile Panel (isMovingIn)", game.Show());
		game.Do("key menu");
		Assert.Contains("open: Business Panel (isMovingIn)", game.Show());

		DataManager.currentMoney = 5;
		DataManager.totalMoney = 9;
		game.Do("panel info");
		// The info panel shows total money, not current money.
		Assert.Equal("$ 9", game.Line("Money"));
		game.Do("key home");
		Assert.Equal("$ 5", game.Line("Money"));
		// A second home from the business panel quits.
		game.Do("key home");
		Assert.True(PlayerLoop.quitting);
	}

	[Fact]
	public void SoundTogglesAreKeptAndRespected()
	{
		using Session game = new Session();
		Assert.Equal("True", game.File("SFX"));
		game.Do("sfx");
		Assert.True(SoundManager.IsSFXMuted());
		Assert.Equal("False", game.File("SFX"));
		int printed = game.Output.Length;
		game.Do("panel city");
		// With SFX muted, opening a panel prints no sound.
		Assert.DoesNotContain("sound", game.Output.Substring(printed));

		game.Do("bgm");
		Assert.True(SoundManager.IsMusicMuted());
		// Both toggles must survive a restart, not just the SFX one.
		game.Restart();
		Assert.Contains("toggles: SFX off, BGM off", game.Show());
		Assert.True(SoundManager.IsSFXMuted());
		game.Do("sfx", "bgm");
		Assert.False(SoundManager.IsSFXMuted());
		Assert.Equal("True", game.File("BGM"));
		game.Restart();
		Assert.Equal("True", game.File("SFX"));
		Assert.Equal("True", game.File("BGM"));
	}

	[Fact]
	public void AutosavePauseAndResumePayTheTimeAway()
	{
		using Session game = new Session(seed => seed.Save("matchStick/hasManager", true));
		game.Do("wait 0.6");
		Assert.Equal("1", DataManager.currentMoney.ToString());
		// Autosave writes the paid money without a quit.
		Assert.Equal("1", game.File("currentMoney"));

		game.Do("pause", "wait 2");
		// While paused no income is paid, and the pause stamps lastTimeLog.
		Assert.Equal("1", DataManager.currentMoney.ToString());
		Assert.InRange(DateTime.Now - DateTime.FromBinary(long.Parse(game.File("lastTimeLog"))), TimeSpan.Zero, TimeSpan.FromSeconds(5));

		// Backdating the log makes the resume pay two hours away.
		DataManager.lastTimeLog = DateTime.Now.AddHours(-2);
		game.Do("resume");
		Assert.InRange(int.Parse(DataManager.currentMoney.ToString()), 7199, 7201);
		Assert.Equal("( 2 Hrs Gone )", game.Line("Income PopUp/Title"));
	}

	[Fact]
	public void QuitShowsTheInterstitialOnceLoadedAndSavesEverything()
	{
		using Session game = new Session();
		game.Do("wait 10.1");
		// The banner appears about 10 seconds into play.
		Assert.Contains("ad banner 1 shown at UpperCenter", game.Output);
		game.Do("tap matchStick", "wait 60");
		// The interstitial is held back until quit.
		Assert.DoesNotContain("ad interstitial", game.Output);

		game.Do("quit");
		Assert.Contains("ad interstitial", game.Output);
		Assert.True(PlayerLoop.quitting);
		Assert.Equal("1", game.File("currentMoney"));
		// Row progress is saved on quit too.
		Assert.NotEqual("1", game.File("matchStick/currentTime"));
	}

	[Fact]
	public void SocialPostsSignInFirstThenPost()
	{
		using Session game = new Session();
		// The first post only signs in.
		game.Do("post achievement");
		Assert.Contains("social signed in", game.Output);
		Assert.DoesNotContain("social post", game.Output);

		game.Do("post achievement");
		Assert.Contains("social post: Broker's Achievements | I achieved 0 trophies", game.Output);
		game.Do("post income");
		Assert.DoesNotContain("I'm so Rich", game.Output);
		game.Do("post income", "like");
		Assert.Contains("I earn $0 in Broker Bandit!", game.Output);
		Assert.Contains("open https://www.facebook.com/unionassets", game.Output);
	}

	[Fact]
	public void ClicksAndRowsPlayTheirSoundsParticlesAndAnimations()
	{
		using Session game = new Session(seed =>
		{
			SeedNewDay(seed);
			seed.Save("currentMoney", "10");
		});
		game.Do("buy matchStick");
		Transform particle = game.scene.rows[match].transform.Find("purchase");
		Assert.True(particle.gameObject.activeSelf);
		// The particle and its glow both draw at sorting order 10.
		Assert.Equal(10, particle.renderer.sortingOrder);
		Assert.Equal(10, particle.Find("Glow").renderer.sortingOrder);
		Assert.Contains("sound purchase", game.Output);

		game.Do("panel city", "wait 3.1");
		// The particle switches off again within 3.1 s.
		Assert.False(particle.gameObject.activeSelf);
		Assert.Contains("sound menu", game.Output);
		Assert.Contains(game.scene.root.Find("Menu").Find("city").GetComponent<Animator>().Bools, pair => pair.Key == "isClick");

		game.Do("exit");
		Assert.Null(game.Line("Newspaper/Headline"));
		game.Do("wait 7");
		Assert.True(game.scene.rows[match].GetComponent<Animator>().GetBool("isToAnimate"));
	}

	[Fact]
	public void AmountsAreGroupedOrNamed()
	{
		Assert.Equal("1 234 567", NumberManager.NumberToText("1234567"));
		Assert.Equal("1.23 billion", NumberManager.NumberToText("1234567890"));
		Assert.Equal("12.34 decillion", NumberManager.NumberToText("12345678901234567890123456789012345"));
	}
}
