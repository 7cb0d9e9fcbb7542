using Corgi.Spec;


namespace Corgi.UI
{
	public partial class TokenShopScrollUnitInfo : ScrollUnitInfo 
	{
		/// <summary>
		/// One token-shop row: the weapon, armor and cloak entries of one tier for one character
		/// type. A missing entry stays null.
		/// </summary>
		public TokenShopScrollUnitInfo(int tier, CharacterType charType)
		{
			_tier = tier;
			_charType = charType;

			CorgiStaticData staticData = Singleton<CorgiStaticData>.Instance;
			_weaponInfo = staticData.GetShopTokenEquipData(tier, EquipType.Weapon, charType);
			_armorInfo = staticData.GetShopTokenEquipData(tier, EquipType.Armor, charType);
			_cloakInfo = staticData.GetShopTokenEquipData(tier, EquipType.Cloak, charType);
		}
	}
}
