/*
 * Connects the game to Facebook through the SPFacebook singleton. Start attaches handlers for
 * init, focus, login and post events, then starts the SDK. The static login flag is set by the
 * init and login callbacks and cleared by LogOut. Each public post method either asks for login
 * or, once logged in, publishes a mostly fixed story. While it posts, the screen follows the
 * system sleep setting until the post callback sets it back to never sleeping.
 */
using UnityEngine;


public class SocialManager : MonoBehaviour
{
	
	static bool isUserInfoLoaded = false;
	static bool isFriendsInfoLoaded = false;
	
	/// <summary>
	/// Static, so every instance shares it. It copies SPFacebook.IsLoggedIn after init and after
	/// each login attempt, and each post method reads it to choose between logging in and posting.
	/// </summary>
	static bool isAuntificated = false;
	
	// Use this for initialization
	void Start ()
	{
		// The handlers are attached before Init so OnInit is already listening when the SDK
		// reports that it is ready.
		SPFacebook.instance.OnInitCompleteAction += OnInit;
		SPFacebook.instance.OnFocusChangedAction	+= OnFocusChanged;
		SPFacebook.instance.OnAuthCompleteAction += OnAuth;
		SPFacebook.instance.OnPostingCompleteAction += OnPost;

		SPFacebook.instance.Init();
	}
	
	/// <summary>
	/// Works as a toggle: asks for login with email and publishing permission when logged out, and
	/// logs out otherwise.
	/// </summary>
	void Connect()
	{
		if(!isAuntificated)
		{
			SPFacebook.instance.Login("email,publish_actions");
		}
		else
		{
			LogOut();
		}
	}

	public void PostMessageFBAchievement(){
		
		// When logged out, only a login is requested and nothing is posted. The caller has to
		// invoke the method again after OnAuth sets the flag, and every post method below works
		// the same way.
		if (!isAuntificated)
		{
			SPFacebook.instance.Login("email,publish_actions");
		}
		else
		{
			// Lets the device sleep normally while the post dialog is open; OnPost brings back
			// never sleeping.
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			
			SPFacebook.instance.Post(string.Empty,
			                       "https://play.google.com/store/apps/developer?id=weltelor&hl=en",
			                       "Broker's Achievements",
			                       "I achieved " +DataManager.totalAchievement+ " trophies from playing Broker Bandit!",
			                       "Play with me! ",
			                       "http://imageupper.com/s02/1/10/A1422440167727825_1.png"
			                       );
			// Logging out right after the post call clears the flag, so the next post from any
			// method asks for login again.
			LogOut();
		}
		
	}
	
	public  void PostMessageFBOverAllIncome(){
		
		if (!isAuntificated)
		{
			SPFacebook.instance.Login("email,publish_actions");
		}
		else
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			// The post text includes the overall money, formatted by NumberManager.NumberToText
			// from its string form.
			SPFacebook.instance.Post(string.Empty,
			                       "https://play.google.com/store/apps/details?id=com.fenravik.BrokerBandit&hl=en",
			                       "I'm so Rich!",
			                       "I'm so Rich!, I made Homeless Kings!",
			                       "I earn $"+NumberManager.NumberToText(DataManager.overAllMoney.ToString())+" in Broker Bandit!",
			                       "http://imageupper.com/s02/1/10/A1422440167727825_3.png"
			                       );
		}
		
	}

	public  void PostMessageFBPage(){
		
		if (!isAuntificated)
		{
			SPFacebook.instance.Login("email,publish_actions");
		}
		else
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			SPFacebook.instance.Post(string.Empty,
			                       "https://play.google.com/store/apps/details?id=com.fenravik.BrokerBandit&hl=en",
			                       "Fenravik Pixel",
			                       "Watch out for more games soon!",
			                       "Games that will make your time rot away!",
			                       "http://imageupper.com/s02/1/10/A1422440167727825_4.png"
			                       );
		}
		
	}
	
	public void PostMessageGPPage(){
		
		if (!isAuntificated)
		{
			SPFacebook.instance.Login("email,publish_actions");
		}
		else
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			SPFacebook.instance.Post(string.Empty,
			                       "https://play.google.com/store/apps/developer?id=weltelor&hl=en",
			                       "Fenravik Pixel Developer",
			                       "Play to your hearts content!",
			                       "Small Games, Crafted from a Big Heart!",
			                       "http://imageupper.com/s02/1/10/A1422440167727825_4.png"
			                       );
		}
		
	}
	
	public void PostMessageBrokerPage(){
		
		if (!isAuntificated)
		{
			SPFacebook.instance.Login("email,publish_actions");
		}
		else
		{
			// This method leaves the sleep timeout as it is, though OnPost still sets it to never
			// sleeping when this post finishes.
			SPFacebook.instance.Post(string.Empty,
			                       "https://play.google.com/store/apps/details?id=com.fenravik.BrokerBandit&hl=en",
			                       "Broker Bandit",
			                       "Stop day dreaming about it! Do it Now!",
			                       "I taught becoming the richest person is just a dream!",
			                       "http://imageupper.com/s02/1/10/A1422440167727825_2.png"
			                       );
		}
		
	}
	
	public void LikePage(){	
		Application.OpenURL("https://www.facebook.com/unionassets");
	}
	
	// This is required so that the Facebook SDK can pause the game when the dialog comes up on iOS.
	void OnFocusChanged( bool focus )
	{
		// A time scale of 0 freezes scaled time while a dialog holds focus. Regaining focus always
		// sets the scale to 1, not to any earlier value.
		if( !focus )
		{
			// pause the game here
			Time.timeScale = 0.0f;
		}
		else
		{
			// unpause the game here
			Time.timeScale = 1.0f;
		}
	}
	
	
	void OnInit()
	{
		if( SPFacebook.instance.IsLoggedIn )
		{
			isAuntificated = true;
		}
		else {
			isAuntificated = false;
		}
	}
	
	void OnAuth(FBResult result)
	{
		// The result argument is not read; the flag is taken from the SDK's own login state,
		// whatever the result holds.
		if( SPFacebook.instance.IsLoggedIn )
		{
			isAuntificated = true;
		}
		else {
			isAuntificated = false;
		}
	}

	void OnPost(FBResult res)
	{
		// Runs for every post result, success or not, so the screen goes back to never sleeping
		// either way.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	} 
	
	void LogOut(){
		isUserInfoLoaded = false;
		isAuntificated = false;
		SPFacebook.instance.Logout();
	}

}
