/*
 * A package-purchase sub-page that shows a package unit and a text list of the items it holds.
 * SetActive shows and hides both along with the base sub-page. SetItemListText grows the
 * background sprites to fit the text, while the skin shop variant only sets the text.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class DialogSubPagePackageItemBuy : DialogSubPageSet
    {
        [SerializeField]
        protected PackageShopScrollUnit packageShopUnit;

        [SerializeField]
        protected UILabel itemListLabel;

        [SerializeField]
        protected UISprite itemBG;

        public PackageShopScrollUnit GetPackageShopUnit()
        {
            return packageShopUnit;
        }

        public override void SetActive(bool isActive)
        {
            base.SetActive(isActive);

            if (packageShopUnit != null)
            {
                packageShopUnit.gameObject.SetActive(isActive);
            }

            if (itemListLabel != null)
            {
                itemListLabel.gameObject.SetActive(isActive);
            }
        }

        public void SetItemListText(string listText)
        {
            if (itemListLabel != null)
            {
                itemListLabel.text = listText;

                // Only label height above 112 counts. For example, a 160-high label adds 48,
                // giving inner 340, item 264 and main 553.
                int add = System.Math.Max(0, itemListLabel.height - 112);

                if (innerBG != null)
                    innerBG.height = 292 + add;
                if (itemBG != null)
                    itemBG.height = 216 + add;
                if (mainBG != null)
                    mainBG.height = 505 + add;
            }
        }

        /// <summary>
        /// Sets the text without resizing any background.
        /// </summary>
        public void SetItemListTextOnSkinShop(string listText)
        {
            if (itemListLabel != null)
            {
                itemListLabel.text = listText;
            }
        }
    }
}
