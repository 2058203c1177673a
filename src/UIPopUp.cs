using UnityEngine;
using System.Collections;

//This Class Handles Pop Up Event in Restaurant Lobby
public class UIPopUp : MonoBehaviour {

	//Public Attributes
	public UILabel permanentLabel;
	public Animator myAnimator;
	public Transform businessCollectionTransform;

	//Private Attributes
	private BusinessType businessType = BusinessType.none;

	//Business Pop Out Function
	public void PopOut (BusinessType business) {
		// Storing the business marks the pop-up as open. ResetBusinesses does nothing while this
		// is none.
		businessType = business;
		// The multiplier previewed here uses the same total money that SetPermaCount receives on
		// reset, so the label shows the bonus the player would get.
		permanentLabel.text = "[ *" + DataManager.businessDatas [business].GetNextPermaCount (DataManager.totalMoney) + " ]\nIncome";
		EnableProperIcon (business);
		myAnimator.SetBool ("isPopOut", true);
	}

	//Function to Enable Proper Business Logo Icon
	void EnableProperIcon (BusinessType business)
	{
		// Any business without its own case, including none, falls back to the match stick logo.
		switch (business)
		{
		case BusinessType.matchStick:
			SetActiveIcon ("MatchStick Logo");
			break;
		case BusinessType.sweepPotato:
			SetActiveIcon ("SweetPotato Logo");
			break;
		case BusinessType.iceCream:
			SetActiveIcon ("IceCream Logo");
			break;
		case BusinessType.burger:
			SetActiveIcon ("Burger Logo");
			break;
		case BusinessType.foodTruck:
			SetActiveIcon ("FoodTruck Logo");
			break;
		case BusinessType.restaurant:
			SetActiveIcon ("Restaurant Logo");
			break;
		case BusinessType.hotel:
			SetActiveIcon ("Hotel Logo");
			break;
		case BusinessType.cinema:
			SetActiveIcon ("Cinema Logo");
			break;
		case BusinessType.bank:
			SetActiveIcon ("Bank Logo");
			break;
		case BusinessType.casino:
			SetActiveIcon ("Casino Logo");
			break;
		default:
			SetActiveIcon ("MatchStick Logo");
			break;
		}
	}

	//Function to Set Icon Redundantly
	void SetActiveIcon (string iconName)
	{
		foreach (Transform child in businessCollectionTransform)
		{
			// The "Permanent Income" child always stays visible. Every other child is shown only
			// when its name matches the logo name exactly.
			if (child.name != "Permanent Income")
			{
				if (child.name == iconName)
					child.gameObject.SetActive (true);
				else
					child.gameObject.SetActive (false);
			}
			else
				child.gameObject.SetActive (true);
		}
	}

	//Business Pop In Function
	public void PopIn () {
		myAnimator.SetBool ("isPopOut", false);
		// Cleared so that a reset press after closing cannot reset anything.
		businessType = BusinessType.none;
	}

	//Disable After Some Time After Popping In
	IEnumerator DisableMySelf ()
	{
		//Wait for Some Time
		yield return new WaitForSeconds (2.0f);

		//Disable the Pop Up Window
		gameObject.SetActive (false);
	}

	//Business Reset Button Function
	public void ResetBusinesses ()
	{
		//Return if the Pop Up is Closed
		if (businessType == BusinessType.none)
			return;

		//Update Reset Count & Generate Event if New Reset Count is Breached
		DataManager.resetCount ++;
		// The first reset raises firstReset and sets the breach to 1. After that, the achievement
		// fires every second reset: at count 3 the breach becomes 3, then 5, 7 and so on.
		if (DataManager.resetBreach == 0 && DataManager.resetCount == 1)
		{
			DataManager.resetBreach ++;
			EventManager.RunAchievement (AchievementType.firstReset, BusinessType.none, DataManager.resetCount);
		}
		else if (DataManager.resetCount >= DataManager.resetBreach + 2)
		{
			DataManager.resetBreach = DataManager.resetCount;
			EventManager.RunAchievement (AchievementType.resetCount, BusinessType.none, DataManager.resetCount);
		}

		//Update Permanent Count
		DataManager.businessDatas [businessType].SetPermaCount (DataManager.totalMoney);

		//Generate Information Event if New Permanent Count is Breached for Any Business
		foreach (var businessData in DataManager.businessDatas)
		{
			//Check for Information Breach Event
			if (businessData.Value.IsPermaCountBreached)
				EventManager.RunAchievement (AchievementType.informationCount, businessData.Key, businessData.Value.permanentCount);
		}
		
		//Save Data on File
		DataManager.SaveResettedGameData ();
		
		//Run Score Update & UI Reset
		EventManager.RunScoreUpdate ();
		// Listeners refresh only after the new permanent count has been set and saved. The game
		// reset event is raised last.
		EventManager.RunUIUpdate ();
		EventManager.RunUIGridUpdate ();
		EventManager.RunGameReset ();
	}
}
