/*
 * Controls the shop screen by choosing which shop page is open and highlighting the matching tab.
 * Start waits for shopPages to have entries by re-invoking itself until they do. It then marks the
 * manager as started and opens the default tab, and OnEnable reopens that tab on every later
 * enable. The selected tab lives in GamePhaseManager.ShopTabIndex, and SetShopTab writes it back
 * there, so the choice survives leaving and re-entering the shop. The character-page helpers look
 * up the page by type and cast it before acting.
 */
using System.Collections.Generic;
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
    public class ShopSceneManager : SceneManager
    {
        /// <summary>
        /// Start does not proceed until this list holds at least one entry; null entries are
        /// skipped everywhere.
        /// </summary>
        public List<ShopPage> shopPages = new List<ShopPage>();
        /// <summary>
        /// Descriptors for the tab buttons, matched to pages by type; SetShopTab messages the first
        /// match that has a toggle sprite.
        /// </summary>
        public List<ShopTabPanel.ShopTabInfo> tabButtons = new List<ShopTabPanel.ShopTabInfo>();

        /// <summary>
        /// Set only once Start finds pages; it keeps OnEnable and SetDefaultShopTab from acting
        /// before the pages exist.
        /// </summary>
        private bool _isStarted = false;

        protected override void Awake()
        {
            base.Awake();

            // Set before Start runs, so base.Start registers this object as the Shop manager.
            _sceneManagerType = SceneManagerType.Shop;
        }

        protected override void Start()
        {
            base.Start();

            if (shopPages.Count == 0)
            {
                Debug.LogWarning("shopPages aren't loaded yet.");
                // CancelInvoke drops any retry already pending, so at most one is queued; the
                // zero-delay Invoke reruns all of Start, including base.Start with its
                // registration and dialog hiding.
                CancelInvoke("Start");
                Invoke("Start", 0);
                return;
            }

            _isStarted = true;
            SetDefaultShopTab();
        }

        /// <summary>
        /// The first enable comes before Start, so the flag skips it; later enables reapply the
        /// stored tab.
        /// </summary>
        private void OnEnable()
        {
            if (_isStarted)
            {
                SetDefaultShopTab();
            }
        }

        private void SetDefaultShopTab()
        {
            if (_isStarted == false)
            {
                return;
            }

            UnityEngine.Debug.LogWarning("SetDefaultShopTab : " + _isStarted + " / " + GamePhaseManager.Instance.ShopTabIndex);
            // Applies only outside a forced tutorial step. For example, a stored Gacha index with
            // an active monthly reward becomes MonthlyRewardShop, and without the reward it stays
            // Gacha.
            if (!TutorialManager.Instance.IsForceProgressing &&
                GamePhaseManager.Instance.ShopTabIndex == (int)ShopPageType.Gacha)
            {
                // 현재 기밉 상점에서 출석체크 보상을 보여준다.
                if (Player.Instance.MonthlyReward.IsActiveReward)
                {
                    GamePhaseManager.Instance.ShopTabIndex = (int)ShopPageType.MonthlyRewardShop;
                }
                else
                {
                    GamePhaseManager.Instance.ShopTabIndex = (int)ShopPageType.Gacha;
                }
            }

            SetShopTab((ShopPageType)GamePhaseManager.Instance.ShopTabIndex);
        }

        /// <summary>
        /// Linear search that returns the first non-null page of the given type, or null.
        /// </summary>
        public ShopPage GetShopPage(ShopPageType type)
        {
            for (int i = 0; i < shopPages.Count; ++i)
            {
                ShopPage page = shopPages[i];
                if (page != null)
                {
                    if (page.ShopType == type)
                    {
                        return page;
                    }
                }    
            }
            return null;
        }

        /// <summary>
        /// Opens the page of the given type and closes all the others. The index is stored only
        /// when a page matches, so an unknown type closes every page and leaves the stored index
        /// unchanged.
        /// </summary>
        private void SetShopTab(ShopPageType shopType)
        {
            for (int i = 0; i < shopPages.Count; i++)
            {
                ShopPage page = shopPages[i];
                if (page != null)
                {
                    if (shopType == page.ShopType)
                    {
                        GamePhaseManager.Instance.ShopTabIndex = (int)shopType;

                        page.Active = true;
                        page.Open();
                    }
                    else
                    {
                        page.Close();
                    }
                }
            }

            // Only the first matching tab that has a toggle sprite receives OnClickButton;
            // DontRequireReceiver avoids an error when nothing handles the message.
            foreach(ShopTabPanel.ShopTabInfo tabInfo in tabButtons)
            {
                if(tabInfo != null && tabInfo.type == shopType)
                {
                    if(tabInfo.toggleSprite != null)
                    {
                        tabInfo.toggleSprite.SendMessage("OnClickButton", SendMessageOptions.DontRequireReceiver);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Has no effect unless the Character page exists and is a CharacterShopPage; the same
        /// holds for UpdateCharacterShopPage.
        /// </summary>
        public void SetCharacterShopPage(int pageIndex)
        {
            ShopPage shopPage = this.GetShopPage(ShopPageType.Character);
            if(shopPage != null)
            {
                CharacterShopPage charShopPage = shopPage as CharacterShopPage;
                if(charShopPage != null)
                {
                    charShopPage.CurrentPage = pageIndex;
                }
            }
        }

        public void UpdateCharacterShopPage()
        {
            ShopPage shopPage = this.GetShopPage(ShopPageType.Character);
            if(shopPage != null)
            {
                CharacterShopPage charShopPage = shopPage as CharacterShopPage;
                if(charShopPage != null)
                {
                    charShopPage.SetModel();
                }
            }
        }

        /// <summary>
        /// The index is stored even when no pages are loaded yet, so SetDefaultShopTab picks it up
        /// once Start succeeds.
        /// </summary>
        public void OnClickTabButton(int tabIndex)
        {
            GamePhaseManager.Instance.ShopTabIndex = tabIndex;

            if (shopPages.Count > 0)
            {
                SetShopTab((ShopPageType)tabIndex);
            }
        }

        /// <summary>
        /// These fixed-tab handlers skip the up-front index write; SetShopTab still stores the
        /// index when a page matches.
        /// </summary>
        public void OnClickTabGachaShop()
        {
            SetShopTab(ShopPageType.Gacha);
        }

        public void OnClickTabCharacterShop()
        {
            SetShopTab(ShopPageType.Character);
        }

        public void OnClickTabTokenShop()
        {
            SetShopTab(ShopPageType.Token);
        }

        public void OnClickTabEtcShop()
        {
            SetShopTab(ShopPageType.Etc);
        }

        public void OnClickTabGemShop()
        {
            SetShopTab(ShopPageType.Gem);
        }
    }
}
