/*
 * Builds the guild shop grid. SetShopList removes the old rows, clones the hidden template once
 * per shop code under gridRoot, fills each clone through GuildShopItemPrefab.SetShopItemInfo, and
 * then repositions the grid and scroll view.
 */
using UnityEngine;


using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class GuildShopList : MonoBehaviour
    {
        public GameObject shopItemPrefab;
        public UIScrollView scrollView;
        public UIGrid gridRoot;

        #region Event handler
        void Awake()
        {
            // Hides the template so that only the filled clones show in the list.
            if (shopItemPrefab != null)
                shopItemPrefab.SetActive(false);

        }

        public void SetShopList(long[] shopList)
        {
            Clear();

            for (int i = 0; i < shopList.Length; i++)
            {
                GameObject childObject = NGUITools.AddChild(gridRoot.gameObject, shopItemPrefab);
                GuildShopItemPrefab itemPrefab = childObject.GetComponent<GuildShopItemPrefab>();
                childObject.SetActive(true);
                // Rows follow the order of shopList.
                itemPrefab.SetShopItemInfo(GuildManager.Instance.GetSpecGuildShop(shopList[i]));
            }

            UpdateScroll();
        }

        public void UpdateScroll()
        {
            // The flag asks UIGrid to lay out its children on its next update, not immediately.
            gridRoot.repositionNow = true;
            scrollView.ResetPosition();
        }

        void Clear()
        {
            Transform childObject = null;

            // The loop has no increment. It always takes child 0 and stops once childCount reaches
            // zero, so it depends on NGUITools.Destroy detaching each child from the grid straight
            // away.
            for (int i = 0; i < gridRoot.transform.childCount;)
            {
                childObject = gridRoot.transform.GetChild(0);
                if (ReferenceEquals(childObject, null))
                    continue;

                if (ReferenceEquals(childObject.gameObject, null))
                    continue;

                NGUITools.Destroy(childObject.gameObject);
                childObject = null;
            }
        }
        #endregion
    }
}
