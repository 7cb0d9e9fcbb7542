using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	/// <summary>
	/// drop 아이템 툴팁
	/// </summary>
	public class DropItemTooltip : MonoBehaviour 
	{
		/// <summary>
		/// 툴팁 타이틀 텍스트
		/// </summary>
		public UILabel TitleLabel;

		/// <summary>
		/// 툴팁 정보 텍스트
		/// </summary>
		public UILabel TextInfoLabel;

		/// <summary>
		/// 툴팁 설명 텍스트
		/// </summary>
		public UILabel TextDescLabel;

		/// <summary>
		/// 툴팁 슬롯
		/// </summary>
		public DropItemSlot TooltipSlot;

		/// <summary>
		/// 툴팁 타이틀
		/// </summary>
		private string _title;
		/// <summary>
		/// The setter mirrors the value into the label when one is assigned. The getter returns the
		/// stored value even without a label.
		/// </summary>
		public string Title
		{
			get
			{
				return _title;
			}

			set
			{
				_title = value;
				
				if(TitleLabel != null)
				{
					TitleLabel.text = value;
				}
			}
		}

		/// <summary>
		/// 툴팁 정보
		/// </summary>
		private string _textInfo;
		public string TextInfo
		{
			get
			{
				return _textInfo;
			}

			set
			{
				_textInfo = value;
				
				if(TextInfoLabel != null)
				{
					TextInfoLabel.text = value;
				}
			}
		}

		/// <summary>
		/// 툴팁 설명
		/// </summary>
		private string _textDesc;
		public string TextDesc
		{
			get
			{
				return _textDesc;
			}

			set
			{
				_textDesc = value;
				
				if(TextDescLabel != null)
				{
					TextDescLabel.text = value;
				}
			}
		}

		/// <summary>
		/// 내부값 모두 초기화
		/// </summary>
		public void Clear()
		{
			// The chained assignment goes through each setter, so the labels are emptied too.
			TextDesc = TextInfo = Title = null;
			
			if(TooltipSlot != null)
			{
				TooltipSlot.Clear();
			}
		}

		/// <summary>
		/// 툴팁 텍스트 셋팅
		/// </summary>
		/// <param name="slotItem">Slot item.</param>
		public void SetTooltip(DropItemSlot slotItem)
		{
			// Clearing first means a null item or an unhandled type leaves an empty tooltip
			// instead of the previous item's text.
			Clear();

			IInventoryItem item = slotItem.InventoryItem;
			if(item == null)
				return;

			// Only Equip and Skill items fill the tooltip; other types stay cleared.
			if(item.ItemType == InventoryItemType.Equip)
			{
				EquipItem equip = item as EquipItem;
				if(equip == null)
					return;

				Title = equip.GetTooltipTitle();
				TextInfo = equip.GetTooltipInfo();
				TextDesc = equip.GetTooltipDesc();

				if(TooltipSlot != null)
				{
					TooltipSlot.SetItem(equip);
				}
			}
			else if(item.ItemType == InventoryItemType.Skill)
			{
				SkillItem skill = item as SkillItem;
				Title = skill.GetTooltipTitle();
				TextInfo = skill.GetTooltipInfo();
				TextDesc = skill.GetTooltipDesc();

				if(TooltipSlot != null)
				{
					TooltipSlot.SetItem(skill);
				}
			}
		}
	}
}
