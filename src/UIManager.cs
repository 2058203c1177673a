/*
 * Shows a business's manager cost and tints the hire button orange when current money covers it,
 * grey otherwise.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour
{
    public UIButton uiButton;
    public BusinessType businessType = BusinessType.none;

    void OnEnable()
    {
        // Stopping by name first keeps repeated enables from running two copies. The coroutine
        // waits one fixed update before writing the cost into the child named "Manager Cost".
        StopCoroutine("UpdateManagerCost");
        StartCoroutine("UpdateManagerCost");
    }

    IEnumerator UpdateManagerCost()
    {
        yield return new WaitForFixedUpdate();
        transform.Find("Manager Cost").GetComponent<UILabel>().text = "$ " + NumberManager.NumberToText(DataManager.businessDatas[businessType].managerCost.ToString());
    }

    void Update()
    {
        if (DataManager.businessDatas[businessType].managerCost <= DataManager.currentMoney)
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
