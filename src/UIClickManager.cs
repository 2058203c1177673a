/*
 * Drives the main menu and the purchase buttons. Screen changes go through the Click methods,
 * which push a GameState onto DataManager's history unless it is a return. Each then sets
 * isMovingIn so exactly one of the six panels shows, and Update maps the Home, Escape and Menu
 * keys onto that history. HireManager and BusinessInvestment spend DataManager.currentMoney, save
 * it, may raise achievements through EventManager, then ask the UI to refresh. The invest grid is
 * re-sorted by cost on start, on reset and on reposition events, and the sound toggles are kept in
 * ES2 storage.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class UIClickManager : MonoBehaviour {


	/// <summary>
	/// Each panel animator takes a bool "isMovingIn", and AnimateGameState sets it to true on
	/// exactly one of them.
	/// </summary>
	public Animator businessAnimator = new Animator(); 
	public Animator cityAnimator = new Animator(); 
	public Animator investAnimator = new Animator();
	public Animator managersAnimator = new Animator();
	public Animator profileAnimator = new Animator();  
	public Animator informationAnimator = new Animator();

	/// <summary>
	/// Each of these objects stays active only while its business has no manager; Update keeps this
	/// in step every frame.
	/// </summary>
	public GameObject m_matchStickManager;
	public GameObject m_sweetPotatoManager;
	public GameObject m_iceCreamManager;
	public GameObject m_burgerManager;
	public GameObject m_foodTruckManager;
	public GameObject m_restaurantManager;
	public GameObject m_hotelManager;
	public GameObject m_cinemaManager;
	public GameObject m_bankManager;
	public GameObject m_casinoManager;

	/// <summary>
	/// Parent of the UIInvest items that RePositionInvestGrid orders by investment cost.
	/// </summary>
	public Transform m_investGrid;
	/// <summary>
	/// Receives PopOut with the business type when a sale for information is allowed.
	/// </summary>
	public Transform m_resetPopup;
	
	public AdsManager m_adsManager;

	/// <summary>
	/// Used when PlaySFX is called with no sound type; particleType picks the pooled prefab that
	/// PlayParticles spawns.
	/// </summary>
	public SFXType sfxType = SFXType.none;
	public ParticleType particleType = ParticleType.none;
	
	/// <summary>
	/// True until the first call of ClickBGM or ClickSFX, which then loads the saved setting
	/// instead of reading the toggle.
	/// </summary>
	private bool isFirstBGM = true;
	private bool isFirstSFX = true;	
	
	public Animator m_instructionAnimator;
	/// <summary>
	/// Start always sets this to true, and InstructionPopIn clears it after hiding the
	/// instructions, so they are hidden only once.
	/// </summary>
	private bool m_isInstructExecuted = false;

	
	
	void OnEnable()
	{
		// Both events lead to the same re-sort of the invest grid.
		EventManager.OnGameReset += OnGameReset;
		EventManager.OnUIGridReposition += OnUIGridReposition;
	}

	void OnGameReset()
	{
		RePositionInvestGrid();
	}

	void OnUIGridReposition()
	{
		RePositionInvestGrid();
	}
	
	void OnDisable()
	{
		EventManager.OnGameReset -= OnGameReset;
		EventManager.OnUIGridReposition -= OnUIGridReposition;
	}
	
	public void HireManager(UIManager manager)
	{
		
		// A business keeps at most one manager, so a second hire returns before any money is
		// taken.
		if(DataManager.businessDatas[manager.businessType].hasManager)
		{
			return;
		}
		
		// Example: a cost of 1000 with 1500 money leaves 500, which is saved along with the hire.
		// When money is short, nothing happens and no feedback is given.
		if(DataManager.businessDatas[manager.businessType].managerCost <= DataManager.currentMoney)
		{
			
			DataManager.currentMoney -= DataManager.businessDatas[manager.businessType].managerCost;
			DataManager.businessDatas[manager.businessType].hasManager = true;
			DataManager.SaveCurrentMoney();
			DataManager.SaveHasManager(manager.businessType);
			
			//Achievement no.1 for first manager
			if(!DataManager.businessDatas[manager.businessType].hasManagerBreach)
			{
				// The breach flag is set before the event, so each business raises its manager
				// achievement only once.
				DataManager.businessDatas[manager.businessType].hasManagerBreach = true;
				EventManager.RunAchievement(AchievementType.businessManager, manager.businessType);
			}
			
			//Achievement no.7 for all manager
			bool isAllHasManagerBreached = false;
			// The flag ends true only if every business has its manager breach and none has the
			// all-manager award yet. The first business that fails sets it false and stops the
			// loop, so nine breached out of ten stays false, and so does an empty dictionary.
			foreach(KeyValuePair<BusinessType, BusinessData> kvp in DataManager.businessDatas)
			{
				if(kvp.Value.hasManagerBreach && !kvp.Value.hasAllManagerBreach)
				{
					isAllHasManagerBreached = true;
				}
				else
				{
					isAllHasManagerBreached = false;
					break;
				}
			}
			
			if(isAllHasManagerBreached)
			{
				foreach(KeyValuePair<BusinessType, BusinessData> kvp in DataManager.businessDatas)
				{
					// Marks the award on every business, so it fires once.
					kvp.Value.hasAllManagerBreach = true;
				}
				EventManager.RunAchievement(AchievementType.allManager, manager.businessType);
			}
			
			PlayParticles();
			PlaySFX(SFXType.purchase);
			
			EventManager.RunUIUpdate();
			EventManager.RunUIGridUpdate();
		}
		
	}
	
	public void SellForInformation(UIInformation information)
	{
		// Only an unlocked business whose reset is already possible opens the reset popup;
		// otherwise the click does nothing.
		if( information.isUnlock && information.canResetAlready )
		{
			m_resetPopup.SendMessage("PopOut", information.businessType, SendMessageOptions.DontRequireReceiver);
			PlaySFX(SFXType.menu);
		}

	}
	
	public void BusinessInvestment(UIInvest invest)
	{
		// The cost is checked and taken before IncrementInvestCount, so the price paid is the one
		// in place before this purchase.
		if(DataManager.businessDatas[invest.m_businessType].InvestmentCost <= DataManager.currentMoney)
		{
			
			DataManager.currentMoney -= DataManager.businessDatas[invest.m_businessType].InvestmentCost;
			DataManager.businessDatas[invest.m_businessType].IncrementInvestCount();
			

			
			//Achievement no.5 for first invest
			if(!DataManager.businessDatas[invest.m_businessType].isFirstInvest)
			{
				// Setting the flag on every business makes the first-invest achievement fire once
				// for the whole game, not once per business.
				foreach(KeyValuePair<BusinessType, BusinessData> kvp in DataManager.businessDatas)
				{
					kvp.Value.isFirstInvest = true;
				}
				EventManager.RunAchievement(AchievementType.firstInvest, invest.m_businessType);
			}
			
			//Achievement no.6 for invest count
			if(DataManager.businessDatas[invest.m_businessType].investCount >= DataManager.businessDatas[invest.m_businessType].investCountBreach + 100)
			{
				DataManager.businessDatas[invest.m_businessType].investCountBreach += 100;
				EventManager.RunAchievement(AchievementType.investCount, invest.m_businessType);
			}
			
			DataManager.SaveCurrentMoney();
			DataManager.SaveInvestCount(invest.m_businessType);
			
			// The item is moved last, then the reposition event re-sorts the grid by cost through
			// OnUIGridReposition.
			invest.transform.SetAsLastSibling();
			PlayParticles();
			PlaySFX(SFXType.purchase);
			
			EventManager.RunUIUpdate();
			EventManager.RunUIGridReposition();
			EventManager.RunUIGridUpdate();
		}
		
	}
	
	void PlayParticles()
	{
		string name = "";
		switch(particleType)
		{
			case ParticleType.purchase: name = "purchase"; break;
			case ParticleType.menu: name = "menu"; break;
			case ParticleType.invest: name = "invest"; break;
			case ParticleType.reset: name = "reset"; break;
			default: return;
		}

		// Prefabs are found by name in the pool called "Particle"; none or any unlisted type has
		// already returned above.
		Transform prefab = PoolManager.Pools ["Particle"].prefabs [name];
		if (prefab == null) 
		{
			return;
		} 
		else 
		{
			// Spawns at the point of the last UI raycast hit, with z set to -10 whatever the hit
			// depth.
			Vector3 position = UICamera.lastHit.point;
			position.z = -10;

			PoolManager.Pools ["Particle"].Spawn (prefab, position, prefab.rotation);	
		}
	}
	
	public void PlaySFX(SFXType sfx = SFXType.none)
	{
		// A call with no argument falls back to the sfxType set on this component.
		if(sfx == SFXType.none)
		{
			sfx = sfxType;
		}
		
		// Nothing plays while this object is inactive. A type with no case below, including none,
		// also plays nothing.
		if(gameObject.activeSelf)
		{
			switch(sfx)
			{
				case SFXType.purchase: 
					// Every sound shares the cap id "sfx" and differs in its fixed level; the last
					// argument varies between 0.9 and 1 on each play.
					SoundManager.PlayCappedSFX(SoundManager.Load("purchase"), "sfx", 0.5f, Random.Range(0.9f,1f));
				break;
				
				case SFXType.notification: 
					SoundManager.PlayCappedSFX(SoundManager.Load("notification"), "sfx", 0.75f, Random.Range(0.9f,1f));
				break;
				
				case SFXType.invest: 
					SoundManager.PlayCappedSFX(SoundManager.Load("invest"), "sfx", 0.75f, Random.Range(0.9f,1f));
				break;
				
				case SFXType.menu: 
					SoundManager.PlayCappedSFX(SoundManager.Load("menu"), "sfx", 1.5f, Random.Range(0.9f,1f));
				break;
			}
		}

	}
	
	// Use this for initialization
	void Start () 
	{
		// If the stored state is already none, this returns at once; otherwise the default case
		// pushes the business screen.
		SetUIGameState(GameState.none);
		RePositionInvestGrid();

		// Both branches mark the instruction as set up; only whether the popup shows depends on
		// the first-game flag.
		if (DataManager.isFirstGame) 
		{
			m_instructionAnimator.SetBool("isPopOut", true);
			m_isInstructExecuted = true;		
		}
		else
		{
			m_instructionAnimator.SetBool("isPopOut", false);
			m_isInstructExecuted = true;
		}

	}

	public void InstructionPopIn()
	{
		if(DataManager.isFirstGame)
		{
			if(m_isInstructExecuted)
			{
				m_instructionAnimator.SetBool("isPopOut", false);
				m_isInstructExecuted = false;
			}
		}
	}
	
	/// <summary>
	/// Repeatedly sends to the end any item whose cost is more than that of the next one, then
	/// restarts the scan. The result is children ordered by ascending investment cost, equal costs
	/// kept in place. Worked example: costs 5,3,8 become 3,8,5, then 3,5,8.
	/// </summary>
	void RePositionInvestGrid()
	{
		// GetComponentsInChildren without its includeInactive argument returns only active items,
		// so inactive ones keep their place.
		List<UIInvest> investments = new List<UIInvest>(m_investGrid.GetComponentsInChildren<UIInvest>());
		UIInvest backup = null;
		
		for(int i=0;i<investments.Count;i++)
		{
			if(backup == null)
			{
				backup = investments[i];
			}
			else
			{
				if(DataManager.businessDatas[backup.m_businessType].InvestmentCost > DataManager.businessDatas[investments[i].m_businessType].InvestmentCost)
				{
					// Moves the dearer item to the end of both the hierarchy and the list, so the
					// two stay in the same order.
					backup.transform.SetAsLastSibling();

					investments.Remove(backup);
					investments.Add(backup);
					
					// Set to -1 so the loop's increment restarts the scan at index 0.
					i = -1;
					backup = null;
				}
				else
				{
					backup = investments[i];
				}
					
			}
		}
	}

	void Update()
	{
		if(DataManager.isApplicationPlay)
		{
			// The else-if chain handles at most one of these keys per frame.
			if(Input.GetKeyDown(KeyCode.Home)){
				GoToBusiness();
			}
			else if(Input.GetKeyDown(KeyCode.Escape)){
				BackToOldGameState();
			}
			else if(Input.GetKeyDown(KeyCode.Menu)){
				GoToProfile();
			}
		
			
			if(DataManager.businessDatas[BusinessType.matchStick].hasManager)
			{
				// activeSelf is checked first so SetActive is called only on a change, not every
				// frame; the same pattern repeats for each business below.
				if(m_matchStickManager.activeSelf)
				{
					m_matchStickManager.SetActive(false);
				}
			}
			else
			{
				if(!m_matchStickManager.activeSelf)
				{
					m_matchStickManager.SetActive(true);
				}
			}
			
			
			if(DataManager.businessDatas[BusinessType.sweepPotato].hasManager)
			{
				if(m_sweetPotatoManager.activeSelf)
				{
					m_sweetPotatoManager.SetActive(false);
				}
			}
			else
			{
				if(!m_sweetPotatoManager.activeSelf)
				{
					m_sweetPotatoManager.SetActive(true);
				}
			}
			
			
			if(DataManager.businessDatas[BusinessType.iceCream].hasManager)
			{
				if(m_iceCreamManager.activeSelf)
				{
					m_iceCreamManager.SetActive(false);
				}
			}
			else
			{
				if(!m_iceCreamManager.activeSelf)
				{
					m_iceCreamManager.SetActive(true);
				}
			}
			
			
			if(DataManager.businessDatas[BusinessType.burger].hasManager)
			{
				if(m_burgerManager.activeSelf)
				{
					m_burgerManager.SetActive(false);
				}
			}
			else
			{
				if(!m_burgerManager.activeSelf)
				{
					m_burgerManager.SetActive(true);
				}
			}
			
			
			if(DataManager.businessDatas[BusinessType.foodTruck].hasManager)
			{
				if(m_foodTruckManager.activeSelf)
				{
					m_foodTruckManager.SetActive(false);
				}
			}
			else
			{
				if(!m_foodTruckManager.activeSelf)
				{
					m_foodTruckManager.SetActive(true);
				}
			}
			
			
			if(DataManager.businessDatas[BusinessType.restaurant].hasManager)
			{
				if(m_restaurantManager.activeSelf)
				{
					m_restaurantManager.SetActive(false);
				}
			}
			else
			{
				if(!m_restaurantManager.activeSelf)
				{
					m_restaurantManager.SetActive(true);
				}
			}
			
			
			if(DataManager.businessDatas[BusinessType.hotel].hasManager)
			{
				if(m_hotelManager.activeSelf)
				{
					m_hotelManager.SetActive(false);
				}
			}
			else
			{
				if(!m_hotelManager.activeSelf)
				{
					m_hotelManager.SetActive(true);
				}
			}
			
			
			if(DataManager.businessDatas[BusinessType.cinema].hasManager)
			{
				if(m_cinemaManager.activeSelf)
				{
					m_cinemaManager.SetActive(false);
				}
			}
			else
			{
				if(!m_cinemaManager.activeSelf)
				{
					m_cinemaManager.SetActive(true);
				}
			}
			
			
			if(DataManager.businessDatas[BusinessType.bank].hasManager)
			{
				if(m_bankManager.activeSelf)
				{
					m_bankManager.SetActive(false);
				}
			}
			else
			{
				if(!m_bankManager.activeSelf)
				{
					m_bankManager.SetActive(true);
				}
			}
			
			
			if(DataManager.businessDatas[BusinessType.casino].hasManager)
			{
				if(m_casinoManager.activeSelf)
				{
					m_casinoManager.SetActive(false);
				}
			}
			else
			{
				if(!m_casinoManager.activeSelf)
				{
					m_casinoManager.SetActive(true);
				}
			}
		}
		
	}

	void GoToProfile()
	{
		// Menu works as a toggle. From the profile it goes back, from any other known screen it
		// opens the profile, and otherwise it opens business.
		switch(DataManager.GetCurrentGameState())
		{
		case GameState.business: ClickProfile(true); break;
		case GameState.city: ClickProfile(true); break;
		case GameState.invest: ClickProfile(true); break;
		case GameState.managers: ClickProfile(true); break;
		case GameState.profile: BackToOldGameState(); break;
		case GameState.info: ClickProfile(true); break;
		default: ClickBusiness(true); break;
		}
	}
	
	void GoToBusiness()
	{
		switch(DataManager.GetCurrentGameState())
		{
		// Home on the business screen quits through AdsManager.ShowInterstitialBeforeQuitting; on
		// any other screen it opens business.
		case GameState.business: ClickQuit(); break;
		case GameState.city: ClickBusiness(true); break;
		case GameState.invest: ClickBusiness(true); break;
		case GameState.managers: ClickBusiness(true); break;
		case GameState.profile: ClickBusiness(true); break;
		case GameState.info: ClickBusiness(true); break;
		default: ClickBusiness(true); break;
		}
	}
	
	void BackToOldGameState()
	{
		// DataManager returns the earlier state, and the Click call passes false so returning does
		// not push that state onto the history again.
		switch(DataManager.BackToOldGameState())
		{
		case GameState.business: ClickBusiness(false); break;
		case GameState.city: ClickCity(false); break;
		case GameState.invest: ClickInvest(false); break;
		case GameState.managers: ClickManagers(false); break;
		case GameState.profile: ClickProfile(false); break;
		case GameState.info: ClickInfo(false); break;
		default: ClickBusiness(false); break;
		}
	}
	
	public void SetUIGameState(GameState state)
	{
		// A request for the current state is ignored, so this method never pushes the same state
		// twice in a row.
		if(DataManager.GetCurrentGameState() == state)
		{
			return;
		}
		switch(state)
		{
		case GameState.business: ClickBusiness(true); break;
		case GameState.city: ClickCity(true); break;
		case GameState.invest: ClickInvest(true); break;
		case GameState.managers: ClickManagers(true); break;
		case GameState.profile: ClickProfile(true); break;
		case GameState.info: ClickInfo(true); break;
		default: ClickBusiness(true); break;
		}
	}
	
	public void AnimateGameState(bool isBusiness,bool isCity,bool isInvest,bool isManagers,bool isProfile,bool isInfo)
	{
		businessAnimator.SetBool("isMovingIn", isBusiness);
		cityAnimator.SetBool("isMovingIn", isCity);
		investAnimator.SetBool("isMovingIn", isInvest); 
		managersAnimator.SetBool("isMovingIn", isManagers);
		profileAnimator.SetBool("isMovingIn", isProfile); 
		informationAnimator.SetBool("isMovingIn", isInfo);

		EventManager.RunUIGridUpdate ();
	}
	
	/// <summary>
	/// Pass false when showing a state that is already in the history, as BackToOldGameState does.
	/// </summary>
	public void ClickBusiness(bool isNewGameState = true)
	{
		if(isNewGameState)
		{
			DataManager.AddGameState(GameState.business);	
		}
		
		AnimateGameState(true, false, false, false, false, false);
	}
	
	public void ClickCity(bool isNewGameState = true)
	{
		if(isNewGameState)
		{
			DataManager.AddGameState(GameState.city);	
		}
		
		AnimateGameState(false, true, false, false, false, false);
	}
	
	public void ClickInvest(bool isNewGameState = true)
	{
		if(isNewGameState)
		{
			DataManager.AddGameState(GameState.invest);	
		}
		
		AnimateGameState(false, false, true, false, false, false);
	}
	
	public void ClickManagers(bool isNewGameState = true)
	{
		if(isNewGameState)
		{
			DataManager.AddGameState(GameState.managers);	
		}
		
		AnimateGameState(false, false, false, true, false, false);
	}
	
	public void ClickProfile(bool isNewGameState = true)
	{
		if(isNewGameState)
		{
			DataManager.AddGameState(GameState.profile);	
		}
		
		AnimateGameState(false, false, false, false, true, false);
	}
	
	public void ClickInfo(bool isNewGameState = true)
	{
		if(isNewGameState)
		{
			DataManager.AddGameState(GameState.info);	
		}
		
		AnimateGameState(false, false, false, false, false, true);
	}

	public void ClickQuit()
	{
		m_adsManager.ShowInterstitialBeforeQuitting();
	}
	
	public void ClickUpgrade(BusinessType business)
	{
		DataManager.IncreaseBusinessCount(business);
	}
	
	public void ClickViewCity(UIToggle uiToggle)
	{
		if(uiToggle != null)
		{
			
		}
	}
	
	/// <summary>
	/// The first call loads the saved value instead of reading the toggle, so that the toggle's
	/// startup callback does not overwrite the stored setting. With no saved key it defaults to
	/// on. The first-call path reads uiToggle without a null check.
	/// </summary>
	public void ClickSFX(UIToggle uiToggle)
	{
		if(uiToggle != null && !isFirstSFX)
		{
			SoundManager.MuteSFX(!uiToggle.value);
			ES2.Save(uiToggle.value,"SFX");
		}
		else
		{
			// Stays true when no key is saved, so sound starts on.
			bool initial = true;
			if(ES2.Exists("SFX"))
			{
				initial = ES2.Load<bool>("SFX");
				SoundManager.MuteSFX(!initial);
				ES2.Save(initial,"SFX");
			}
			else
			{
				ES2.Save(true,"SFX");
				SoundManager.MuteSFX(false);
			}//end of if
			
			// Cleared before the toggle is set. A change callback raised by that assignment then
			// takes the first branch and saves the same value.
			isFirstSFX = false;
			uiToggle.value = initial;
		}//end of if
	}//end of ClickSFX
	
	/// <summary>
	/// Same first-call loading as ClickSFX, stored under the key "BGM".
	/// </summary>
	public void ClickBGM(UIToggle uiToggle)
	{
		if(uiToggle != null && !isFirstBGM)
		{
			SoundManager.MuteMusic(!uiToggle.value);
			ES2.Save(uiToggle.value,"BGM");
		}
		else
		{
			
			// Defaults to music on when no "BGM" key has been saved.
			bool initial = true;
			if(ES2.Exists("BGM"))
			{
				initial = ES2.Load<bool>("BGM");
				SoundManager.MuteMusic(!initial);
				ES2.Save(initial,"BGM");
			}
			else
			{
				ES2.Save(true,"BGM");
				SoundManager.MuteMusic(false);
			}//end of if
			
			// As in ClickSFX, the flag is cleared before the toggle value is assigned.
			isFirstBGM = false;
			uiToggle.value = initial;
		}//end of if
	}//end of ClickBGM

}
