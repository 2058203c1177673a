/*
 * Runs one business row. Buttons buy units and start a production cycle. Update advances the cycle
 * time stored in DataManager.businessDatas, reading it, moving it forward and writing it back each
 * frame, and pays IncomeValue into the money totals once it reaches IncomeTimer. A business with a
 * manager keeps cycling; one without stops after each payout until ProcessBusiness, StartBusiness
 * or UpgradeBusiness sets isBusinessRun again. UI update and game reset events switch the row
 * between its start layout and its operating layout.
 */
using UnityEngine;
using ScottGarland;
using PathologicalGames;

public class UIBusinessBar : MonoBehaviour
{
    /// <summary>
    /// Ten bars, each showing one tenth of the cycle; Update and BusinessHalt index 0 through 9
    /// directly.
    /// </summary>
    public UIProgressBar[] uiProgressBars;

    public UILabel incomeTimer;
    public UILabel incomeLabel;
    public UILabel upgradeCostLabel;
    public UILabel businessCountLabel;
    public UILabel permanentLabel;
    public UILabel newsMultiplierLabel;

    /// <summary>
    /// Local copies of the business data's IncomeTimer and currentTime, refreshed from and written
    /// back to that data on each running frame.
    /// </summary>
    float maxTimer;
    float currentTime;
    /// <summary>
    /// Set by a button press so that Update starts a cycle on the next frame even without a
    /// manager. Cleared once that cycle has been marked running or has paid.
    /// </summary>
    bool isButtonPressed;

    public BusinessType businessType = BusinessType.none;
    public ParticleType particleType = ParticleType.none;
    public SFXType sfxType = SFXType.none;

    BigInteger incomeValue = new BigInteger();
    BigInteger oldIncomeValue = new BigInteger();

    /// <summary>
    /// Last upgrade cost written to the label; Update rewrites upgradeCostLabel only when the newly
    /// computed cost differs from it.
    /// </summary>
    BigInteger upgradeCost = new BigInteger();
    BigInteger oldUpgradeCost = new BigInteger();

    void OnEnable()
    {
        EventManager.OnUIUpdate += OnUIUpdate;
        EventManager.OnGameReset += OnGameReset;
    }

    void Start()
    {
        isButtonPressed = false;
    }



    /// <summary>
    /// Starts a new cycle only for a business that already owns units; with zero units nothing
    /// happens.
    /// </summary>
    public void ProcessBusiness()
    {
        if (DataManager.businessDatas[businessType].businessCount > 0)
        {
            DataManager.businessDatas[businessType].isBusinessRun = true;
            isButtonPressed = true;
        }
    }
    /// <summary>
    /// Affordability is checked against the price of a single unit, but the purchase buys by the
    /// current upgrade multiplier. calculateCost starts as all current money, UpgradeBusinessCount
    /// receives it by reference, and whatever it leaves there is subtracted from currentMoney.
    /// After buying, the cycle is marked running, the count and run flag are saved, and UI events
    /// fire so every row and grid refreshes.
    /// </summary>
    public void StartBusiness()
    {
        if (DataManager.businessDatas[businessType].UpgradeCost(1) <= DataManager.currentMoney)
        {
            BigInteger calculateCost = DataManager.currentMoney;
            DataManager.businessDatas[businessType].businessCount += DataManager.businessDatas[businessType].UpgradeBusinessCount(ref calculateCost, DataManager.upgradeMultiplier);
            DataManager.currentMoney -= calculateCost;

            DataManager.businessDatas[businessType].isBusinessRun = true;
            isButtonPressed = true;

            DataManager.AlignMultiplier();
            DataManager.SaveBusinessCount(businessType);
            DataManager.SaveIsBusinessRun(businessType);

            EventManager.RunUIUpdate();
            EventManager.RunUIGridUpdate();
            PlayParticles();
            PlaySFX();
        }
    }
    /// <summary>
    /// Same steps as StartBusiness: buy by the current multiplier, charge the amount left in
    /// calculateCost, mark the cycle running, save, refresh and play effects.
    /// </summary>
    public void UpgradeBusiness()
    {
        if (DataManager.businessDatas[businessType].UpgradeCost(1) <= DataManager.currentMoney)
        {
            BigInteger calculateCost = DataManager.currentMoney;
            DataManager.businessDatas[businessType].businessCount += DataManager.businessDatas[businessType].UpgradeBusinessCount(ref calculateCost, DataManager.upgradeMultiplier);
            DataManager.currentMoney -= calculateCost;

            DataManager.businessDatas[businessType].isBusinessRun = true;
            isButtonPressed = true;

            DataManager.AlignMultiplier();
            DataManager.SaveBusinessCount(businessType);
            DataManager.SaveIsBusinessRun(businessType);

            EventManager.RunUIUpdate();
            EventManager.RunUIGridUpdate();
            PlayParticles();
            PlaySFX();
        }
    }

    /// <summary>
    /// A business with at least one unit gets its operating layout and fresh income, cost, count
    /// and permanent labels; otherwise it shows only the start layout.
    /// </summary>
    void OnUIUpdate()
    {
        if (DataManager.businessDatas[businessType].businessCount >= 1)
        {
            SetBusinessOperationStatus(true);
            UpdateBusiness();
        }
        else
        {
            SetBusinessOperationStatus(false);
        }
    }

    void UpdateBusiness()
    {
        incomeLabel.text = "$ " + NumberManager.NumberToText(DataManager.businessDatas[businessType].IncomeValue.ToString());
        upgradeCostLabel.text = "$ " + NumberManager.NumberToText(DataManager.businessDatas[businessType].UpgradeCost(DataManager.upgradeMultiplier).ToString());
        businessCountLabel.text = DataManager.businessDatas[businessType].businessCount.ToString();
        // The label shows the sum of permanentCount and investCount; for example, 3 and 2 give
        // "*5".
        permanentLabel.text = "*" + (DataManager.businessDatas[businessType].permanentCount + DataManager.businessDatas[businessType].investCount);
    }

    /// <summary>
    /// After a reset, makes the same layout choice as OnUIUpdate, using the counts left in the
    /// business data.
    /// </summary>
    void OnGameReset()
    {
        if (DataManager.businessDatas[businessType].businessCount >= 1)
        {
            SetBusinessOperationStatus(true);
            UpdateBusiness();
        }
        else
        {
            SetBusinessOperationStatus(false);
        }
    }



    /// <summary>
    /// Takes the particle chosen by particleType from the "Particle" pool and spawns it at the last
    /// UI camera hit point, with z set to -10, parented to this row. For none or any unlisted type
    /// it spawns nothing.
    /// </summary>
    void PlayParticles()
    {
        Transform particleTransform = null;

        switch (particleType)
        {
            case ParticleType.purchase:
                particleTransform = PoolManager.Pools["Particle"].prefabs["purchase"];
                break;

            case ParticleType.menu:
                particleTransform = PoolManager.Pools["Particle"].prefabs["menu"];
                break;

            case ParticleType.invest:
                particleTransform = PoolManager.Pools["Particle"].prefabs["invest"];
                break;

            default:
                particleTransform = null;
                break;

        }

        if (particleTransform == null) { return; }

        Vector3 particleVector3 = UICamera.lastHit.point;
        particleVector3.z = -10.0f;
        PoolManager.Pools["Particle"].Spawn(particleTransform, particleVector3, particleTransform.rotation, transform);
    }
    /// <summary>
    /// Plays the sound chosen by sfxType only while this object is active. Each sound uses its own
    /// fixed level and a random value between 0.9 and 1.0, so repeated clicks vary slightly.
    /// </summary>
    public void PlaySFX()
    {
        if (gameObject.activeSelf)
        {
            switch (sfxType)
            {
                case SFXType.purchase:
                    SoundManager.PlayCappedSFX(SoundManager.Load("purchase"), "sfx", 0.5f, Random.Range(0.9f, 1.0f));
                    break;

                case SFXType.notification:
                    SoundManager.PlayCappedSFX(SoundManager.Load("notification"), "sfx", 0.75f, Random.Range(0.9f, 1.0f));
                    break;

                case SFXType.invest:
                    SoundManager.PlayCappedSFX(SoundManager.Load("invest"), "sfx", 0.75f, Random.Range(0.9f, 1.0f));
                    break;

                case SFXType.menu:
                    SoundManager.PlayCappedSFX(SoundManager.Load("menu"), "sfx", 1.5f, Random.Range(0.9f, 1.0f));
                    break;

                default:
                    break;
            }
        }
    }
    string RandomMenuSFX()
    {
        int randomInt = Random.Range(0, 4);
        if (randomInt == 4) { return "menu d"; }
        if (randomInt == 3) { return "menu c"; }
        if (randomInt == 2) { return "menu b"; }
        if (randomInt == 1) { return "menu a"; }



        return "menu a";
    }



    /// <summary>
    /// Toggles children by name. "Start Business" shows only when the row is not operational.
    /// "Notification" is always activated and raises the game news event on each call. Every other
    /// child follows isOperational.
    /// </summary>
    void SetBusinessOperationStatus(bool isOperational)
    {
        foreach (Transform child in transform)
        {
            if (child.name == "Start Business")
            {
                child.gameObject.SetActive(!isOperational);
            }
            else if (child.name == "Notification")
            {
                child.gameObject.SetActive(true);
                EventManager.RunGameNews();
            }
            else
            {
                child.gameObject.SetActive(isOperational); 
            }
        }
    }

    /// <summary>
    /// Does nothing until the application is in play; a business with no units is halted every
    /// frame.
    /// </summary>
    void Update()
    {
        if (DataManager.isApplicationPlay == false)
        {
            return;
        }

        if (DataManager.businessDatas[businessType].businessCount > 0)
        {
            upgradeCost = DataManager.businessDatas[businessType].UpgradeCost(DataManager.upgradeMultiplier);
            if (upgradeCost != oldUpgradeCost)
            {
                upgradeCostLabel.text = "$ " + NumberManager.NumberToText(upgradeCost.ToString());
                oldUpgradeCost = upgradeCost;
            }

            // The timer runs while a manager is hired or isBusinessRun is set.
            if (DataManager.businessDatas[businessType].hasManager || DataManager.businessDatas[businessType].isBusinessRun)
            {
                currentTime = DataManager.businessDatas[businessType].currentTime;
                maxTimer = DataManager.businessDatas[businessType].IncomeTimer;

                // remainingSeconds truncates toward zero and TimeSpan formats it as hh:mm:ss. For
                // example, maxTimer 90 and currentTime 14.6 give 75 and "00:01:15".
                int remainingSeconds = (int)(maxTimer - currentTime);
                float progressRate = currentTime / maxTimer;

                if (currentTime < maxTimer)
                {
                    incomeTimer.text = System.TimeSpan.FromSeconds(remainingSeconds).ToString();
                }
                else
                {
                    // On the payout frame, a row without a manager drops its bars to the floor
                    // value. A managed row shows full bars, because progressRate is at least 1.
                    if (DataManager.businessDatas[businessType].hasManager == false) { progressRate = 0; }

                    incomeTimer.text = System.TimeSpan.FromSeconds(0.0d).ToString();
                    DataManager.currentMoney += DataManager.businessDatas[businessType].IncomeValue;
                    DataManager.totalMoney += DataManager.businessDatas[businessType].IncomeValue;
                    DataManager.overAllMoney += DataManager.businessDatas[businessType].IncomeValue;
                    // Subtracting maxTimer keeps any overshoot for a managed row. An unmanaged row
                    // has isBusinessRun cleared here, so the next frame goes to BusinessHalt and
                    // resets the time to 0.
                    currentTime -= maxTimer;
                    DataManager.businessDatas[businessType].isBusinessRun = false;
                    isButtonPressed = false;
                }

                // Each bar takes its tenth of progressRate, clamped to [0.005, 0.1] and scaled to
                // [0.05, 1]. At progressRate 0.25, bars 0 and 1 are full, bar 2 is at 0.5, and
                // bars 3 to 9 sit at 0.05.
                uiProgressBars[0].value = Mathf.Clamp(progressRate, 0.005f, 0.10f) / 0.10f;
                uiProgressBars[1].value = Mathf.Clamp(progressRate - 0.1f, 0.005f, 0.10f) / 0.10f;
                uiProgressBars[2].value = Mathf.Clamp(progressRate - 0.2f, 0.005f, 0.10f) / 0.10f;
                uiProgressBars[3].value = Mathf.Clamp(progressRate - 0.3f, 0.005f, 0.10f) / 0.10f;
                uiProgressBars[4].value = Mathf.Clamp(progressRate - 0.4f, 0.005f, 0.10f) / 0.10f;
                uiProgressBars[5].value = Mathf.Clamp(progressRate - 0.5f, 0.005f, 0.10f) / 0.10f;
                uiProgressBars[6].value = Mathf.Clamp(progressRate - 0.6f, 0.005f, 0.10f) / 0.10f;
                uiProgressBars[7].value = Mathf.Clamp(progressRate - 0.7f, 0.005f, 0.10f) / 0.10f;
                uiProgressBars[8].value = Mathf.Clamp(progressRate - 0.8f, 0.005f, 0.10f) / 0.10f;
                uiProgressBars[9].value = Mathf.Clamp(progressRate - 0.9f, 0.005f, 0.10f) / 0.10f;

                // The time advances after drawing, so the bars show the value from the start of
                // this frame.
                currentTime += Time.deltaTime;
                DataManager.businessDatas[businessType].currentTime = currentTime;
            }
            else if (isButtonPressed == true)
            {
                // A pressed button with no running cycle starts one: the time moves one frame
                // forward and isBusinessRun is set, so the next frame takes the running branch.
                currentTime = DataManager.businessDatas[businessType].currentTime + Time.deltaTime;
                DataManager.businessDatas[businessType].currentTime = currentTime;

                DataManager.businessDatas[businessType].isBusinessRun = true;
                isButtonPressed = false;
            }
            else
            {
                BusinessHalt();
            }
        }
        else
        {
            BusinessHalt();
        }
    }

    /// <summary>
    /// Resets the timer text, every bar to 0.005 and the stored cycle time to 0, so the next cycle
    /// starts from the beginning.
    /// </summary>
    void BusinessHalt()
    {
        incomeTimer.text = System.TimeSpan.FromSeconds(0.0d).ToString();
        uiProgressBars[0].value = 0.005f;
        uiProgressBars[1].value = 0.005f;
        uiProgressBars[2].value = 0.005f;
        uiProgressBars[3].value = 0.005f;
        uiProgressBars[4].value = 0.005f;
        uiProgressBars[5].value = 0.005f;
        uiProgressBars[6].value = 0.005f;
        uiProgressBars[7].value = 0.005f;
        uiProgressBars[8].value = 0.005f;
        uiProgressBars[9].value = 0.005f;
        currentTime = 0;
        DataManager.businessDatas[businessType].currentTime = currentTime;
    }

    void OnDisable()
    {
        EventManager.OnUIUpdate -= OnUIUpdate;
        EventManager.OnGameReset -= OnGameReset;
    }
}
