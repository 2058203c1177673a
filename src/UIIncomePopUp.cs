/*
 * Fills a pop-up's labels with advice text or with the income earned while away, then sets the
 * animator's isPopOut flag; AnimatePopIn clears that flag.
 */
using UnityEngine;
using ScottGarland;

public class UIIncomePopUp : MonoBehaviour
{
    public Animator m_myAnimator;
    public UILabel m_uiIncomeTitle;
    public UILabel m_uiIncomeLabel;

    public void NotifyAdvice(string adviceText)
    {
        m_uiIncomeLabel.text = adviceText;
        AnimatePopOut();
    }

    /// <summary>
    /// The title uses the largest non-zero unit: hours when above 0, with fixed limit text above 84
    /// hours; otherwise minutes; otherwise truncated seconds. For example, 0, 0 and 42.7 give "( 42
    /// Seconds Gone )".
    /// </summary>
    public void NotifyLastIncome(BigInteger income, int hrs, int minutes, float seconds)
    {
        string title = string.Empty;
        int time = hrs;
        if (time <= 0)
        {
            time = minutes;
            if (time <= 0)
            {
                time = (int)seconds;
                title = "( " + time + " Seconds Gone )";
            }
            else
            {
                title = "( " + time + " Minutes Gone )";
            }
        }
        else if (time > 84)
        {
            title = "( limit " + 7 + " Days Gone )";
        }
        else
        {
            title = "( " + time + " Hrs Gone )";
        }

        m_uiIncomeTitle.text = title;
        m_uiIncomeLabel.text = "$ " + NumberManager.NumberToText(income.ToString()) + "\nIncome";
        AnimatePopOut();
    }


    public void AnimatePopOut()
    {
        m_myAnimator.SetBool("isPopOut", true);
    }
    public void AnimatePopIn()
    {
        m_myAnimator.SetBool("isPopOut", false);
    }
}
