/*
 * Each call cycles the shared upgrade multiplier from 1 to 10 to 100 and back to 1, then shows it
 * as "*n"; any other stored value resets to 1.
 */
using UnityEngine;

public class UIMultiplier : MonoBehaviour
{
    public UILabel multiplierLabel;
    
    public void SwitchMultiplier()
    {
        switch (DataManager.upgradeMultiplier)
        {
            case 1:
                DataManager.upgradeMultiplier = 10;
                break;
            case 10:
                DataManager.upgradeMultiplier = 100;
                break;
            case 100:
                DataManager.upgradeMultiplier = 1;
                break;
            default:
                DataManager.upgradeMultiplier = 1;
                break;
        }

        multiplierLabel.text = "*" + DataManager.upgradeMultiplier;
    }
}
