/*
 * Shows the investment option for one business. Each frame, the button turns blue when
 * InvestmentCost is within current money and grey otherwise, and the slider shows investCount as a
 * fraction of investmentMax. The cost label is written on Start and on each UI update event.
 */
using UnityEngine;

public class UIInvest : MonoBehaviour
{
    public BusinessType m_businessType = BusinessType.none;
    public UILabel investLabel;
    public UIButton uiButton;
    public UISlider uiSlider;

    void OnEnable()
    {
        EventManager.OnUIUpdate += OnUIUpdate;
    }

    void Start()
    {
        OnUIUpdate();
    }

    void Update()
    {
        if (DataManager.businessDatas[m_businessType].InvestmentCost <= DataManager.currentMoney)
        {
            uiButton.hover = new Color(0, 0.5f, 1);
            uiButton.defaultColor = new Color(0, 0.5f, 1);
        }
        else
        {
            uiButton.hover = new Color(0.5f, 0.5f, 0.5f);
            uiButton.defaultColor = new Color(0.5f, 0.5f, 0.5f);
        }

        // Both sides are cast to float, so 3 of 10 gives 0.3.
        uiSlider.value = (float) DataManager.businessDatas[m_businessType].investCount / (float) DataManager.investmentMax;
    }

    void OnUIUpdate()
    {
        string money = DataManager.businessDatas[m_businessType].InvestmentCost.ToString();
        investLabel.text = "Invest " + NumberManager.NumberToText(money);
    }
    
    void OnDisable()
    {
        EventManager.OnUIUpdate -= OnUIUpdate;
    }
}
