/*
 * Shop page for the etc products. Awake sets the page type and hides the template row. Each Open
 * lays out one row per "shopProductEtcInfo" static data entry, reusing existing rows by index and
 * cloning the template only when there are fewer rows than entries. After the rows are filled, the
 * table is repositioned.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class EtcShopPage : ShopPage
    {
        public UITable table;
        public EtcShopItem baseShopItem;

        [SerializeField]
        private ChangeNicknamePopup m_ChangeNicknamePopup;

        List<EtcShopItem> _shopItemList = new List<EtcShopItem>();

        private int _productCode;

        protected override void Awake()
        {
            base.Awake();

            _shopType = ShopPageType.Etc;
            if (baseShopItem != null)
            {
                baseShopItem.gameObject.SetActive(false);
            }
        }

        public override void Open()
        {
            base.Open();

            SetItems();
        }

        void SetItems()
        {
            List<StaticSpecData> list = CorgiStaticData.Instance.GetData("shopProductEtcInfo");
            for (int i = 0; i < list.Count; i++)
            {
                SpecShopProductEtcInfo shopItemInfo = list[i] as SpecShopProductEtcInfo;

                // Rows are created only for indexes not yet built, so repeated opens reuse the
                // same objects and rows are never removed.
                if (i >= _shopItemList.Count)
                {
                    // create item 
                    GameObject newItem = Instantiate(baseShopItem.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    // Parenting to the table lets Reposition lay the row out. The scale is reset
                    // to one after the reparent, and the clone is activated because the template
                    // was hidden in Awake.
                    newItem.transform.parent = table.transform;
                    newItem.transform.localScale = Vector3.one;
                    newItem.SetActive(true);

                    // The list index matches the spec index, which is what lets later opens find
                    // the row for entry i.
                    _shopItemList.Add(newItem.GetComponent<EtcShopItem>());
                }

                _shopItemList[i].SetItem(shopItemInfo);
            }

            table.Reposition();
        }
    }
}
