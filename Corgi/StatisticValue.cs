/*
 * Shows a value against its maximum as a fill fraction, the raw number and a truncated whole
 * percent.
 */
using UnityEngine;
using Corgi.UI;

public class StatisticValue : MonoBehaviour
{
    public UISprite fillSprite;
    public UILabel valueLabel;
    public UILabel percentLabel;

    public void SetValue(int value, int maxValue)
    {
        float persent = 0.0f;
        // A zero maximum skips the division and gives 0. For example, 3 of 8 gives fill 0.375 and
        // the label "37%".
        if (value == 0 || maxValue == 0)
            persent = 0.0f;
        else
            persent = (float)value / (float)maxValue;
        fillSprite.fillAmount = persent;
        valueLabel.text = value.ToString();
        percentLabel.text = (int)(persent * 100) + "%";
    }
}
