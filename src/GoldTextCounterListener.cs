/*
 * Shows the user's gold with comma grouping when enabled, and truncates each animated counter
 * value to a whole number before formatting it the same way.
 */
using UnityEngine;
using NLib;

public class GoldTextCounterListener : TextCounterListener
{
    public void OnEnable()
    {
        m_text.setText(NonMonoSingleton<User>.instance.userCurrency.gold.longComma());
    }

    public override void setCount(float count)
    {
        m_text.setText(((long)count).longComma());
    }
}
