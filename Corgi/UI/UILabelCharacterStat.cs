/*
 * Fills a stat name and value label pair according to statType, and writes nothing when
 * labelStatName is unassigned. Mastery stats get an outlined name colored by GetMasteryStatColor
 * and an integer value. MaxPower and MOVE_SPEED show the name with a (+bonus) suffix and turn both
 * labels yellow when the bonus is positive. WEIGHT_DOWN and CRITICAL_RELIEF append a percent sign,
 * and every other type shows the truncated integer.
 */
using UnityEngine;


namespace Corgi.UI
{
	public class UILabelCharacterStat : MonoBehaviour
	{
		public StatType statType;
		public UILabel labelStatName;
		public UILabel labelStatValue;

		Color plusStatColor = new Color(241f / 255f, 211f / 255f, 93f / 255f);
		Color normalStatColor = new Color(1 / 255f * 154f, 1 / 255f * 154f, 1 / 255f * 154f);

		public void SetStatValue(float statValue, float plusStatValue)
		{
			if (labelStatName != null)
			{

				switch (statType)
				{
					case StatType.MASTERY_POINT:
					case StatType.MIN_ELE_ATK:
					case StatType.MIN_PROJECTILE_ATK:
					case StatType.MIN_NATURE_ATK:
					case StatType.MIN_SHADOW_ATK:
					case StatType.MIN_HOLY_ATK:
					case StatType.MIN_MAGIC_AMP:
						{
							labelStatName.effectStyle = UILabel.Effect.Outline;
							labelStatName.effectColor = Color.black;
							labelStatName.effectDistance = new Vector2(1, 1);
							labelStatName.text = GetMasteryStatColor(statType);

							// The cast truncates toward zero, so 12.9 shows as 12.
							labelStatValue.text = CorgiString.Format("{0}{1:d}", CorgiColor.BBC_COLOR_WHITE, (int)statValue);
						}
						break;

					// Differs from the group above only in the gray outline around the name text
					// that GetMasteryStatColor returns.
					case StatType.MIN_PRIMAL_MAGIC_ATK:
						{
							labelStatName.effectStyle = UILabel.Effect.Outline;
							labelStatName.effectColor = Color.gray;
							labelStatName.effectDistance = new Vector2(1, 1);
							labelStatName.text = GetMasteryStatColor(statType);


							labelStatValue.text = CorgiString.Format("{0}{1:d}", CorgiColor.BBC_COLOR_WHITE, (int)statValue);
						}
						break;

					case StatType.MaxPower:
						{
							// The suffix uses the bonus cast to int, but the color test uses the
							// float. So a bonus of 2.7 shows (+2), and a bonus of 0.5 turns the
							// stat yellow without adding any suffix.
							labelStatName.text = GetStatNameLabel(GameDataString.GetLabelString("labelString_scene0_main_55"), (int)plusStatValue);
							labelStatName.color = (plusStatValue) > 0 ? plusStatColor : normalStatColor;

							string statColor = (plusStatValue) > 0 ? CorgiColor.BBC_COLOR_YELLOW : CorgiColor.BBC_COLOR_WHITE;
							// The float goes through ToString without the integer cast used in the
							// other branches.
							labelStatValue.text = CorgiColor.GetColoredText(statColor, statValue.ToString());
						}
						break;

					case StatType.MOVE_SPEED:
						{
							labelStatName.text = GetStatNameLabel(GameDataString.GetLabelString("labelString_scene0_main_61"), (int)plusStatValue);
							labelStatName.color = (plusStatValue) > 0 ? plusStatColor : normalStatColor;
							string statColor = (plusStatValue) > 0 ? CorgiColor.BBC_COLOR_YELLOW : CorgiColor.BBC_COLOR_WHITE;
							labelStatValue.text = CorgiColor.GetColoredText(statColor, statValue.ToString());
						}
						break;


					case StatType.WEIGHT_DOWN:
					case StatType.CRITICAL_RELIEF:
						// The value has no :d spec and no cast, so any fraction stays in front of
						// the percent sign.
						labelStatValue.text = CorgiString.Format("{0}{1}%", CorgiColor.BBC_COLOR_WHITE, statValue);
						break;

					default:
						{
							labelStatValue.text = CorgiString.Format("{0}{1:d}", CorgiColor.BBC_COLOR_WHITE, (int)statValue);
							break;
						}
				}
			}

		}

		/// <summary>
		/// Appends (+n) only for a positive bonus, so a bonus of 3 yields the name followed by
		/// (+3). Zero or a negative bonus leaves the name unchanged.
		/// </summary>
		private string GetStatNameLabel(string labelText, int plusStat)
		{
			if (plusStat > 0)
				labelText = CorgiString.Format("{0}(+{1})", labelText, plusStat);
			else
				labelText = CorgiString.Format("{0}", labelText);

			return labelText;
		}

		/// <summary>
		/// Wraps the localized mastery name in a hex color tag closed by [-]. Stat types without a
		/// case return an empty string.
		/// </summary>
		private string GetMasteryStatColor(StatType statType)
		{
			string masteryText = string.Empty;
			switch (statType)
			{
				case StatType.MASTERY_POINT:
					{
						masteryText = string.Format("[a03030]{0}[-]", GameDataString.GetSystemString("PhysicalMastery"));
					}
					break;

				case StatType.MIN_PROJECTILE_ATK:
					{
						masteryText = string.Format("[23670d]{0}[-]", GameDataString.GetSystemString("MarksmanshipMastery"));
					}
					break;

				case StatType.MIN_MAGIC_AMP:
					{
						masteryText = string.Format("[22839c]{0}[-]", GameDataString.GetSystemString("SpritMastery"));
					}
					break;

				case StatType.MIN_ELE_ATK:
					{
						masteryText = string.Format("[b0b0b0]{0}[-]", GameDataString.GetSystemString("ElementalMastery"));
					}
					break;

				case StatType.MIN_SHADOW_ATK:
					{
						masteryText = string.Format("[8636b8]{0}[-]", GameDataString.GetSystemString("ShadowMastery"));
					}
					break;

				case StatType.MIN_NATURE_ATK:
					{
						masteryText = string.Format("[48a323]{0}[-]", GameDataString.GetSystemString("NatureMastery"));
					}
					break;

				case StatType.MIN_HOLY_ATK:
					{
						masteryText = string.Format("[fef278]{0}[-]", GameDataString.GetSystemString("HolyMastery"));
					}
					break;

				case StatType.MIN_PRIMAL_MAGIC_ATK:
					{
						masteryText = string.Format("[000000]{0}[-]", GameDataString.GetSystemString("PrimalMastery"));
					}
					break;

				default:
					break;
			}

			return masteryText;
		}
	}
}
