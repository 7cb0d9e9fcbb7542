using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public partial class TokenShopPopup : ScrollUnitDialog
    {
        /// <summary>
        /// Highest tier the token shop holds for this character type.
        /// </summary>
        protected int GetMaxTier(CharacterType charType)
        {
            return Singleton<CorgiStaticData>.Instance.GetMaxTier(charType);
        }
    }
}
