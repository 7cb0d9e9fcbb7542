/*
 * Connects the shop's tab buttons to the active shop scene. It fetches the current scene manager
 * from GamePhaseManager, copies this panel's tab list into that manager, and forwards each tab
 * click to the matching handler there. If the current scene manager is not a ShopSceneManager, the
 * cast yields null and every click does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class ShopTabPanel : MonoBehaviour {
        private ShopSceneManager _owner;
        /// <summary>
        /// These entries replace the owner's own tab list, so their order and contents become the
        /// owner's.
        /// </summary>
        public List<ShopTabInfo> tabButtons = new List<ShopTabInfo>();

        [System.Serializable]
        public class ShopTabInfo
        {
            public ShopPageType type;
            public UIToggleSprite toggleSprite;
        }

        void Start () {
            _owner = Singleton<GamePhaseManager>.Instance.GetSceneManager() as ShopSceneManager;
            if (_owner != null)
            {
                _owner.tabButtons.Clear();
                _owner.tabButtons.AddRange(tabButtons);
            }
        }

        /// <summary>
        /// Unity calls OnEnable before Start, so on first activation both run the lookup, and Clear
        /// before AddRange keeps the owner's list free of duplicates. Later re-enables retry only
        /// while no owner has been found.
        /// </summary>
        void OnEnable() {
            if (_owner == null)
            {
                _owner = Singleton<GamePhaseManager>.Instance.GetSceneManager() as ShopSceneManager;
                if (_owner != null)
                {
                    _owner.tabButtons.Clear();
                    _owner.tabButtons.AddRange(tabButtons);
                }
            }
        }

        public void OnClickTabGachaShop() {
            if (_owner != null)
            {
                _owner.OnClickTabGachaShop();
            }
        }
        public void OnClickTabCharacterShop()
        {
            if (_owner != null)
            {
                _owner.OnClickTabCharacterShop();
            }
        }
        public void OnClickTabTokenShop()
        {
            if (_owner != null)
            {
                _owner.OnClickTabTokenShop();
            }
        }
        public void OnClickTabEtcShop()
        {
            if (_owner != null)
            {
                _owner.OnClickTabEtcShop();
            }
        }
        public void OnClickTabGemShop()
        {
            if (_owner != null)
            {
                _owner.OnClickTabGemShop();
            }
        }
    }
}
