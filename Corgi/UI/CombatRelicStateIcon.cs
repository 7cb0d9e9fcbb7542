/*
 * Shows one relic slot as a grade-based background, the relic icon and the remaining use count,
 * with one alpha shared by all three. Passing null to SetRelicInfo resets the slot to an empty
 * background of common grade.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 1591
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class CombatRelicStateIcon : MonoBehaviour
	{
		public UISprite spriteSlotBG;
		public UISprite spriteIcon;
		public UILabel labelCount;

		/// <summary>
		/// Write-only; applies the same alpha to each assigned widget and skips any that are not
		/// assigned.
		/// </summary>
		public float Alpha{ set{
				
				if(spriteIcon!=null)
				{
					spriteIcon.alpha=value;
				}

                if (labelCount != null)
				{
                    labelCount.alpha = value;
				}

				if(spriteSlotBG!=null)
				{
					spriteSlotBG.alpha=value;
				}
			}
		}

		void Start () {
		
		}

        public void SetRelicInfo(RelicItem relicItem,int useCount)
        {
            if(relicItem!=null)
            {
                if (spriteSlotBG != null)
                {
					// The second argument is true for a filled slot here and false for the empty
					// slot below.
					spriteSlotBG.spriteName = SpriteNameStringHelper.GetRelicSlotBG(relicItem.EquipGrade, true);
                }

                if(spriteIcon!=null)
                {
                    Singleton<UIAtlasManager>.Instance.SetIconSprite(spriteIcon, relicItem.IconName);
                }

                // The count is written only below RELIC_USE_INFINITE. Otherwise the label keeps
                // its previous text, which ShowRelicUI has already emptied with a null call.
                if (labelCount != null && useCount < CorgiConst.RELIC_USE_INFINITE)
                {
                    labelCount.text =string.Format("{0}", useCount);
                }
            }
            else
            {
                if (spriteSlotBG != null)
                {
					spriteSlotBG.spriteName = SpriteNameStringHelper.GetRelicSlotBG(EquipGrade.Common, false);
                }

                if (spriteIcon != null)
                {
                    spriteIcon.spriteName = string.Empty;
                }

                if (labelCount != null)
                {
                    labelCount.text = string.Empty;
                }
            }
        }
	}
}
