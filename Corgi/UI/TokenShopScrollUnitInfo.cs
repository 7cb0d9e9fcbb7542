/*
 * Data behind one TokenShopPopup row: a tier and character plus the shop entries for weapon, armor
 * and cloak.
 */
using Corgi.Spec;


namespace Corgi.UI
{
	public partial class TokenShopScrollUnitInfo : ScrollUnitInfo 
	{
		private int _tier = 0;
		public int Tier { get { return this._tier; } }

		private CharacterType _charType;
		public CharacterType CharacterType { get { return this._charType; } }
		
		private SpecShopTokenEquipInfo _weaponInfo;
		private SpecShopTokenEquipInfo _armorInfo;
		private SpecShopTokenEquipInfo _cloakInfo;


		/// <summary>
		/// TokenShopPopup adds a row only when at least one of the three entries exists.
		/// </summary>
		public bool IsAvailable { get { return (this._weaponInfo != null || this._armorInfo != null || this._cloakInfo != null); } }

		public SpecShopTokenEquipInfo GetTokenEquipInfo(EquipType equipType)
		{
			switch (equipType)
			{
			case EquipType.Weapon:
				return _weaponInfo;
			case EquipType.Armor:
				return _armorInfo;
			case EquipType.Cloak:
				return _cloakInfo;
			}
			
			// Equipment types other than the three stored ones always give null.
			return null;
		}
	}
}
