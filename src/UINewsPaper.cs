/*
 * Shows a business's newspaper bonus once the paper has been read. A positive newsBonus gets a
 * green border and the in-demand sprite; a negative one gets a red border and the un-demand
 * sprite. Zero, or an unread paper, clears the label, hides the border and removes the sprite.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class UINewsPaper : MonoBehaviour
{
    public UILabel m_uiBonusLabel;
    public UISprite m_uiBonusSprite;
    public UISprite m_uiBorderSpriteFore;
    public BusinessType m_businessType;
    public Animator m_myAnimator;

    /// <summary>
    /// Each instance waits a random 0.1 to 1.0 seconds before playing its animation, so rows don't
    /// animate in step.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(Random.Range(0.1f,1.0f));
        m_myAnimator.Play("notify multiplier");
    }

    void FixedUpdate()
    {
        if (DataManager.isApplicationPlay == false)
        {
            return;
        }

        int newsBonus = 0;
        if (DataManager.isNewsPaperRead == true)
        {
            newsBonus = DataManager.businessDatas[m_businessType].newsBonus;
            if (newsBonus > 0)
            {
                // The particle spawns only when the sprite is not already the in-demand one, so it
                // plays once per change into that state rather than every fixed step.
                if (m_uiBonusSprite.spriteName != "business_inDemand")
                {
                    Transform newsInDemand = PoolManager.Pools["Particle"].prefabs["News Bonus"];
                    PoolManager.Pools["Particle"].Spawn(newsInDemand, transform.position, transform.rotation);
                }
                m_uiBonusLabel.text = "*" + newsBonus;
                m_uiBorderSpriteFore.color = new Color(0, 1, 0, 1);
                m_uiBonusSprite.spriteName = "business_inDemand";
            }
            else if (newsBonus < 0)
            {
                if (m_uiBonusSprite.spriteName != "business_unDemand")
                {
                    Transform newsUnDemand = PoolManager.Pools["Particle"].prefabs["News Decrease"];
                    PoolManager.Pools["Particle"].Spawn(newsUnDemand, transform.position, transform.rotation);
                }
                // The negative number supplies its own minus sign, so no prefix is added; for
                // example, -2 shows "-2".
                m_uiBonusLabel.text = "" + newsBonus;
                m_uiBorderSpriteFore.color = new Color(1, 0, 0, 1);
                m_uiBonusSprite.spriteName = "business_unDemand";
            }
            else
            {
                m_uiBonusLabel.text = string.Empty;
                m_uiBorderSpriteFore.color = new Color(1, 1, 1, 0);
                m_uiBonusSprite.spriteName = null;
            }
        }
        else
        {
            m_uiBonusLabel.text = string.Empty;
            m_uiBorderSpriteFore.color = new Color(1, 1, 1, 0);
            m_uiBonusSprite.spriteName = null;
        }
    }
}
