/*
 * Shows a money figure, refreshed every frame and on the score update event: totalMoney while the
 * game state is info, currentMoney otherwise. Nothing changes until the application is in play.
 */
using UnityEngine;

public class UIIncome : MonoBehaviour
{
    public UILabel labelIncome;

    void OnEnable()
    {
        EventManager.OnScoreUpdate += OnScoreUpdate;
    }

    void OnScoreUpdate()
    {
        UpdateIncome();
    }
    
    void Update()
    {
        UpdateIncome();
    }

    void UpdateIncome()
    {
        if (DataManager.isApplicationPlay == false)
        {
            return;
        }
        if (DataManager.GetCurrentGameState() == GameState.info)
        {
            labelIncome.text = "$ " + NumberManager.NumberToText(DataManager.totalMoney.ToString());
            return;
        }
        labelIncome.text = "$ " + NumberManager.NumberToText(DataManager.currentMoney.ToString());
    }
    void OnDisable()
    {
        EventManager.OnScoreUpdate -= OnScoreUpdate;
    }
}
