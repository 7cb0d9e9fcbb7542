/*
 * Scroll dialog listing one unit per tier for a character. It rebuilds only when the character
 * changes and otherwise just refreshes the units already listed.
 */
using UnityEngine;

using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public partial class TokenShopPopup : ScrollUnitDialog
    {
        protected bool _init = false;

        protected CharacterType _prevCharacterType;

        protected override void Awake()
        {
            // Set before base.Awake, so the base setup already runs with open/close animation
            // turned off.
            _useOpenCloseAnimation = false;
            
            base.Awake();

            this.SetCloseBasePopup(false);
        }

        public override void Open()
        {
            base.Open();
        }

        public void SetTokenShopItems(CharacterType charType)
        {
			// Same character as last time: units are kept and only their info is refreshed.
			// _prevCharacterType starts at the enum's default value, so a first call with that
			// type also takes this path.
			if(charType == _prevCharacterType)
			{
				UpdateScrollUnitInfo();
				return;
			}
			
            ClearAll();
			
			_prevCharacterType = charType;

            int maxTier = this.GetMaxTier(charType);
            // Tiers run from 1 to maxTier, so tier 0 is never listed. A tier with no weapon, armor
            // or cloak entry is skipped.
            for (int i = 1; i <= maxTier; ++i)
            {
                TokenShopScrollUnitInfo info = new TokenShopScrollUnitInfo(i, charType);
                if (info.IsAvailable)
                {
                    this.AddScrollUnitInfo<TokenShopScrollUnit>(info);
                }
            }

            if (this.scrollView != null)
            {
                this.scrollView.ResetPosition();
				
				// Turning the scroll view off and on again right after the reset runs its
				// OnDisable and OnEnable handlers.
				this.scrollView.gameObject.SetActive(false);
				this.scrollView.gameObject.SetActive(true);
            }
        }
    }
}
