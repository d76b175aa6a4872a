/*
 * Shows the water depth as a whole number followed by a unit chosen from the app language: English
 * gives yards and any other language gives meters.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIWaterDepth : UIPanel
{
    [SerializeField]
    private Text m_textWaterDepth;

    private void Awake()
    {
        Console.assert(m_textWaterDepth != null);
    }

    public void setDepth(float depth)
    {
        if (GameSettings.instance.app.language == eLanguage.En)
        {
            // The depth is cast to int before formatting, so 12.7 prints as 12 and the 0.# pattern
            // adds no decimal.
            m_textWaterDepth.setText(string.Format("{0:0.#}{1}", (int)depth, eStringDistance.Yard));
        }
        else
        {
            m_textWaterDepth.setText(string.Format("{0:0.#}{1}", (int)depth, eStringDistance.Meter));
        }
        
    }

    public void setActive(bool active)
    {
        this.gameObject.SetActive(active);
    }
}
