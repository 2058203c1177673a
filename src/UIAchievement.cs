/*
 * Turns achievement events into on-screen notifications and saved progress. While enabled, the
 * component listens to EventManager.OnAchievement. SetAchievement picks the text for the
 * achievement type, PlayNotification shows it with an animation and a sound, and a DataManager
 * save call keeps the matching record. Some types also activate the advice button and pass it a
 * longer message through StoreAdvice.
 */
using UnityEngine;

public class UIAchievement : MonoBehaviour 
{

	/// <summary>
	/// Each notification overwrites this label, so only the latest one is visible.
	/// </summary>
	public UILabel achievementLabel;
	/// <summary>
	/// Needs states named "No State" and "UI Achievement" on layer 0 for PlayNotification.
	/// </summary>
	public Animator myAnimator;
	public GameObject adviceButtonObject;

	/// <summary>
	/// Subscribed only while enabled. An event raised while the component is disabled is not shown,
	/// and its save call below does not run.
	/// </summary>
	void OnEnable()
	{
		EventManager.OnAchievement += OnAchievement;
	}

	/// <summary>
	/// anyValue carries a count for the business count, same-count and information-count types; the
	/// other types ignore it.
	/// </summary>
	void OnAchievement(AchievementType achievement, BusinessType business, int anyValue)
	{
		SetAchievement(achievement, business, anyValue);
	}

	void SetAchievement(AchievementType achievement, BusinessType business, int anyValue)
	{
		
		string message = string.Empty;
		switch (achievement)
		{
		case AchievementType.businessCount: 
				// Example: a business reaching 25 with anyValue 25 shows the business name,
				// "Reached 25" and "Speed Doubled!" on three lines.
				PlayNotification(DataManager.BusinessTypeToString(business) + "\nReached " + anyValue + "\nSpeed Doubled!");
				DataManager.SaveBusinessData(business); break;
			
		case AchievementType.businessSameCount:
				PlayNotification("All Business\nReached ( " + anyValue + " )\nSpeed Doubled!");
				// Saves every business record, whereas the single-business case above saves only
				// one.
				DataManager.SaveBusinessDatas(); break;
			
		// Both reset types save the same two values and differ only in their text.
		case AchievementType.firstReset:
				PlayNotification("New Beginnings\nFor You\nMy Everything!"); 
				DataManager.SaveResetBreach();
				DataManager.SaveResetCount();
				break;
			
		case AchievementType.resetCount:
				PlayNotification(achievementLabel.text = "Greater Start?\nGreat Job!"); 
				DataManager.SaveResetBreach();
				DataManager.SaveResetCount();
				break;
			
		case AchievementType.informationUnlock: 
				PlayNotification( "Opportunistic\n" + DataManager.BusinessTypeToString(business) + " next!"); 
				DataManager.SaveIsUnlockBreach(business); break;
			
		case AchievementType.informationCount: 
				PlayNotification("Permanent Earner\n" + DataManager.BusinessTypeToString(business) + "\nReached " + anyValue + "!");
				DataManager.SaveInfoCountBreach(business); break;
			
		case AchievementType.firstInvest: 
				message = "Invest More to Multiply Your Income and Also Speed Up Its Processing!";
				adviceButtonObject.SetActive(true);
				// DontRequireReceiver avoids an error when no component on the button has a
				// StoreAdvice method.
				adviceButtonObject.SendMessage("StoreAdvice", message, SendMessageOptions.DontRequireReceiver);

				PlayNotification("Capitalist\nYour First Step\nTo Success!"); 
				DataManager.SaveBusinessIsFirstInvest();
			break;
			
		case AchievementType.investCount: 
				// The count shown is read from the business record, not from anyValue.
				PlayNotification("Venture Capitalis\n" + DataManager.BusinessTypeToString(business) 
				      + "\nReached " + DataManager.businessDatas[business].investCount + "!"); 
				DataManager.SaveInvestCountBreach(business);
			break;
			
		// The hired manager's name depends on the business, and only the first business also shows
		// advice. The breach save after the inner switch runs for every business, including the
		// default case.
		case AchievementType.businessManager: 
			switch (business)
			{
				case BusinessType.matchStick: 
					message = "Managers Will Run Your Businesses Even When Youre Out!";
					adviceButtonObject.SetActive(true);
					adviceButtonObject.SendMessage("StoreAdvice", message, SendMessageOptions.DontRequireReceiver);

					PlayNotification("Human Resource!\nHired\nStick Man"); 
					break;
			
				case BusinessType.sweepPotato: 
					PlayNotification("Human Resource!\nHired\nPotato Boy"); 
					break;
			
				case BusinessType.iceCream: 
					PlayNotification("Human Resource!\nHired\nSnow Man"); 
					break;
				
				case BusinessType.burger: 
					PlayNotification("Human Resource!\nHired\nCravy Fatty"); 
					break;
				
				case BusinessType.foodTruck: 
					PlayNotification("Human Resource!\nHired\nTrucker Chef"); 
					break;
				
				case BusinessType.restaurant: 
					PlayNotification("Human Resource!\nHired\nMaster Cook"); 
					break;
				
				case BusinessType.hotel: 
					PlayNotification("Human Resource!\nHired\nClub Manager"); 
					break;
				
				case BusinessType.cinema: 
					PlayNotification("Human Resource!\nHired\nFilm Pirate"); 
					break;
				
				case BusinessType.bank: 
					PlayNotification("Human Resource!\nHired\nRobber Man"); 
					break;
				
				case BusinessType.casino: 
					PlayNotification("Human Resource!\nHired\nCoin Flicker"); 
					break;
			
				default: break;
			
			}
			DataManager.SaveHasManagerBreach(business); 
			break;
			
		case AchievementType.allManager:
				PlayNotification("Easy Go Lucky\nGo And Invest!"); 
				DataManager.SaveBusinessHasAllManagerBreach();
			 break;
			
		case AchievementType.totalMoney: 
				// Shows the stored threshold rather than anyValue, formatted by
				// NumberManager.NumberToText.
				PlayNotification( "Reached " + NumberManager.NumberToText(DataManager.totalMoneyBreach.ToString()) + "\nAwesome!\nKeep Going" );
				DataManager.SaveTotalMoneyBreach(); break;
			
		case AchievementType.overAllMoney: 
				PlayNotification( "OverAll Money\nReached " + NumberManager.NumberToText(DataManager.overAllMoneyBreach.ToString()) + "\nGreat Broker!"); 
				DataManager.SaveOverAllMoneyBreach(); break;
					
		case AchievementType.dobroGratitude:
			message = "Thank You for Playing Broker Bandit!, If you have spare time, I wish to hear Ideas and Criticisms on your part!";
			adviceButtonObject.SetActive(true);
			adviceButtonObject.SendMessage("StoreAdvice", message, SendMessageOptions.DontRequireReceiver);

			PlayNotification("Play for Fun!\n1hr Marathon\nFenravik Loves You!"); 
			DataManager.SaveIsPlayedHours();
			break;
		
		case AchievementType.iLoveYouJem:
			message = "Treasure the Person You Dear the Most!, Give Your Time and Let Your Feelings Flow to Her/Him!";
			adviceButtonObject.SetActive(true);
			adviceButtonObject.SendMessage("StoreAdvice", message, SendMessageOptions.DontRequireReceiver);

			PlayNotification("Happy Valentine!\nHave All\nGods Grace!"); 
			DataManager.SaveIsValentine(); 
			break;

		case AchievementType.firstNewsPaper:
			message = "News Helps you know what business gives more profit!";
			adviceButtonObject.SetActive(true);
			adviceButtonObject.SendMessage("StoreAdvice", message, SendMessageOptions.DontRequireReceiver);

			// This type shows advice and a notification but calls no DataManager save.
			PlayNotification("News Freak!\nKnow when money\nis coming!"); 
			
			break;
		// Any other type shows nothing and saves nothing.
		default: break;
		}//end of switch
	}
	
	void PlayNotification( string achievement)
	{
		achievementLabel.text = achievement;
		// Playing "No State" and then "UI Achievement" at normalized time 0 restarts the
		// notification clip from its start, even if it is already playing.
		myAnimator.Play("No State",0,0);
		myAnimator.Play("UI Achievement",0,0);

		// The two random ranges vary the notification sound slightly on each play, and it uses the
		// DoNotDuck setting.
		SoundManager.PlaySFX(SoundManager.Load("notification"), false, 0, Random.Range(0.9f, 1f), Random.Range(0.95f, 1f), default(Vector3), null, SoundDuckingSetting.DoNotDuck);
	}

	void OnDisable()
	{
		// Unsubscribing stops callbacks into a disabled or destroyed component.
		EventManager.OnAchievement -= OnAchievement;
	}
}
