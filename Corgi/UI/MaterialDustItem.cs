/*
 * Shows one dust item's icon and the player's stock of it, looked up by DustItemCode. The overload
 * with no argument shows only the count, in red when it is zero. The overload taking needValue
 * shows count/need and colours the count red when the stock is short.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class MaterialDustItem : MonoBehaviour
    {
        public UISprite spriteIcon;
        public UILabel labelCount;
        public int DustItemCode;

        public void SetDustItem()
        {
            SpecItemInfo item = Singleton<CorgiStaticData>.Instance.GetData("itemInfo", DustItemCode) as SpecItemInfo;
            // When the spec lookup fails, the sprite keeps whatever icon it already had, but the
            // count is still updated.
            if (item != null)
            {
                Singleton<UIAtlasManager>.Instance.SetIconSprite(spriteIcon, item.iconName);
            }

            int itemCount = Singleton<Player>.Instance.GetInventoryItemStack(DustItemCode);
            if(itemCount == 0)
            {
                labelCount.text = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_LIGHT_RED, itemCount);
            }
            else
            {
                labelCount.text = itemCount.ToString();
            }
        }

        public void SetDustItem(int needValue)
        {
            SpecItemInfo item = Singleton<CorgiStaticData>.Instance.GetData("itemInfo", DustItemCode) as SpecItemInfo;
            if (item != null)
            {
                Singleton<UIAtlasManager>.Instance.SetIconSprite(spriteIcon, item.iconName);
            }

            int itemCount = Singleton<Player>.Instance.GetInventoryItemStack(DustItemCode);
            // Red only when strictly short: need 5 with 3 held gives light red "3/" followed by
            // white "5", while need 5 with 5 held is all white "5/5".
            if(needValue > itemCount)
            {
                labelCount.text = CorgiString.Format("{0}{1}/{2}{3}", 
                                                    CorgiColor.BBC_COLOR_LIGHT_RED,
                                                    itemCount,
                                                    CorgiColor.BBC_COLOR_WHITE,
                                                    needValue);
            }
            else
            {
                labelCount.text = CorgiString.Format("{0}{1}/{2}", 
                                                    CorgiColor.BBC_COLOR_WHITE,
                                                    itemCount,
                                                    needValue);
            }
        }
    }
}
