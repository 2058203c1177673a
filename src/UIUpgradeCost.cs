using UnityEngine;

public class UIUpgradeCost : MonoBehaviour
{
	//Member Attributes
	public UILabel costLabel;
	public BusinessType businessType = BusinessType.none;
	
	//Function is Getting Subscribed
	void OnEnable ()
	{
		//Subscribe to Event Handler
		EventManager.OnUIUpdate += OnUIUpdate;
		// Subscribed only while enabled and removed in OnDisable, so a disabled object receives no
		// refresh calls.
		EventManager.OnGameReset += OnGameReset;
	}
	
	//Use this for initialization
	void Start ()
	{
		//Update Upgrade Cost
		costLabel.text = "$ " + NumberManager.NumberToText (DataManager.businessDatas [businessType].upgradeCost.ToString ());
	}
	
	//Function is Called Whenever UI Gets Updated
	void OnUIUpdate ()
	{
		// Both events re-run Start, which only rewrites the cost label.
		Start ();
	}

	//Function is Called Whenever Game is Reset
	void OnGameReset ()
	{
		Start ();
	}

	//Function is Getting Unsubscribed
	void OnDisable ()
	{
		//Unsubscribe from Event Handler
		EventManager.OnUIUpdate -= OnUIUpdate;
		EventManager.OnGameReset -= OnGameReset;
	}
}
