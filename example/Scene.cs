// The engine's part that is not here: builds in code the scene the scripts of src/ are placed in,
// one object per script use with the inspector fields wired, and turns a player's commands into the
// clicks and keys that the scene wires. The game's rules stay in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using PathologicalGames;
using UnityEngine;

public class Scene
{
	/// <summary>
	/// Every BusinessType except none, in the order Enum.GetValues gives, which is the order of
	/// their values. The constructor builds one row, manager, invest item and info entry for each
	/// of them in this order.
	/// </summary>
	static readonly BusinessType[] businesses = ((BusinessType[])Enum.GetValues(typeof(BusinessType))).Where(business => business != BusinessType.none).ToArray();
	/// <summary>
	/// Names of the labels placed under the reset pop-up's Logos object; each label's text is the
	/// same string, so all of them pass the non-empty check in Show.
	/// </summary>
	static readonly string[] logos = { "MatchStick", "SweetPotato", "IceCream", "Burger", "FoodTruck", "Restaurant", "Hotel", "Cinema", "Bank", "Casino" };

	/// <summary>
	/// Parent of every scene object; Path stops here, so button keys and Show lines are written
	/// relative to it, as in "Business Panel/...".
	/// </summary>
	public readonly Transform root;
	public readonly UIClickManager clickManager;
	/// <summary>
	/// Filled by AddRow, AddManager, AddInvest and AddInformation in turn, one entry per business
	/// in businesses. Do reads these four maps to find the script a command's wired method belongs
	/// to.
	/// </summary>
	public readonly Dictionary<BusinessType, UIBusinessBar> rows = new Dictionary<BusinessType, UIBusinessBar>();
	public readonly Dictionary<BusinessType, UIManager> managers = new Dictionary<BusinessType, UIManager>();
	public readonly Dictionary<BusinessType, UIInvest> invests = new Dictionary<BusinessType, UIInvest>();
	public readonly Dictionary<BusinessType, UIInformation> informations = new Dictionary<BusinessType, UIInformation>();
	/// <summary>
	/// Keyed by Path at the moment Button runs, plus "Advice", which is added by hand. Click
	/// indexes this directly, so a key that was never added throws KeyNotFoundException rather than
	/// giving "not shown". Do checks ContainsKey only for panel names.
	/// </summary>
	readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
	/// <summary>
	/// Animators that stand for panels and pop-ups. Show lists those with a true bool as open, and
	/// Hidden treats one with no true bool as closed, hiding everything beneath it.
	/// </summary>
	readonly List<Animator> screens = new List<Animator>();
	readonly NewsManager newsManager;
	readonly SocialManager socialManager;
	readonly UIIncomePopUp incomePopUp;
	readonly UIPopUp resetPopUp;
	readonly UINotification advice;
	readonly UIToggle sfx, bgm;

	public Scene()
	{
		// Root has no parent, so Path gives each of its children just its own name.
		root = Make("UI Root", null).transform;
		Transform game = Make("Game", root).transform;
		LoadManager loadManager = Make("Load", game).AddComponent<LoadManager>();
		SaveManager saveManager = Make("Save", game).AddComponent<SaveManager>();
		Make("Achievements", game).AddComponent<AchievementManager>();
		newsManager = Make("News", game).AddComponent<NewsManager>();
		AdsManager adsManager = Make("Ads", game).AddComponent<AdsManager>();
		socialManager = Make("Social", game).AddComponent<SocialManager>();
		clickManager = Make("Click", game).AddComponent<UIClickManager>();
		clickManager.m_adsManager = adsManager;
		clickManager.particleType = ParticleType.purchase;
		UICamera.currentCamera = Make("Camera", root).AddComponent<Camera>();

		// The pool's prefabs are made inactive and with no parent, so they stay outside root and
		// never show up in Show. Each is keyed by its particle name.
		SpawnPool pool = Make("Particle", root).AddComponent<SpawnPool>();
		foreach (string prefab in new[] { "purchase", "menu", "invest", "reset", "News Bonus", "News Decrease" })
		{
			GameObject effect = Make(prefab, null, false);
			effect.AddComponent<ParticleAutoDespawn>();
			effect.AddComponent<ParticleSortOrder>().sortingOrder = 10;
			effect.AddComponent<Renderer>();
			Make("Glow", effect.transform).AddComponent<Renderer>();
			pool.prefabs[prefab] = effect.transform;
		}

		UILabel money = Label(root, "Money");
		// The income script writes to the same label it sits on.
		money.gameObject.AddComponent<UIIncome>().labelIncome = money;
		GameObject multiplier = Button(root, "Multiplier", SFXType.menu, ParticleType.menu);
		multiplier.AddComponent<UIMultiplier>().multiplierLabel = Label(multiplier.transform, "Label", "*1");
		Transform menu = Make("Menu", root).transform;
		// Each menu button is named after its GameState's ToString. The panel command therefore
		// looks up "Menu/" plus the argument exactly as typed, and a name in another case is
		// unknown.
		foreach (GameState state in new[] { GameState.business, GameState.city, GameState.invest, GameState.managers, GameState.profile, GameState.info })
		{
			Button(menu, state.ToString(), SFXType.menu, ParticleType.menu).AddComponent<UIPlayGameState>().gameState = state;
		}
		Button(menu, "Quit", SFXType.menu, ParticleType.none);
		Transform settings = Make("Settings", root).transform;
		// The handlers capture the click manager and the toggle itself. The toggle raises onChange
		// from its own Start as well as on each change, so each handler runs once when the scene
		// starts.
		sfx = Make("SFX", settings).AddComponent<UIToggle>();
		sfx.onChange = delegate { clickManager.ClickSFX(sfx); };
		bgm = Make("BGM", settings).AddComponent<UIToggle>();
		bgm.onChange = delegate { clickManager.ClickBGM(bgm); };
		Transform social = Make("Social", root).transform;
		// These names are the arguments the post command accepts, together with like, which has
		// its own command.
		foreach (string post in new[] { "achievement", "income", "page", "gp", "broker", "like" })
		{
			Button(social, post, SFXType.menu, ParticleType.none);
		}

		// The screens must exist before the per-business loop below, because AddRow, AddManager,
		// AddInvest and AddInformation parent their objects under these animators and under the
		// invest grid.
		clickManager.businessAnimator = Screen("Business Panel");
		clickManager.cityAnimator = Screen("City Panel");
		Label(clickManager.cityAnimator.transform, "Title", "City");
		clickManager.investAnimator = Screen("Invest Panel");
		clickManager.m_investGrid = Make("Grid", clickManager.investAnimator.transform).transform;
		clickManager.managersAnimator = Screen("Managers Panel");
		clickManager.profileAnimator = Screen("Profile Panel");
		clickManager.informationAnimator = Screen("Info Panel");
		UIProfile profile = clickManager.profileAnimator.gameObject.AddComponent<UIProfile>();
		profile.daysPlayedLabel = Label(profile.transform, "Days Played");
		profile.totalIncomeLabel = Label(profile.transform, "Total Income");
		profile.overAllIncomeLabel = Label(profile.transform, "Overall Income");
		profile.totalResetCount = Label(profile.transform, "Resets");
		profile.totalAchievementsLabel = Label(profile.transform, "Trophies");

		foreach (BusinessType business in businesses)
		{
			AddRow(business);
			AddManager(business);
			AddInvest(business);
			AddInformation(business);
		}
		// These fields read the map the loop just filled. A business named here but missing from
		// the enum would throw KeyNotFoundException.
		clickManager.m_matchStickManager = managers[BusinessType.matchStick].gameObject;
		clickManager.m_sweetPotatoManager = managers[BusinessType.sweepPotato].gameObject;
		clickManager.m_iceCreamManager = managers[BusinessType.iceCream].gameObject;
		clickManager.m_burgerManager = managers[BusinessType.burger].gameObject;
		clickManager.m_foodTruckManager = managers[BusinessType.foodTruck].gameObject;
		clickManager.m_restaurantManager = managers[BusinessType.restaurant].gameObject;
		clickManager.m_hotelManager = managers[BusinessType.hotel].gameObject;
		clickManager.m_cinemaManager = managers[BusinessType.cinema].gameObject;
		clickManager.m_bankManager = managers[BusinessType.bank].gameObject;
		clickManager.m_casinoManager = managers[BusinessType.casino].gameObject;

		incomePopUp = Screen("Income PopUp").gameObject.AddComponent<UIIncomePopUp>();
		// Screen already added the Animator, so GetComponent returns that same one.
		incomePopUp.m_myAnimator = incomePopUp.GetComponent<Animator>();
		incomePopUp.m_uiIncomeTitle = Label(incomePopUp.transform, "Title");
		incomePopUp.m_uiIncomeLabel = Label(incomePopUp.transform, "Income");
		Button(incomePopUp.transform, "Close", SFXType.menu, ParticleType.none);
		// The load and save managers share one income pop-up.
		loadManager.uiIncomePopUp = incomePopUp;
		saveManager.uiIncomePopUp = incomePopUp;

		resetPopUp = Screen("Reset PopUp").gameObject.AddComponent<UIPopUp>();
		resetPopUp.myAnimator = resetPopUp.GetComponent<Animator>();
		resetPopUp.permanentLabel = Label(resetPopUp.transform, "Permanent");
		resetPopUp.businessCollectionTransform = Make("Logos", resetPopUp.transform).transform;
		Label(resetPopUp.businessCollectionTransform, "Permanent Income", "Permanent Income");
		foreach (string logo in logos)
		{
			Label(resetPopUp.businessCollectionTransform, logo + " Logo", logo);
		}
		// Only the Reset button centres its particles.
		Button(resetPopUp.transform, "Reset", SFXType.reset, ParticleType.reset).GetComponent<UIPlayParticles>().isCenterOnly = true;
		Button(resetPopUp.transform, "Cancel", SFXType.menu, ParticleType.none);
		clickManager.m_resetPopup = resetPopUp.transform;

		clickManager.m_instructionAnimator = Screen("Instruction");
		Label(clickManager.m_instructionAnimator.transform, "Text", "Tap a business to earn, buy more of it to earn more");
		Button(clickManager.m_instructionAnimator.transform, "OK", SFXType.menu, ParticleType.none);

		// The newspaper has an Animator but is not registered through Screen. Hidden therefore
		// never hides its labels, and Show never lists it as open.
		GameObject newspaper = Make("Newspaper", root);
		newspaper.AddComponent<Animator>();
		Label(newspaper.transform, "Headline", "Daily News: business bonuses for today");
		Button(newspaper.transform, "Read", SFXType.menu, ParticleType.none);
		PopupController popup = newspaper.AddComponent<PopupController>();
		popup.exitButton = Button(newspaper.transform, "Exit", SFXType.menu, ParticleType.none).transform;
		popup.exitAnimationName = "Newspaper Out";
		newsManager.newsPaper = newspaper;

		// The advice button is built with Make rather than Button, so it starts inactive, has no
		// UIPlayAnim and must be registered by hand. Until something activates it, the advice
		// command gives "not shown".
		GameObject adviceButton = Make("Advice", root, false);
		advice = adviceButton.AddComponent<UINotification>();
		Label(adviceButton.transform, "Text", "Advice");
		buttons["Advice"] = adviceButton;
		UIAchievement achievement = Make("Achievement", root).AddComponent<UIAchievement>();
		achievement.myAnimator = achievement.gameObject.AddComponent<Animator>();
		achievement.achievementLabel = Label(achievement.transform, "Text");
		achievement.adviceButtonObject = adviceButton;
	}

	void AddRow(BusinessType business)
	{
		// The row is named after the business, so its buttons are keyed as "Business
		// Panel/<business>/Logo", "/Start Business" and "/Buy". The tap and buy commands build the
		// same keys.
		GameObject row = Make(business.ToString(), clickManager.businessAnimator.transform);
		row.AddComponent<Animator>();
		row.AddComponent<UIPlayBusinessBar>();
		UIBusinessBar bar = row.AddComponent<UIBusinessBar>();
		bar.businessType = business;
		bar.particleType = ParticleType.purchase;
		bar.sfxType = SFXType.purchase;
		rows[business] = bar;

		// Start Business and Buy are separate buttons. Do chooses between them by the business
		// count: zero gives Start Business.
		GameObject start = Button(row.transform, "Start Business", SFXType.none, ParticleType.none);
		UIUpgradeCost startCost = start.AddComponent<UIUpgradeCost>();
		startCost.businessType = business;
		startCost.costLabel = Label(start.transform, "Cost");

		UINewsPaper news = Make("Notification", row.transform).AddComponent<UINewsPaper>();
		news.m_businessType = business;
		news.m_myAnimator = news.gameObject.AddComponent<Animator>();
		news.m_uiBonusLabel = Label(news.transform, "Bonus");
		news.m_uiBonusSprite = Make("Bonus Sprite", news.transform).AddComponent<UISprite>();
		news.m_uiBorderSpriteFore = Make("Border", news.transform).AddComponent<UISprite>();

		Button(row.transform, "Logo", SFXType.none, ParticleType.none);
		bar.incomeTimer = Label(row.transform, "Timer");
		bar.incomeLabel = Label(row.transform, "Income");
		bar.businessCountLabel = Label(row.transform, "Count");
		bar.permanentLabel = Label(row.transform, "Permanent");
		GameObject buy = Button(row.transform, "Buy", SFXType.none, ParticleType.none);
		UIButtonSprite tint = buy.AddComponent<UIButtonSprite>();
		tint.uiButton = buy.GetComponent<UIButton>();
		tint.businessType = business;
		bar.upgradeCostLabel = Label(buy.transform, "Cost");
		Transform bars = Make("Bars", row.transform).transform;
		// Range(1, 10) yields 1 through 10, so ten bars named "Bar 1" to "Bar 10" are built in
		// that order.
		bar.uiProgressBars = Enumerable.Range(1, 10).Select(i => Make("Bar " + i, bars).AddComponent<UIProgressBar>()).ToArray();
	}

	void AddManager(BusinessType business)
	{
		// The hire button sits directly under the managers screen, keyed "Managers
		// Panel/<business>", which is the key the hire command uses.
		GameObject hire = Button(clickManager.managersAnimator.transform, business.ToString(), SFXType.none, ParticleType.none);
		UIManager manager = hire.AddComponent<UIManager>();
		manager.businessType = business;
		manager.uiButton = hire.GetComponent<UIButton>();
		Label(hire.transform, "Manager Cost");
		managers[business] = manager;
	}

	void AddInvest(BusinessType business)
	{
		GameObject item = Button(clickManager.m_investGrid, business.ToString(), SFXType.none, ParticleType.none);
		UIInvest invest = item.AddComponent<UIInvest>();
		invest.m_businessType = business;
		invest.uiButton = item.GetComponent<UIButton>();
		// The slider is on the same object as the button, so Show prints it under the item's own
		// path.
		invest.uiSlider = item.AddComponent<UISlider>();
		invest.investLabel = Label(item.transform, "Label");
		invests[business] = invest;
	}

	void AddInformation(BusinessType business)
	{
		UIInformation information = Make(business.ToString(), clickManager.informationAnimator.transform).AddComponent<UIInformation>();
		information.businessType = business;
		Label(information.transform, "Unlock", "Locked");
		UIUpdateBusiness operate = Make("Operate Business", information.transform).AddComponent<UIUpdateBusiness>();
		operate.businessType = business;
		operate.costLabel = Label(operate.transform, "Unit Cost");
		information.permanentCountLabel = Label(information.transform, "Count");
		information.permanentTitle = Label(information.transform, "Title");
		information.permanentNextCountLabel = Label(information.transform, "Next Count");
		information.permanentNextNextCostLabel = Label(information.transform, "Next Cost");
		information.permanentUpgradeButton = Button(information.transform, "Trade", SFXType.menu, ParticleType.none).GetComponent<UIButton>();
		// Enumerating a Transform walks its direct children. Only Unlock and Operate Business stay
		// active, so Trade starts inactive and the trade command gives "not shown" until something
		// activates it.
		foreach (Transform child in information.transform)
		{
			child.gameObject.SetActive(child.name == "Unlock" || child.name == "Operate Business");
		}
		informations[business] = information;
	}

	static GameObject Make(string name, Transform parent, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		// The parent is set before the active flag, so an object made inactive under an inactive
		// parent stays inactive when that parent is switched on.
		gameObject.transform.parent = parent;
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// The text defaults to empty, and Show skips empty labels, so a label appears only once
	/// something writes to it.
	/// </summary>
	static UILabel Label(Transform parent, string name, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	Animator Screen(string name)
	{
		Animator animator = Make(name, root).AddComponent<Animator>();
		screens.Add(animator);
		return animator;
	}

	GameObject Button(Transform parent, string name, SFXType sound, ParticleType particle)
	{
		GameObject button = Make(name, parent);
		button.AddComponent<UIButton>();
		button.AddComponent<UIPlaySFX>().sfxType = sound;
		button.AddComponent<UIPlayParticles>().particleType = particle;
		button.AddComponent<UIPlayAnim>().myAnimator = button.AddComponent<Animator>();
		// The key is computed from the current parent chain, so the button must already be placed
		// under its final parent. Two buttons with the same path would overwrite each other, with
		// the later one kept.
		buttons[Path(button.transform)] = button;
		return button;
	}

	/// <summary>Loads the scene in the engine stand-in and runs its first frame.</summary>
	public void Start()
	{
		PlayerLoop.Load();
		PlayerLoop.Frame();
	}

	/// <summary>As the engine: the click reaches the button's scripts, then the method wired to it;
	/// a button that is not shown takes no click and gives false.</summary>
	bool Click(string button, Action wired)
	{
		GameObject target = buttons[button];
		// activeInHierarchy also checks every ancestor, so a button under an inactive object
		// counts as not shown.
		if (!target.activeInHierarchy)
		{
			return false;
		}
		// Scripts that read UICamera.lastHit see the clicked button's position.
		UICamera.lastHit = new RaycastHit { point = target.transform.position };
		// DontRequireReceiver lets buttons with no OnClick handler take the click without an
		// error.
		target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		target.GetComponent<UIPlayAnim>()?.PlayAnimation();
		// The button's own scripts and its animation run before the wired game method. The exit
		// command passes null because its effect comes only from the scripts on the button.
		if (wired != null)
		{
			wired();
		}
		return true;
	}

	/// <summary>Carries out one command (see README) and returns what it prints.</summary>
	public string Do(string line)
	{
		// With a count of 2, the first word becomes the command and the rest of the line the
		// argument. The rest is trimmed again because it can keep spaces that followed the first
		// word. For example, "wait 2.5" gives "wait" and "2.5".
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : string.Empty;
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		// The name is parsed for every command, but only the five commands listed next reject an
		// unknown business.
		BusinessType business = DataManager.BusinessNameToType(argument);
		if (new[] { "tap", "buy", "hire", "invest", "trade" }.Contains(command) && business == BusinessType.none)
		{
			return "unknown business: " + argument + "\n";
		}
		// Commands that press no button, such as key, sfx or pause, keep this true and so still
		// run a frame.
		bool shown = true;
		switch (command)
		{
			case "":
				return string.Empty;
			case "show":
				return Show();
			case "wait":
				float seconds;
				// Parsing in invariant culture accepts "2.5" but not "2,5".
				if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					return "unknown time: " + argument + "\n";
				// Wait runs its own game time and returns before the single frame below.
				PlayerLoop.Run(seconds);
				return string.Empty;
			case "tap":
				shown = Click("Business Panel/" + business + "/Logo", rows[business].ProcessBusiness);
				break;
			case "buy":
				// The choice of button follows the business count read right before the click.
				if (DataManager.businessDatas[business].businessCount == 0)
					shown = Click("Business Panel/" + business + "/Start Business", rows[business].StartBusiness);
				else
					shown = Click("Business Panel/" + business + "/Buy", rows[business].UpgradeBusiness);
				break;
			case "multiplier":
				shown = Click("Multiplier", root.Find("Multiplier").GetComponent<UIMultiplier>().SwitchMultiplier);
				break;
			case "hire":
				shown = Click("Managers Panel/" + business, delegate { clickManager.HireManager(managers[business]); });
				break;
			case "invest":
				shown = Click("Invest Panel/Grid/" + business, delegate { clickManager.BusinessInvestment(invests[business]); });
				break;
			case "trade":
				shown = Click("Info Panel/" + business + "/Trade", delegate { clickManager.SellForInformation(informations[business]); });
				break;
			case "reset":
				shown = Click("Reset PopUp/Reset", delegate { resetPopUp.ResetBusinesses(); resetPopUp.PopIn(); });
				break;
			case "cancel":
				shown = Click("Reset PopUp/Cancel", resetPopUp.PopIn);
				break;
			case "panel":
				if (!buttons.ContainsKey("Menu/" + argument))
					return "unknown panel: " + argument + "\n";
				shown = Click("Menu/" + argument, delegate { clickManager.SetUIGameState(buttons["Menu/" + argument].GetComponent<UIPlayGameState>().gameState); });
				break;
			case "key":
				KeyCode key;
				// Enum.TryParse also accepts numeric strings. IsDefined rejects undefined numbers,
				// and the digit test rejects defined ones, so only key names pass. An empty
				// argument fails TryParse first, so argument[0] is never read on an empty string.
				if (!Enum.TryParse(argument, true, out key) || !Enum.IsDefined(key) || char.IsDigit(argument[0]))
					return "unknown key: " + argument + "\n";
				Input.PressKey(key);
				break;
			case "news":
				shown = Click("Newspaper/Read", newsManager.ReadNewsPaper);
				break;
			case "advice":
				shown = Click("Advice", delegate { incomePopUp.NotifyAdvice(advice.m_adviceText); advice.DisableObject(); });
				break;
			case "close":
				shown = Click("Income PopUp/Close", incomePopUp.AnimatePopIn);
				break;
			case "instruction":
				shown = Click("Instruction/OK", clickManager.InstructionPopIn);
				break;
			case "exit":
				shown = Click("Newspaper/Exit", null);
				break;
			case "sfx":
				// Setting the value fires the toggle's onChange, which calls the click manager
				// exactly as a tap would.
				sfx.value = !sfx.value;
				break;
			case "bgm":
				bgm.value = !bgm.value;
				break;
			case "post":
				// The cast on the last branch gives the whole conditional a delegate type. The
				// like argument maps to null here, so "post like" is unknown.
				Action post = argument == "achievement" ? socialManager.PostMessageFBAchievement
					: argument == "income" ? socialManager.PostMessageFBOverAllIncome
					: argument == "page" ? socialManager.PostMessageFBPage
					: argument == "gp" ? socialManager.PostMessageGPPage
					: argument == "broker" ? (Action)socialManager.PostMessageBrokerPage : null;
				if (post == null)
					return "unknown post: " + argument + "\n";
				shown = Click("Social/" + argument, post);
				break;
			case "like":
				shown = Click("Social/like", socialManager.LikePage);
				break;
			case "pause":
				PlayerLoop.Focus(false);
				break;
			case "resume":
				PlayerLoop.Focus(true);
				break;
			case "quit":
				shown = Click("Menu/Quit", clickManager.ClickQuit);
				break;
			default:
				return "unknown command: " + command + "\n";
		}
		if (!shown)
		{
			return "not shown: " + line.Trim() + "\n";
		}
		// The single frame is skipped once the game is quitting.
		if (!PlayerLoop.quitting)
		{
			PlayerLoop.Frame();
		}
		return string.Empty;
	}

	/// <summary>
	/// Each label with text that is not inside a closed panel or pop-up, the tint of each button
	/// there, the open panels and pop-ups with their true animator bools, and the toggles.
	/// </summary>
	public string Show()
	{
		StringBuilder screen = new StringBuilder();
		foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
		{
			if (label.text.Length > 0 && !Hidden(label.transform))
				screen.AppendLine(Path(label.transform) + ": " + label.text.Replace("\n", " / "));
		}
		foreach (UIButton button in root.GetComponentsInChildren<UIButton>())
		{
			Color tint = button.defaultColor;
			// A button whose tint has zero alpha is left out. This includes a tint that was never
			// set, because a default Color has zero alpha.
			if (tint.a > 0 && !Hidden(button.transform))
				screen.AppendLine(Path(button.transform) + " tint: " + tint.r + " " + tint.g + " " + tint.b);
		}
		foreach (UISlider slider in root.GetComponentsInChildren<UISlider>())
		{
			if (!Hidden(slider.transform))
				screen.AppendLine(Path(slider.transform) + " slider: " + slider.value);
		}
		foreach (Animator animator in screens)
		{
			// The panel's state names are its animator's bools that are currently true.
			string[] open = animator.Bools.Where(pair => pair.Value).Select(pair => pair.Key).ToArray();
			if (open.Length > 0)
				screen.AppendLine("open: " + animator.name + " (" + string.Join(", ", open) + ")");
		}
		screen.AppendLine("toggles: SFX " + (sfx.value ? "on" : "off") + ", BGM " + (bgm.value ? "on" : "off"));
		return screen.ToString();
	}

	bool Hidden(Transform transform)
	{
		// The walk goes from the object up through each ancestor. Any registered screen on the way
		// with no true bool counts as closed and hides the object.
		for (; transform != null; transform = transform.parent)
		{
			Animator animator = transform.GetComponent<Animator>();
			if (animator != null && screens.Contains(animator) && !animator.Bools.Any(pair => pair.Value))
				return true;
		}
		return false;
	}

	string Path(Transform transform)
	{
		// The function recurses up to root's direct child. For example, the Logo button in a row
		// gives "Business Panel/<business>/Logo". An object with no parent, such as a prefab,
		// gives just its own name.
		return transform.parent == root || transform.parent == null ? transform.name : Path(transform.parent) + "/" + transform.name;
	}
}
