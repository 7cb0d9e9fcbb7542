/*
 * Drives a button with two labels, one for a name and one for a gold price. Awake styles the gold
 * label once. The GoldCost setter then compares the price with the player's current gold and picks
 * the text colour and outline to match.
 */
using UnityEngine;
using Corgi;

namespace Corgi.UI {
public class ButtonGoldLabel : MonoBehaviour
{
    public UILabel		labelName;
    public UILabel		labelGold;

    void Awake()
	{
		if (null != labelGold)
		{
			labelGold.color						= Color.white;
			labelGold.supportEncoding  			= true;
			labelGold.symbolStyle	  			= NGUIText.SymbolStyle.Colored;
			labelGold.effectDistance			= new Vector2 ( 2.0f, 2.0f );
			labelGold.effectColor				= new Color ( 0.0f, 0.0f, 0.0f, 0.5f );
		}
    }

    private bool OnIsEnoughGold( int i_nGold )
	{
		return(Singleton<Corgi.GameLogic.Player>.Instance.Gold >= i_nGold);
    }

    public string Name
	{
	    set
		{
            if (labelName != null)
            {
                labelName.text = value;
            }
        }
    }

    /// <summary>
    /// Affordability is checked only when the cost is set, so the colour does not follow later
    /// changes in the player's gold. For example, with 500 gold, a cost of 300 shows dark grey text
    /// with no outline, and a cost of 800 shows red text with an outline.
    /// </summary>
    public int GoldCost
	{
        set
		{
            if (labelGold != null)
            {
				if (OnIsEnoughGold( value ))
				{
					labelGold.effectStyle			= UILabel.Effect.None;
					labelGold.text					= "[343434]" + value.ToString();
  				}
				else
				{
					labelGold.effectStyle			= UILabel.Effect.Outline;
					labelGold.text		     		= Corgi.CorgiColor.BBC_COLOR_RED + value.ToString();
				}
            }
        }
    }
}
}
