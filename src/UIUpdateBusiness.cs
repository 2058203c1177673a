using UnityEngine;

public class UIUpdateBusiness : MonoBehaviour
{
	//Member Attributes
	public UILabel costLabel;
	public UILabel upgradeLabel;
	public UILabel permanentLabel;
	public UILabel incomeLabel;
	/// <summary>
	/// This must name a business present in businessDatas, because every refresh looks it up
	/// directly.
	/// </summary>
	public BusinessType businessType = BusinessType.none;

	//Function is Getting Subscribed
	void OnEnable ()
	{
		//Subscribe to Event Handler
		EventManager.OnUIUpdate += OnUIUpdate;
		// Subscribed only while enabled and removed again in OnDisable, so a disabled or destroyed
		// label gets no calls.
		EventManager.OnGameReset += OnGameReset;
	}
	
	//Use this for initialization
	void Start ()
	{
		//Update Upgrade Cost & Labels
		UpdateBusiness ();
	}

	//Function to Update Upgrade Cost & Label
	void UpdateBusiness ()
	{
		//Update Business Cost
		costLabel.text = "$ " + NumberManager.NumberToText (DataManager.businessDatas [businessType].upgradeCost.ToString ());
	}

	//Function is Called Whenever UI Gets Updated
	void OnUIUpdate ()
	{
		// Only the cost label is written. The upgrade, permanent and income labels are not touched
		// here.
		UpdateBusiness ();
	}
	
	//Function is Called Whenever Game is Reset
	void OnGameReset ()
	{
		UpdateBusiness ();
	}
	
	//Function is Getting Unsubscribed
	void OnDisable ()
	{
		//Unsubscribe from Event Handler
		EventManager.OnUIUpdate -= OnUIUpdate;
		EventManager.OnGameReset -= OnGameReset;
	}
}
