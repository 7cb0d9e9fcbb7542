/*
 * Writes a character stat into the value label behind the white color prefix. HP shows the value
 * twice, as value/value, while every other type, LV included, shows it once. Nothing is written
 * unless both labels are assigned, although only the value label changes.
 */
using UnityEngine;
using Corgi.UI;


namespace Corgi.UI
{
	public class UILabelCharacterInfo : MonoBehaviour
	{
		public LabelCharacterInfoType infoType;
		public UILabel labelStatName;
		public UILabel labelStatValue;

		Color plusStatColor = new Color(241f / 255f, 211f / 255f, 93f / 255f);
		Color normalStatColor = new Color(1 / 255f * 154f, 1 / 255f * 154f, 1 / 255f * 154f);

		public void SetStatValue(int statValue)
		{
			if (labelStatName != null && labelStatValue != null)
			{
				switch (infoType)
				{
					case LabelCharacterInfoType.HP:
						labelStatValue.text = CorgiString.Format("{0}{1:d}/{2:d}", CorgiColor.BBC_COLOR_WHITE, statValue, statValue);
						break;

					case LabelCharacterInfoType.LV:
					default:
						labelStatValue.text = CorgiString.Format("{0}{1:d}", CorgiColor.BBC_COLOR_WHITE, statValue);
						break;
				}
			}
		}
	}
}
