/*
 * Holds the skin shop button states and an internal weight for each guild authority level.
 */
namespace Corgi.UI
{
    using GameLogic;

    public enum SkinShopButtonState
    {
        None = 0,
        BuyCharacter,
        BuySkinByGold,
        BuySkinByPackage,
        ChangeSkin,
    }


    internal enum SortByAuth
    {
        /// <summary>
        /// The weights step by factors of ten, so a higher authority always has the larger value:
        /// 100, then 10, then 1.
        /// </summary>
        Captain = 100,
        Officer = 10,
        Member = 1,
    }
}
