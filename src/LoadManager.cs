/*
 * Builds the game's economy at scene start. Awake loads saved data, writes a fixed set of
 * per-business parameters into the DataManager.businessDatas entries, and, for a returning player,
 * works out the money earned while away and shows it in uiIncomePopUp. The parameters come from
 * the private fields below, one per business and kind, grouped by the field they set. Start then
 * raises the score and UI update events and schedules the object's own removal, so the component
 * does its work once per scene load.
 */
using UnityEngine;
using ScottGarland;

public class LoadManager : MonoBehaviour
{
	/// <summary>
	/// Receives the offline earnings and time away through NotifyLastIncome. It must be assigned in
	/// the Inspector, or Awake fails at that call for any returning player.
	/// </summary>
	public UIIncomePopUp uiIncomePopUp;

	//update cost
	private BigInteger m_matchStickUpgradeCost = new BigInteger("2");
	/// <summary>
	/// Together with the matchStick value above, each upgrade cost is a fixed multiple of the one
	/// before: 20 = 2 × 10, 220 = 20 × 11, 2640 = 220 × 12, rising to × 15 for hotel (7207200).
	/// After hotel the factor falls by 0.5 per business, down to × 13.5 for casino (1463061600 ×
	/// 13.5 = 19751331600).
	/// </summary>
	private BigInteger m_sweetPotatoUpgradeCost = new BigInteger("20");
	private BigInteger m_iceCreamUpgradeCost = new BigInteger("220");
	private BigInteger m_burgerUpgradeCost = new BigInteger("2640");
	private BigInteger m_foodTruckUpgradeCost = new BigInteger("34320");
	private BigInteger m_restaurantUpgradeCost = new BigInteger("480480");
	private BigInteger m_hotelUpgradeCost = new BigInteger("7207200");
	private BigInteger m_cinemaUpgradeCost = new BigInteger("104504400");
	private BigInteger m_bankUpgradeCost = new BigInteger("1463061600");
	private BigInteger m_casinoUpgradeCost = new BigInteger("19751331600");
	
	//initial income
	private BigInteger m_matchStickInitialIncome = new BigInteger("1");
	/// <summary>
	/// Starting income runs from matchStick's 1 above to casino's 44108064000. Unlike the costs,
	/// these values keep no single ratio: 15 / 1 = 15, but 154 / 15 is about 10.3.
	/// </summary>
	private BigInteger m_sweetPotatoInitialIncome = new BigInteger("15");
	private BigInteger m_iceCreamInitialIncome = new BigInteger("154");
	private BigInteger m_burgerInitialIncome = new BigInteger("1716");
	private BigInteger m_foodTruckInitialIncome = new BigInteger("20592");
	private BigInteger m_restaurantInitialIncome = new BigInteger("264264");
	private BigInteger m_hotelInitialIncome = new BigInteger("4144140");
	private BigInteger m_cinemaInitialIncome = new BigInteger("69189120");
	private BigInteger m_bankInitialIncome = new BigInteger("1225224000");
	private BigInteger m_casinoInitialIncome = new BigInteger("44108064000");
	
	//update rate
	private float m_matchStickUpgradeRate = 0.065f;
	/// <summary>
	/// Including matchStick's 0.065 above, sweetPotato has the highest rate at 0.1. From iceCream
	/// on, each business is 0.005 lower than the one before, ending at 0.06 for casino, below
	/// matchStick's rate.
	/// </summary>
	private float m_sweetPotatoUpgradeRate = 0.1f;
	private float m_iceCreamUpgradeRate = 0.095f;
	private float m_burgerUpgradeRate = 0.09f;
	private float m_foodTruckUpgradeRate = 0.085f;
	private float m_restaurantUpgradeRate = 0.08f;
	private float m_hotelUpgradeRate = 0.075f;
	private float m_cinemaUpgradeRate = 0.07f;
	private float m_bankUpgradeRate = 0.065f;
	private float m_casinoUpgradeRate = 0.06f;
	
	//initial timer
	private float m_matchStickInitialTimer = 1.0f;
	/// <summary>
	/// From matchStick's 1.0 above to bank's 5512.5, the timers grow by factors of 4, 2, 2.5, 2.5,
	/// 3, 3, 3.5 and 3.5 (1575 × 3.5 = 5512.5). Casino's 20050 is about 3.64 times bank's. They are
	/// floats, so the half in 5512.5 is kept.
	/// </summary>
	private float m_sweetPotatoInitialTimer = 4.0f;
	private float m_iceCreamInitialTimer = 8.0f;
	private float m_burgerInitialTimer = 20.0f;
	private float m_foodTruckInitialTimer = 50.0f;
	private float m_restaurantInitialTimer = 150.0f;
	private float m_hotelInitialTimer = 450.0f;
	private float m_cinemaInitialTimer = 1575.0f;
	private float m_bankInitialTimer = 5512.5f;
	private float m_casinoInitialTimer = 20050.0f;
	
	//manager cost
	private BigInteger m_matchStickManagerCost = new BigInteger("750");
	/// <summary>
	/// Manager costs run from matchStick's 750 above to casino's 54000000000, and Awake copies each
	/// one into managerCost.
	/// </summary>
	private BigInteger m_sweetPotatoManagerCost = new BigInteger("15000");
	private BigInteger m_iceCreamManagerCost = new BigInteger("420000");
	private BigInteger m_burgerManagerCost = new BigInteger("3600000");
	private BigInteger m_foodTruckManagerCost = new BigInteger("9500000");
	private BigInteger m_restaurantManagerCost = new BigInteger("81000000");
	private BigInteger m_hotelManagerCost = new BigInteger("756000000");
	private BigInteger m_cinemaManagerCost = new BigInteger("1200000000");
	private BigInteger m_bankManagerCost = new BigInteger("22000000000");
	private BigInteger m_casinoManagerCost = new BigInteger("54000000000");
	
	//initial investment
	private BigInteger m_matchStickInitialInvestment = new BigInteger("75000");
	/// <summary>
	/// The initial investments form a chain from matchStick's 75000 above. Each is the previous
	/// value times 2, 3, 4, 5, 6, then 6.5, 7, 7.5 and 8; for example, 54000000 × 6.5 = 351000000
	/// for hotel and 18427500000 × 8 = 147420000000 for casino.
	/// </summary>
	private BigInteger m_sweetPotatoInitialInvestment = new BigInteger("150000");
	private BigInteger m_iceCreamInitialInvestment = new BigInteger("450000");
	private BigInteger m_burgerInitialInvestment = new BigInteger("1800000");
	private BigInteger m_foodTruckInitialInvestment = new BigInteger("9000000");
	private BigInteger m_restaurantInitialInvestment = new BigInteger("54000000");
	private BigInteger m_hotelInitialInvestment = new BigInteger("351000000");
	private BigInteger m_cinemaInitialInvestment = new BigInteger("2457000000");
	private BigInteger m_bankInitialInvestment = new BigInteger("18427500000");
	private BigInteger m_casinoInitialInvestment = new BigInteger("147420000000");
	
	//initial perma cost
	private BigInteger m_matchStickInitialPermaCost = new BigInteger("20000000000");
	/// <summary>
	/// Perma costs run from 20000000000 for matchStick above to 360000000000000 for casino. All ten
	/// would still fit in a 64-bit long, but they are stored as BigInteger like the costs above.
	/// </summary>
	private BigInteger m_sweetPotatoInitialPermaCost = new BigInteger("60000000000");
	private BigInteger m_iceCreamInitialPermaCost = new BigInteger("120000000000");
	private BigInteger m_burgerInitialPermaCost = new BigInteger("360000000000");
	private BigInteger m_foodTruckInitialPermaCost = new BigInteger("1200000000000");
	private BigInteger m_restaurantInitialPermaCost = new BigInteger("6000000000000");
	private BigInteger m_hotelInitialPermaCost = new BigInteger("20000000000000");
	private BigInteger m_cinemaInitialPermaCost = new BigInteger("60000000000000");
	private BigInteger m_bankInitialPermaCost = new BigInteger("120000000000000");
	private BigInteger m_casinoInitialPermaCost = new BigInteger("360000000000000");

	/// <summary>
	/// Unity runs Awake before any Start in the scene, so these parameters and the offline payout
	/// are in place before other managers start. NewsManager.Start, for example, reads the
	/// currentTimeLog that is set here.
	/// </summary>
	void Awake()
	{
		// The load runs first so the assignments below overwrite whatever it left in these seven
		// fields. The source fields are private and not serialized, so the Inspector cannot change
		// them, and the code is the only place to edit them.
		DataManager.LoadAllData();

		#region Initialize BusinessDatas
		// Each indexer lookup expects an entry for all ten business types to exist already, and
		// BusinessType.none gets none of these values. A new business type needs its own seven
		// fields plus a line in each of the seven groups.
		DataManager.businessDatas[BusinessType.matchStick].upgradeCost = m_matchStickUpgradeCost;
		DataManager.businessDatas[BusinessType.sweepPotato].upgradeCost = m_sweetPotatoUpgradeCost;
		DataManager.businessDatas[BusinessType.iceCream].upgradeCost = m_iceCreamUpgradeCost;
		DataManager.businessDatas[BusinessType.burger].upgradeCost = m_burgerUpgradeCost;
		DataManager.businessDatas[BusinessType.foodTruck].upgradeCost = m_foodTruckUpgradeCost;
		DataManager.businessDatas[BusinessType.restaurant].upgradeCost = m_restaurantUpgradeCost;
		DataManager.businessDatas[BusinessType.hotel].upgradeCost = m_hotelUpgradeCost;
		DataManager.businessDatas[BusinessType.cinema].upgradeCost = m_cinemaUpgradeCost;
		DataManager.businessDatas[BusinessType.bank].upgradeCost = m_bankUpgradeCost;
		DataManager.businessDatas[BusinessType.casino].upgradeCost = m_casinoUpgradeCost;

		DataManager.businessDatas[BusinessType.matchStick].initialIncome = m_matchStickInitialIncome;
		DataManager.businessDatas[BusinessType.sweepPotato].initialIncome = m_sweetPotatoInitialIncome;
		DataManager.businessDatas[BusinessType.iceCream].initialIncome = m_iceCreamInitialIncome;
		DataManager.businessDatas[BusinessType.burger].initialIncome = m_burgerInitialIncome;
		DataManager.businessDatas[BusinessType.foodTruck].initialIncome = m_foodTruckInitialIncome;
		DataManager.businessDatas[BusinessType.restaurant].initialIncome = m_restaurantInitialIncome;
		DataManager.businessDatas[BusinessType.hotel].initialIncome = m_hotelInitialIncome;
		DataManager.businessDatas[BusinessType.cinema].initialIncome = m_cinemaInitialIncome;
		DataManager.businessDatas[BusinessType.bank].initialIncome = m_bankInitialIncome;
		DataManager.businessDatas[BusinessType.casino].initialIncome = m_casinoInitialIncome;

		DataManager.businessDatas[BusinessType.matchStick].upgradeRate = m_matchStickUpgradeRate;
		DataManager.businessDatas[BusinessType.sweepPotato].upgradeRate = m_sweetPotatoUpgradeRate;
		DataManager.businessDatas[BusinessType.iceCream].upgradeRate = m_iceCreamUpgradeRate;
		DataManager.businessDatas[BusinessType.burger].upgradeRate = m_burgerUpgradeRate;
		DataManager.businessDatas[BusinessType.foodTruck].upgradeRate = m_foodTruckUpgradeRate;
		DataManager.businessDatas[BusinessType.restaurant].upgradeRate = m_restaurantUpgradeRate;
		DataManager.businessDatas[BusinessType.hotel].upgradeRate = m_hotelUpgradeRate;
		DataManager.businessDatas[BusinessType.cinema].upgradeRate = m_cinemaUpgradeRate;
		DataManager.businessDatas[BusinessType.bank].upgradeRate = m_bankUpgradeRate;
		DataManager.businessDatas[BusinessType.casino].upgradeRate = m_casinoUpgradeRate;

		DataManager.businessDatas[BusinessType.matchStick].initialTimer = m_matchStickInitialTimer;
		DataManager.businessDatas[BusinessType.sweepPotato].initialTimer = m_sweetPotatoInitialTimer;
		DataManager.businessDatas[BusinessType.iceCream].initialTimer = m_iceCreamInitialTimer;
		DataManager.businessDatas[BusinessType.burger].initialTimer = m_burgerInitialTimer;
		DataManager.businessDatas[BusinessType.foodTruck].initialTimer = m_foodTruckInitialTimer;
		DataManager.businessDatas[BusinessType.restaurant].initialTimer = m_restaurantInitialTimer;
		DataManager.businessDatas[BusinessType.hotel].initialTimer = m_hotelInitialTimer;
		DataManager.businessDatas[BusinessType.cinema].initialTimer = m_cinemaInitialTimer;
		DataManager.businessDatas[BusinessType.bank].initialTimer = m_bankInitialTimer;
		DataManager.businessDatas[BusinessType.casino].initialTimer = m_casinoInitialTimer;

		DataManager.businessDatas[BusinessType.matchStick].managerCost = m_matchStickManagerCost;
		DataManager.businessDatas[BusinessType.sweepPotato].managerCost = m_sweetPotatoManagerCost;
		DataManager.businessDatas[BusinessType.iceCream].managerCost = m_iceCreamManagerCost;
		DataManager.businessDatas[BusinessType.burger].managerCost = m_burgerManagerCost;
		DataManager.businessDatas[BusinessType.foodTruck].managerCost = m_foodTruckManagerCost;
		DataManager.businessDatas[BusinessType.restaurant].managerCost = m_restaurantManagerCost;
		DataManager.businessDatas[BusinessType.hotel].managerCost = m_hotelManagerCost;
		DataManager.businessDatas[BusinessType.cinema].managerCost = m_cinemaManagerCost;
		DataManager.businessDatas[BusinessType.bank].managerCost = m_bankManagerCost;
		DataManager.businessDatas[BusinessType.casino].managerCost = m_casinoManagerCost;

		DataManager.businessDatas[BusinessType.matchStick].initialInvestment = m_matchStickInitialInvestment;
		DataManager.businessDatas[BusinessType.sweepPotato].initialInvestment = m_sweetPotatoInitialInvestment;
		DataManager.businessDatas[BusinessType.iceCream].initialInvestment = m_iceCreamInitialInvestment;
		DataManager.businessDatas[BusinessType.burger].initialInvestment = m_burgerInitialInvestment;
		DataManager.businessDatas[BusinessType.foodTruck].initialInvestment = m_foodTruckInitialInvestment;
		DataManager.businessDatas[BusinessType.restaurant].initialInvestment = m_restaurantInitialInvestment;
		DataManager.businessDatas[BusinessType.hotel].initialInvestment = m_hotelInitialInvestment;
		DataManager.businessDatas[BusinessType.cinema].initialInvestment = m_cinemaInitialInvestment;
		DataManager.businessDatas[BusinessType.bank].initialInvestment = m_bankInitialInvestment;
		DataManager.businessDatas[BusinessType.casino].initialInvestment = m_casinoInitialInvestment;

		DataManager.businessDatas[BusinessType.matchStick].initialPermaCost = m_matchStickInitialPermaCost;
		DataManager.businessDatas[BusinessType.sweepPotato].initialPermaCost = m_sweetPotatoInitialPermaCost;
		DataManager.businessDatas[BusinessType.iceCream].initialPermaCost = m_iceCreamInitialPermaCost;
		DataManager.businessDatas[BusinessType.burger].initialPermaCost = m_burgerInitialPermaCost;
		DataManager.businessDatas[BusinessType.foodTruck].initialPermaCost = m_foodTruckInitialPermaCost;
		DataManager.businessDatas[BusinessType.restaurant].initialPermaCost = m_restaurantInitialPermaCost;
		DataManager.businessDatas[BusinessType.hotel].initialPermaCost = m_hotelInitialPermaCost;
		DataManager.businessDatas[BusinessType.cinema].initialPermaCost = m_cinemaInitialPermaCost;
		DataManager.businessDatas[BusinessType.bank].initialPermaCost = m_bankInitialPermaCost;
		DataManager.businessDatas[BusinessType.casino].initialPermaCost = m_casinoInitialPermaCost;
		#endregion
		
		// currentTimeLog is stamped before HoursOut, MinutesOut, SecondsOut and UpdateMoneys are
		// read. SaveManager.OnApplicationFocus follows the same order when the app regains focus.
		DataManager.currentTimeLog = System.DateTime.Now;
		// On a first game no earnings popup is shown, but AlignMultiplier still runs below in both
		// cases.
		if (DataManager.isFirstGame == false)
		{
			int hours = DataManager.HoursOut;
			int minutes = DataManager.MinutesOut;
			float seconds = DataManager.SecondsOut;
			
			BigInteger money = DataManager.UpdateMoneys(); //calculating!
			
			uiIncomePopUp.NotifyLastIncome(money, hours, minutes, seconds);
		}
		
		DataManager.AlignMultiplier();
	}

	void Start()
	{
		// These are raised in Start, after every Awake, so the first score and UI refresh see the
		// values set in Awake.
		EventManager.RunScoreUpdate();
		EventManager.RunUIUpdate();
		// The object removes itself one second later. Running this setup again needs a new
		// instance, such as after a scene reload.
		Destroy(gameObject, 1.0f);
	}
}
