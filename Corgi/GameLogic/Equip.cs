/*
 * Wraps one equipped item for combat and UI. The constructor links the EquipItem back to this
 * Equip and records the owning character. Load attaches the SpecEquipInfo row for a code. Each
 * stat property routes through GetStat, which reads values from the EquipItem in a way that
 * depends on the item's season flag. Combat events are passed on to this equip's own EventManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi.Spec;


namespace Corgi.GameLogic
{
    [System.Serializable]
    public class Equip : GameObject<SpecEquipInfo>
    {
        // **************************************************
        // private fields
        // **************************************************
        private CharacterItem   _owner      = null;
        private EquipItem       _equipItem  = null;

        /// <summary>
        /// Each Equip has its own event manager; OnEvent only forwards to it.
        /// </summary>
        protected EventManager _eventManager = new EventManager();


        protected List<SkillPassive> _passiveList = new List<SkillPassive>();

        /// <summary>
        /// The id is taken from the item before the null check. With a null item, owner and item
        /// stay unset and no back link is made. Otherwise equipItem.Equip is pointed at this
        /// object, giving a two-way link.
        /// </summary>
        public Equip(CharacterItem owner, EquipItem equipItem)
        {
            if (equipItem != null)
            {
                _id = equipItem.Id;
            }

            if (equipItem == null)
            {
                return;
            }
            
            _owner     = owner;
            _equipItem = equipItem;
            equipItem.Equip = this;
        }

        //********************************************************************************//
        // get/set
        //********************************************************************************//
        public EquipItem EquipItem
        {
            get { return _equipItem; }
        }

        public CharacterItem Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// All of these stat properties go through GetStat, which dereferences _equipItem, so the
        /// equip must have been built with a non-null item.
        /// </summary>
        public int AttackPower
        {
            get { return GetStat(StatType.AttackPower); }
        }

        public int Armor
        {
            get { return GetStat(StatType.Armor); }
        }

        public int SpellPower
        {
            get { return GetStat(StatType.SpellPower); }
        }

        public int SpellResist
        {
            get { return GetStat(StatType.SpellResist); }
        }

        public int HP
        {
            get { return GetStat(StatType.MaxHP); }
        }

        public int HPRegen
        {
            get { return GetStat(StatType.HPRegen); }
        }

        public int CritRating
        {
            get { return GetStat(StatType.CritRating); }
        }

        public int LuckRating
        {
            get { return GetStat(StatType.LuckRating); }
        }

        public int Initiative
        {
            get { return GetStat(StatType.Initiative); }
        }

        public int PowerRegen
        {
            get { return GetStat(StatType.PowerRegen); }
        }

        /// <summary>
        /// Returns null until Load has set a spec.
        /// </summary>
        public virtual string IconName
        {
            get
            {
                return _spec == null ? null : _spec.iconName;
            }
        }


        #region GameObject

        /// <summary>
        /// A non-positive code or a missing equipInfo row returns false and leaves _spec unchanged.
        /// </summary>
        override public bool Load(long code)
        {
            if (code <= 0)
            {
                return false;
            }
            SpecEquipInfo equipInfo =
                (SpecEquipInfo)Singleton<CorgiStaticData>.Instance.GetData("equipInfo", code);
            if (equipInfo == null)
            {
                return false;
            }

            _spec = equipInfo;

            return true;
        }

        override public bool InitState()
        {
            return true;
        }

        
        #endregion // GameObject

        #region Event

        public bool OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode)
        {
            return _eventManager.OnEvent(eventType, eventParam, logNode);
        }
       
#endregion

#region Stat

        /// <summary>
        /// Season 1 items read a base value from the matching EquipItem property. Stat types
        /// outside the ten handled ones return 0 at once. Season 2 items ask the item for the whole
        /// value. An item with neither flag yields 0.
        /// </summary>
        public int GetStat(StatType statType)
        {
            int stat = 0;

            if (_equipItem.IsSeason1)
            {
                // 베이스 스탯
                if (statType == StatType.MaxHP)
                {
                    stat = _equipItem.HP;
                }
                else if (statType == StatType.HPRegen)
                {
                    stat = _equipItem.HPRegen;
                }
                else if (statType == StatType.Initiative)
                {
                    stat = _equipItem.Initiative;
                }
                else if (statType == StatType.AttackPower)
                {
                    stat = _equipItem.AttackPower;
                }
                else if (statType == StatType.Armor)
                {
                    stat = _equipItem.Armor;
                }
                else if (statType == StatType.SpellPower)
                {
                    stat = _equipItem.SpellPower;
                }
                else if (statType == StatType.SpellResist)
                {
                    stat = _equipItem.SpellResist;
                }
                else if (statType == StatType.CritRating)
                {
                    stat = _equipItem.CritRating;
                }
                else if (statType == StatType.LuckRating)
                {
                    stat = _equipItem.LuckRating;
                }
                else if (statType == StatType.PowerRegen)
                {
                    stat = _equipItem.PowerRegen;
                }
                else
                {
                    return 0;
                }
			
			    // Only growth items that have an owner get their base value adjusted through the
			    // item's season 1 compensation with the owner. This line reads _spec, so Load must
			    // have run first.
			    if (_spec.growthItem && _owner != null)
                {
                    return _equipItem.DoCompenstate_ForSeason1(_owner, statType, stat);
                }
                else
                {
                    return stat;
                }
            }
            
            // 신규 스탯 릴리스. 방식 다름.
            if (_equipItem.IsSeason2)
            {
                stat = _equipItem.GetStat_ForSeason2(statType);
                return stat;
            }

            return stat;
        }
#endregion

        // 타격 이펙트 구분
        public long GetAttackedEffectCode()
        {
            EquipSubType equipSubType = _equipItem.EquipSubType;
            switch (equipSubType)
            {
                case EquipSubType.Sword:
                    return (long)DungeonEffect.EquipSword_Attacked;

                case EquipSubType.Staff:
                    return (long)DungeonEffect.EquipStaff_Attacked;

                case EquipSubType.Spear:
                    return (long)DungeonEffect.EquipSpear_Attacked;

                case EquipSubType.Gun:
                    return (long)DungeonEffect.EquipGun_Attacked;

                case EquipSubType.Bow:
                    return (long)DungeonEffect.EquipBow_Attacked;

                case EquipSubType.Axe:
                    return (long)DungeonEffect.EquipAxe_Attacked;
            }

            return -1;
        }
    }
}
