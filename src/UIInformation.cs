/*
 * Shows the permanent-upgrade panel for one business, unlocked by the permanent count of the
 * business before it in a fixed chain. Update runs every frame. Until the panel is unlocked, it
 * compares that count against a per-business threshold. Once unlocked, it shows either a trade
 * offer or the total income still required, judged from totalMoney. The game reset event restores
 * the locked layout and clears both flags.
 */
using UnityEngine;

public class UIInformation : MonoBehaviour
{
    public UILabel permanentCountLabel;
    public UILabel permanentTitle;
    public UILabel permanentNextNextCostLabel;
    public UILabel permanentNextCountLabel;
    public UIButton permanentUpgradeButton;

    /// <summary>
    /// isUnlock stays true once set, so the threshold is not checked again until a game reset
    /// clears it; canResetAlready records whether the last frame found CanReset true.
    /// </summary>
    public bool isUnlock;
    public bool canResetAlready;
    public BusinessType businessType = BusinessType.none;

    void OnEnable()
    {
        EventManager.OnGameReset += OnGameReset;
    }

    void OnGameReset()
    {
        ReSetBusinessOperationStatus();
        isUnlock = false;
        canResetAlready = false;
    }

    void OnDisable()
    {
        EventManager.OnGameReset -= OnGameReset;
    }

    /// <summary>
    /// compareBusiness and comparePermaCount form the unlock condition; for example, burger unlocks
    /// when iceCream has at least 55 permanent units.
    /// </summary>
    void SetUIStatus(BusinessType compareBusiness, int comparePermaCount, string titleBusiness)
    {
        if (isUnlock == false)
        {
            if (DataManager.businessDatas[compareBusiness].permanentCount >= comparePermaCount)
            {
                UnlockInformation();
                // isUnlockBreach in the business data makes the achievement fire once per
                // business, and never for matchStick.
                if (DataManager.businessDatas[businessType].isUnlockBreach == false && businessType != BusinessType.matchStick)
                {
                    DataManager.businessDatas[businessType].isUnlockBreach = true;
                    EventManager.RunAchievement(AchievementType.informationUnlock, businessType);
                }
            }
            else
            {
                LockInformation();
            }
        }
        else
        {
            // When CanReset accepts totalMoney, the panel offers the trade, shows the permanent
            // units it would give and the next cost, and turns the button green. Otherwise it
            // shows the required total income and the cost after it, with a grey button.
            if (DataManager.businessDatas[businessType].CanReset(DataManager.totalMoney))
            {
                permanentTitle.text = titleBusiness + "\nTrade Total Income";
                permanentNextCountLabel.text = "for ( *" + DataManager.businessDatas[businessType].GetNextPermaCount(DataManager.totalMoney) + " )";
                permanentNextNextCostLabel.text = "Next [ $ " + NumberManager.NumberToText(DataManager.businessDatas[businessType].GetNextPermaCost(DataManager.totalMoney).ToString()) + " ]";
                permanentUpgradeButton.hover = new Color(0, 0.875f, 0);
                permanentUpgradeButton.defaultColor = new Color(0, 0.875f, 0);

                canResetAlready = true;
            }
            else
            {
                permanentTitle.text = titleBusiness + "\nRequired Total Income";
                permanentNextCountLabel.text = "$ " + NumberManager.NumberToText(DataManager.businessDatas[businessType].GetNextPermaCost(DataManager.totalMoney).ToString());
                permanentNextNextCostLabel.text = "Next [ $ " + NumberManager.NumberToText(DataManager.businessDatas[businessType].GetNextNextPermaCost(DataManager.totalMoney).ToString()) + " ]";
                permanentUpgradeButton.hover = new Color(0.75f, 0.75f, 0.75f);
                permanentUpgradeButton.defaultColor = new Color(0.75f, 0.75f, 0.75f);

                canResetAlready = false;
            }
        }
    }

    void Update()
    {
        switch (businessType)
        {
            // matchStick is checked against its own permanent count with a threshold of 0. Types
            // not listed call nothing here and only update the count label.
            case BusinessType.matchStick:
                SetUIStatus(BusinessType.matchStick, 0, "Aromatic Matchstick");
                break;

            case BusinessType.sweepPotato:
                SetUIStatus(BusinessType.matchStick, 35, "Ultra Sweet Potatoes");
                break;

            case BusinessType.iceCream:
                SetUIStatus(BusinessType.sweepPotato, 45, "Cravy IceCream");
                break;

            case BusinessType.burger:
                SetUIStatus(BusinessType.iceCream, 55, "Cheap Kobe Beef Burger");
                break;

            case BusinessType.foodTruck:
                SetUIStatus(BusinessType.burger, 65, "Solar Powered Energy\nConsumption Truck");
                break;

            case BusinessType.restaurant:
                SetUIStatus(BusinessType.foodTruck, 60, "Top Chef\nSecret Recepies");
                break;

            case BusinessType.hotel:
                SetUIStatus(BusinessType.restaurant, 55, "Cheap but Quality\nHotel Supplies");
                break;

            case BusinessType.cinema:
                SetUIStatus(BusinessType.hotel, 50, "Access to Hollywood\nMovie Premiers");
                break;

            case BusinessType.bank:
                SetUIStatus(BusinessType.cinema, 45, "Acquire Loan Sharks");
                break;

            case BusinessType.casino:
                SetUIStatus(BusinessType.bank, 40, "Marketing and\nEntertainment Alliances");
                break;

            default:
                break;
        }

        permanentCountLabel.text = "*" + DataManager.businessDatas[businessType].permanentCount;
    }

    /// <summary>
    /// UnlockInformation and LockInformation change the layout only when isUnlock actually flips,
    /// so repeated calls from Update don't toggle the children again.
    /// </summary>
    void UnlockInformation()
    {
        if (isUnlock == false)
        {
            SetBusinessOperationStatus(true);
            isUnlock = true;
        }
    }
    void LockInformation()
    {
        if (isUnlock == true)
        {
            SetBusinessOperationStatus(false);
            isUnlock = false;
        }
    }

    /// <summary>
    /// After a reset, the "Unlock" and "Operate Business" children are shown and every other child
    /// is hidden.
    /// </summary>
    void ReSetBusinessOperationStatus()
    {
        foreach (Transform child in transform)
        {
            if (child.name == "Unlock")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.name == "Operate Business")
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }



    /// <summary>
    /// "Unlock" shows only while locked, "Operate Business" always stays visible, and every other
    /// child follows isOperational.
    /// </summary>
    void SetBusinessOperationStatus(bool isOperational)
    {
        foreach (Transform child in transform)
        {
            if (child.name == "Unlock")
            {
                child.gameObject.SetActive(!isOperational);
            }
            else if (child.name == "Operate Business")
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(isOperational);
            }
        }
    }
}
