/*
 * Each frame, tints the button orange when the single-unit upgrade cost is within current money
 * and grey otherwise, setting hover and default colours alike.
 */
using UnityEngine;

public class UIButtonSprite : MonoBehaviour
{
    public UIButton uiButton;
    public BusinessType businessType = BusinessType.none;

    void Update()
    {
        if (DataManager.businessDatas[businessType].UpgradeCost(1) <= DataManager.currentMoney)
        {
            uiButton.hover = new Color(1, 0.5f, 0);
            uiButton.defaultColor = new Color(1, 0.5f, 0);
        }
        else
        {
            uiButton.hover = new Color(0.5f, 0.5f, 0.5f);
            uiButton.defaultColor = new Color(0.5f, 0.5f, 0.5f);
        }
    }

}
