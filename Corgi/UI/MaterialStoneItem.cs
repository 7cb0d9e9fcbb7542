/*
 * Shows the stock of each synthesis material for one skill type, with one icon and one label per
 * synthesis level.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class MaterialStoneItem : MonoBehaviour
    {
        public SkillType SkillType;
        public UILabel[] ItemValue;
        public UISprite[] ItemSprite;

        public void SetItem(NestedList<long> synthesisList)
        {
            for(int i = 0; i < synthesisList.Count; i++)
            {
                List<long> itemListByLevel = synthesisList[i];
                // Only the first code of each level's list is shown, so each inner list must be
                // non-empty, and ItemSprite and ItemValue need an entry for every level.
                long itemCode = itemListByLevel[0];

                SpecItemInfo item = Singleton<CorgiStaticData>.Instance.GetData("itemInfo", itemCode) as SpecItemInfo;
                if (item != null)
                {
                    Singleton<UIAtlasManager>.Instance.SetIconSprite(ItemSprite[i], item.iconName);
                }

                int itemCount = Singleton<Player>.Instance.GetInventoryItemStack(itemCode);
                if(itemCount == 0)
                {
                    // A duration of 0 sets the alpha at once: half-transparent for items not held,
                    // fully opaque otherwise.
                    TweenAlpha.Begin(ItemSprite[i].gameObject, 0f, 0.5f);
                    ItemValue[i].text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, itemCount);
                }
                else
                {
                    TweenAlpha.Begin(ItemSprite[i].gameObject, 0f, 1f);
                    ItemValue[i].text = itemCount.ToString();
                }
            }
        }
    }
}
