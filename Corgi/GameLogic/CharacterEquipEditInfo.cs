/*
 * Holds a working copy of a character's eight equipment slots, one Equip per slot, so that a new
 * loadout can be built up before it is used elsewhere. The constructor copies the slot references
 * from a CharacterItem, and SetEquipItem replaces one slot chosen by EquipType. GetEquipIds
 * flattens the slots into a fixed-order id list, and GetEquipItem reads one slot back as its
 * EquipItem. ClearEquip detaches an EquipItem from any Equip that is not the one held in this
 * copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.GameLogic {
	public class CharacterEquipEditInfo  {
		/// <summary>
		/// One backing field per slot; null means the slot is empty in this edit copy.
		/// </summary>
		private Equip _weaponItem = null;
		private Equip _armorItem = null;
		private Equip _cloakItem = null;
		private Equip _trinketItem = null;
		private Equip _helmetItem = null;
		private Equip _gloveItem = null;
		private Equip _bootsItem = null;
		private Equip _honorFlagItem = null;
		/// <summary>
		/// Only references are copied, so the Equip objects are shared with charItem rather than
		/// duplicated; charItem must not be null.
		/// </summary>
		public CharacterEquipEditInfo(CharacterItem charItem) {
			this.WeaponItem = charItem.WeaponItem;
			this.ArmorItem = charItem.ArmorItem;
			this.CloakItem = charItem.CloakItem;
			this.TrinketItem = charItem.TrinketItem;
			this.HelmetItem = charItem.HelmetItem;
			this.GloveItem = charItem.GloveItem;
			this.BootsItem = charItem.BootsItem;
			this.HonorFlagItem = charItem.HonorFlagItem;
		}

		/// <summary>
		/// For each occupied slot, the EquipItem's back-link is cleared only when it points at an
		/// Equip whose Id differs from the one held here. Null links and links to an Equip with the
		/// same Id are left alone. Example: a weapon Equip with Id A whose EquipItem.Equip has Id B
		/// gets that link set to null, while one whose link has Id A keeps it.
		/// </summary>
		public void ClearEquip()
        {
			if (_weaponItem != null)
            {
                if (_weaponItem.EquipItem.Equip != null && _weaponItem.Id != _weaponItem.EquipItem.Equip.Id)
                {
					_weaponItem.EquipItem.Equip = null;
				}
            }

			if (_armorItem != null)
			{
				if (_armorItem.EquipItem.Equip != null && _armorItem.Id != _armorItem.EquipItem.Equip.Id)
				{
					_armorItem.EquipItem.Equip = null;
				}
			}

			if (_cloakItem != null)
			{
				if (_cloakItem.EquipItem.Equip != null && _cloakItem.Id != _cloakItem.EquipItem.Equip.Id)
				{
					_cloakItem.EquipItem.Equip = null;
				}
			}

			if (_trinketItem != null)
			{
				if (_trinketItem.EquipItem.Equip != null && _trinketItem.Id != _trinketItem.EquipItem.Equip.Id)
				{
					_trinketItem.EquipItem.Equip = null;
				}
			}

			if (_helmetItem != null)
			{
				if (_helmetItem.EquipItem.Equip != null && _helmetItem.Id != _helmetItem.EquipItem.Equip.Id)
				{
					_helmetItem.EquipItem.Equip = null;
				}
			}

			if (_gloveItem != null)
			{
				if (_gloveItem.EquipItem.Equip != null && _gloveItem.Id != _gloveItem.EquipItem.Equip.Id)
				{
					_gloveItem.EquipItem.Equip = null;
				}
			}

			if (_bootsItem != null)
			{
				if (_bootsItem.EquipItem.Equip != null && _bootsItem.Id != _bootsItem.EquipItem.Equip.Id)
				{
					_bootsItem.EquipItem.Equip = null;
				}
			}

			if (_honorFlagItem != null)
			{
				if (_honorFlagItem.EquipItem.Equip != null && _honorFlagItem.Id != _honorFlagItem.EquipItem.Equip.Id)
				{
					_honorFlagItem.EquipItem.Equip = null;
				}
			}
		}
		/// <summary>
		/// Empties all eight slots; the Equip objects themselves and their EquipItem links are not
		/// touched.
		/// </summary>
		public void Clear() {
			WeaponItem = ArmorItem = CloakItem = TrinketItem = null;
			HelmetItem = GloveItem = BootsItem = HonorFlagItem = null;
		}

		public Equip WeaponItem {
			get {
				return _weaponItem;
			}
			set {
				_weaponItem = value;
			}
		}
		public Equip ArmorItem {
			get {
				return _armorItem;
			}
			set {
				_armorItem = value;
			}
		}
		public Equip CloakItem {
			get {
				return _cloakItem;
			}
			set {
				_cloakItem = value;
			}
		}
		public Equip TrinketItem {
			get {
				return _trinketItem;
			}
			set {
				_trinketItem = value;
			}
		}
		public Equip HelmetItem {
			get {
				return _helmetItem;
			}
			set {
				_helmetItem = value;
			}
		}
		public Equip GloveItem {
			get {
				return _gloveItem;
			}
			set {
				_gloveItem = value;
			}
		}
		public Equip BootsItem {
			get {
				return _bootsItem;
			}
			set {
				_bootsItem = value;
			}
		}
		public Equip HonorFlagItem {
			get {
				return _honorFlagItem;
			}
			set {
				_honorFlagItem = value;
			}
		}


		/// <summary>
		/// Returns null both for an empty slot and for an EquipType that none of the eight branches
		/// match.
		/// </summary>
		public EquipItem GetEquipItem(EquipType equipType) {
			Equip result = null;
			if (equipType == EquipType.Weapon) {
				result = this.WeaponItem;
			} else if (equipType == EquipType.Armor) {
				result = this.ArmorItem;
			} else if (equipType == EquipType.Cloak) {
				result = this.CloakItem;
			} else if (equipType == EquipType.Trinket) {
				result = this.TrinketItem;
			} else if (equipType == EquipType.Helmet) {
				result = this.HelmetItem;
			} else if (equipType == EquipType.Glove) {
				result = this.GloveItem;
			} else if (equipType == EquipType.Boots) {
				result = this.BootsItem;
			} else if (equipType == EquipType.HonorFlag) {
				result = this.HonorFlagItem;
			}
			if (result == null) {
				return null;
			}
			return result.EquipItem;
		}

		/// <summary>
		/// The list always has exactly eight entries, in the order weapon, armor, cloak, trinket,
		/// helmet, glove, boots, honor flag, with null for an empty slot. A position in the list
		/// therefore identifies the slot. The suggest-equip code compares these positions with a
		/// character's EquipList and sends the array as is.
		/// </summary>
		public List<string> GetEquipIds() {
			List<string> result = new List<string>();
			if (this._weaponItem != null) {
				result.Add(this._weaponItem.Id);
			} else {
				result.Add(null);
			}
			if (this._armorItem != null) {
				result.Add(this._armorItem.Id);
			} else {
				result.Add(null);
			}
			if (this._cloakItem != null) {
				result.Add(this._cloakItem.Id);
			} else {
				result.Add(null);
			}
			if (this._trinketItem != null) {
				result.Add(this._trinketItem.Id);
			} else {
				result.Add(null);
			}
			if (this._helmetItem != null) {
				result.Add(this._helmetItem.Id);
			} else {
				result.Add(null);
			}
			if (this._gloveItem != null) {
				result.Add(this._gloveItem.Id);
			} else {
				result.Add(null);
			}
			if (this._bootsItem != null) {
				result.Add(this._bootsItem.Id);
			} else {
				result.Add(null);
			}
			if (this._honorFlagItem != null) {
				result.Add(this._honorFlagItem.Id);
			} else {
				result.Add(null);
			}
			return result;
		}

		/// <summary>
		/// A null equip is ignored, so this can fill or replace a slot but never empty it; Clear or
		/// the properties do that. An unmatched EquipType also changes nothing.
		/// </summary>
		public void SetEquipItem(EquipType equipType, Equip equip) {
			if (equip == null) {
				return;
			}
			if (equipType == EquipType.Weapon) {
				this.WeaponItem = equip;
			} else if (equipType == EquipType.Armor) {
				this.ArmorItem = equip;
			} else if (equipType == EquipType.Cloak) {
				this.CloakItem = equip;
			} else if (equipType == EquipType.Trinket) {
				this.TrinketItem = equip;
			} else if (equipType == EquipType.Helmet) {
				this.HelmetItem = equip;
			} else if (equipType == EquipType.Glove) {
				this.GloveItem = equip;
			} else if (equipType == EquipType.Boots) {
				this.BootsItem = equip;
			} else if (equipType == EquipType.HonorFlag) {
				this.HonorFlagItem = equip;
			}
		}

	}
}
