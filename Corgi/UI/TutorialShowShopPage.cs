/*
 * Parses a shop page number from param0 and, when the current scene manager is a shop scene
 * manager, switches to that page through its tab-button click handler.
 */
using System;

namespace Corgi.UI
{
    public class TutorialShowShopPage : TutorialCommand
    {
        private int _shopPage;

        public TutorialShowShopPage() { }

        public int ShopPage {
            get {
                return _shopPage;
            }
        }

        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (!result) {
                return false;
            }
            // A missing or non-numeric param0 makes Int32.Parse throw, and the exception is turned
            // into a failed load.
            try {
                _shopPage = Int32.Parse(_spec.param0);
            }
            catch (Exception) {
                return false;
            }
            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            ShopSceneManager characterSceneManager = GamePhaseManager.Instance.GetSceneManager() as ShopSceneManager;
            if (characterSceneManager != null) {
                characterSceneManager.OnClickTabButton (_shopPage);
            }
        }
    }
}
