/// <summary>
/// Named value sets for achievements, business kinds, game screens, particle effects and sound
/// effects; each ends with none, and members get implicit integers in declared order.
/// </summary>
public enum AchievementType   {
	businessCount,
	businessSameCount,
	resetCount,
	firstReset,
	informationUnlock,
	informationCount,
	investCount,
	firstInvest,
	businessManager,
	allManager,
	totalMoney,
	overAllMoney,
	dobroGratitude,
	iLoveYouJem,
	firstNewsPaper,
	none
}
public enum BusinessType
{
	matchStick,
	sweepPotato,
	iceCream,
	burger,
	foodTruck,
	restaurant,
	hotel,
	cinema,
	bank,
	casino,
	none
}
public enum GameState
{
	business,
	invest,
	managers,
	profile,
	city,
	info,
	none
}
public enum  ParticleType {
	purchase,
	menu,
	invest,
	reset,
	news,
	none
}
public enum SFXType {
	/// <summary>
	/// Inserting notification shifts later members, so menu is 1 in ParticleType but 2 here.
	/// </summary>
	purchase,
	notification,
	menu,
	invest,
	reset,
	news,
	none
}
