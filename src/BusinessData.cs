/*
 * Tracks the economy state of one business: how many units are owned, its investment level, and
 * its permanent count, with costs held as BigInteger. The milestone properties compare a count
 * with its stored breach mark. When a new threshold is crossed they raise the mark and return
 * true, so reading them changes state and each crossing reports once. Upgrade methods price units
 * with a compound rate kept to two decimals, and the perma methods walk a geometric cost series
 * against a money amount. IncomeTimer and IncomeValue turn the counts into a cycle length and a
 * payout.
 */
using UnityEngine;
using ScottGarland;

public class BusinessData
{
    public float initialTimer = 1f;
    public float currentTime;

    /// <summary>
    /// allBusinessCount and allBusinessBreach are static, so every instance and both wrapper
    /// properties read and write the same pair.
    /// </summary>
    public static int allBusinessCount = 0;
    static public int allBusinessBreach;
    public int AllBusinessCount
    {
        get { return allBusinessCount; }
        set { allBusinessCount = value; }
    }

    public int AllBusinessBreach
    {
        get { return allBusinessBreach; }
        set { allBusinessBreach = value; }
    }

    public int businessCount = 1;
    /// <summary>
    /// Last milestone already reported for businessCount; IsBusinessBreached raises it to 25, 50 or
    /// a multiple of 100.
    /// </summary>
    public int businessBreach = 1;
    /// <summary>
    /// InvestmentCost uses investCount / investIterator as a power of ten, and IncomeValue adds
    /// investCount into the income multiplier.
    /// </summary>
    public int investCount = 1;
    public int investCountBreach;
    public int investIterator = 5;

    public bool isFirstInvest;
    
    public int alignMultiplier;

    /// <summary>
    /// permanentCount moves in steps of permaCountIterator; the perma methods divide by it to get a
    /// tier index and multiply back when storing.
    /// </summary>
    public int permaCountIterator = 10;
    public int permaCostIterator = 2;

    public bool hasManager;
    public bool hasManagerBreach;
    public bool hasAllManagerBreach;

    public float upgradeRate;
    public BigInteger upgradeCost = new BigInteger();

    public BigInteger initialIncome = new BigInteger();
    public BigInteger managerCost = new BigInteger();
    public BigInteger initialInvestment = new BigInteger();
    public BigInteger initialPermaCost = new BigInteger();

    public bool isBusinessRun = false;

    public int permanentCount;
    public int permanentBreach;

    public bool IsPermaCountBreached
    {
        get
        {
            // Example: count 120 with breach 60 gives floors 2 and 1, so the mark becomes 100 and
            // true is returned; a second read returns false.
            if ((permanentBreach < permanentCount) && (Mathf.FloorToInt(permanentCount / 50f) > Mathf.FloorToInt(permanentBreach / 50f)))
            {
                permanentBreach = Mathf.FloorToInt(permanentCount / 50f) * 50;
                return true;
            }
            return false;
        }
    }

    public bool isUnlockBreach;

    public int newsBonus;

    public bool IsAllBusinessBreached
    {
        get
        {
            // Below 100 the only milestone is 50; from 100 on, each multiple of 100 is one, e.g.
            // count 250 with mark 100 sets the mark to 200.
            if (allBusinessCount >= 100)
            {
                if ((allBusinessBreach < allBusinessCount) && (Mathf.FloorToInt(allBusinessCount / 100f) > Mathf.FloorToInt(allBusinessBreach / 100f)))
                {
                    allBusinessBreach = Mathf.FloorToInt(allBusinessCount / 100f) * 100;
                    return true;
                }
            }
            else
            {
                if(allBusinessBreach < 50 && allBusinessCount >= 50)
                {
                    allBusinessBreach = 50;
                    return true;
                }
            }
            return false;
        }
    }

    public bool IsBusinessBreached
    {
        get
        {
            if (businessCount >= 100)
            {
                if ((businessBreach < businessCount) && (Mathf.FloorToInt(businessCount / 100f) > Mathf.FloorToInt(businessBreach / 100f)))
                {
                    businessBreach = Mathf.FloorToInt(businessCount / 100f) * 100;
                    return true;
                }
            }
            else
            {
                // Only one milestone is reported per read: jumping from 1 to 60 sets the mark to
                // 25 on the first read and to 50 on the next.
                if (businessBreach < 25 && businessCount >= 25)
                {
                    businessBreach = 25;
                    return true;
                }else
                {
                    if (businessBreach < 50 && businessCount >= 50)
                    {
                        businessBreach = 50;
                        return true;
                    }
                }                
            }
            return false;
        }
    }

    #region Methods Used For Investing Perma Count
    /// <summary>
    /// Compares money with the cost of the current tier only, initialPermaCost times
    /// permaCostIterator to the power of permanentCount / permaCountIterator.
    /// </summary>
    public bool CanReset(BigInteger totalMoney)
    {
        int permaCount = permanentCount / permaCountIterator;
        BigInteger lastCost = GetLastPermaCost(permaCount);
        if (lastCost <= totalMoney) { return true; }
        return false;
    }

    public void SetPermaCount(BigInteger totalMoney)
    {
        int permaCount = permanentCount / permaCountIterator;
        BigInteger lastCost = GetLastPermaCost(permaCount);
        // lastCost is a running sum of tier costs. Example: initialPermaCost 10, iterator 2,
        // permanentCount 0 and money 35 gives sums of 10 and then 30, both covered, then 70, which
        // is not, so permanentCount becomes 2 * 10 = 20.
        while (lastCost <= totalMoney)
        {
            permaCount++;
            lastCost += initialPermaCost * PermaCostPower(permaCount);
        }
        permanentCount = permaCount * permaCountIterator;
    }

    /// <summary>
    /// Same walk as SetPermaCount, but it returns the count without storing it.
    /// </summary>
    public int GetNextPermaCount(BigInteger totalMoney)
    {
        int permaCount = permanentCount / permaCountIterator;
        BigInteger lastCost = GetLastPermaCost(permaCount);
        while (lastCost <= totalMoney)
        {
            permaCount++;
            lastCost += initialPermaCost * PermaCostPower(permaCount);
        }
        return permaCount * permaCountIterator;
    }

    public BigInteger GetNextPermaCost(BigInteger totalMoney)
    {
        int permaCount = permanentCount / permaCountIterator;
        BigInteger lastCost = GetLastPermaCost(permaCount);
        while (lastCost <= totalMoney)
        {
            permaCount++;
            lastCost += initialPermaCost * PermaCostPower(permaCount);
        }

        // This is the first running sum the money cannot cover, 70 in the SetPermaCount example.
        return lastCost;
    }

    public BigInteger GetNextNextPermaCost(BigInteger totalMoney)
    {
        int permaCount = permanentCount / permaCountIterator;
        BigInteger lastCost = GetLastPermaCost(permaCount);
        while (lastCost <= totalMoney)
        {
            permaCount++;
            lastCost += initialPermaCost * PermaCostPower(permaCount);
        }
        // Adds one tier past the stopping point, so the example's 70 becomes 70 + 10 * 2^3 = 150.
        permaCount = permaCount + 1;
        lastCost += initialPermaCost * PermaCostPower(permaCount);

        return lastCost;
    }

    /// <summary>
    /// Cost of a single tier, not the sum of the tiers before it.
    /// </summary>
    public BigInteger GetLastPermaCost(int count)
    {
        return initialPermaCost * PermaCostPower(count);

    }

    /// <summary>
    /// permaCostIterator to the power of count, as a BigInteger so every step doubles.
    /// </summary>
    BigInteger PermaCostPower(int count)
    {
        BigInteger power = new BigInteger(1);
        // A count of zero or less leaves the result at 1.
        for (int i = 0; i < count; i++)
        {
            power *= permaCostIterator;
        }
        return power;
    }
    #endregion

    #region
    /// <summary>
    /// The first unit is counted without checking it against the money, so the result is at least
    /// 1, and a multiplier of 1 or less returns 1 at once.
    /// </summary>
    public int UpgradeBusinessCount(ref BigInteger totalMoney, int multiplier)
    {
        BigInteger increasingCost = GetLastUpgradeCost(businessCount);
        BigInteger count = increasingCost;

        int increment;

        for (increment = 1; increment < multiplier; increment++)
        {
            // Each extra unit costs the base cost times (1 + upgradeRate)^i. The factor is
            // kept to two decimals by scaling to int by 100 and dividing after. A unit that
            // the money cannot pay ends the count.
            BigInteger nextCost = (increasingCost * (int)(100f * Mathf.Pow(1f + upgradeRate, increment))) / 100;
            if (count + nextCost > totalMoney)
            {
                break;
            }
            count = count + nextCost;
        }

        // Through ref, the caller's money is replaced by the summed price of the counted units,
        // not by what remains.
        totalMoney = count;

        return increment;
    }

    public BigInteger UpgradeCost(int multiplier)
    {
        BigInteger totalCost = GetLastUpgradeCost(businessCount);
        BigInteger newCost = totalCost;

        for (int increment = 1; increment < multiplier; increment++)
        {
            // Example: upgradeCost 100, rate 0.07, businessCount 0 and multiplier 3 give a base of
            // 100, then 107 and 114 (1.1449 truncated), for a total of 321.
            newCost = newCost + (totalCost * (int)(100f * Mathf.Pow(1f + upgradeRate, increment))) / 100;
        }

        // A sum not above a default BigInteger falls back to the upgradeCost field.
        return (newCost <= new BigInteger()) ? upgradeCost : newCost;

    }

    //Increasing upgrade cost
    public BigInteger GetLastUpgradeCost(int count)
    {
        BigInteger lastCost = new BigInteger();

        // The exponent is applied in chunks of at most 100, so no single float factor exceeds (1 +
        // upgradeRate)^100 before its cast to int. For example, a count of 250 applies the powers
        // 100, 100 and 50, and each step truncates to hundredths.
        if (count <= 100)
        {
            lastCost = (upgradeCost * (int)(100f * Mathf.Pow(1f + upgradeRate, count))) / 100;
            count = 0;
        }
        else
        {
            lastCost = (upgradeCost * (int)(100f * Mathf.Pow(1f + upgradeRate, 100f))) / 100;
            count -= 100;

            while (count > 0)
            {
                if (count >= 100)
                {
                    lastCost = (lastCost * (int)(100f * Mathf.Pow(1f + upgradeRate, 100f))) / 100;
                    count -= 100;
                }
                else
                {
                    lastCost = (lastCost * (int)(100f * Mathf.Pow(1f + upgradeRate, count))) / 100;
                    count = 0;
                }
            }
        }
        return lastCost;
    }
    #endregion

    public float IncomeTimer
    {
        get
        {
            if (businessCount <= 100)
            {
                // Inside this branch only exactly 100 units reaches the eighth.
                if (businessCount >= 100)
                {
                    return initialTimer / 8;
                }
                if (businessCount >= 50 && businessCount <= 99)
                {
                    return initialTimer / 4;
                }
                if (businessCount >= 25 && businessCount <= 49)
                {
                    return initialTimer / 2;
                }
                return initialTimer;
            }
            else
            {
                // Integer division counts whole hundreds: 250 units gives 250 / 100 = 2, so the
                // timer is initialTimer / 16, or 0.0625 for a timer of 1. The 0.05 floor applies
                // from 300 units when the timer is 1.
                float time = initialTimer / ((businessCount / 100) * 8);

                return (time < 0.05f) ? 0.05f : time;
            }
        }
    }

    public void IncrementInvestCount()
    {
        // Each call raises InvestmentCost's power of ten by one.
        investCount += investIterator;
    }

    public BigInteger InvestmentCost
    {
        get
        {
            int power = investCount / investIterator;
            // Builds "1" followed by power zeros, parsed as 10^power. With the defaults
            // investCount 1 and investIterator 5 the power is 0 and the plain initialInvestment is
            // used; after one increment the power is 1 and the cost is initialInvestment * 10 / 4.
            string multiplier = "1";

            for (int i = 0; i < power; i++)
            {
                multiplier += "0";

            }
            return (power > 0) ? initialInvestment * new BigInteger(multiplier) / 4 : initialInvestment;
        }
    }

    public BigInteger IncomeValue
    {
        get
        {
            // Example: permanentCount 20 and investCount 6, with no align or news bonus, multiply
            // initialIncome * businessCount by 26; a sum of 0 or less leaves that product
            // unmultiplied.
            int multiplier = (permanentCount + investCount + alignMultiplier + newsBonus);
            return (multiplier <= 0) ? initialIncome * businessCount : initialIncome * businessCount * (multiplier);
        }
    }
}
