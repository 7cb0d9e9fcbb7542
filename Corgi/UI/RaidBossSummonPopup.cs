/*
 * Lets the player pick a summon item to open a raid boss fight. LoadSummonItemInventory rebuilds
 * the item grid from the player's inventory. It keeps unlocked summon items whose summon type is
 * "guild" or "friend", depending on the flag, with one slot per item code and the highest code
 * first. Selecting a slot stores the item on RaidManager and fills the boss panel from the raid
 * dungeon spec and its unit list. The summon button needs that stored selection; it closes this
 * dialog and opens the party select dialog in raid-open mode.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using Corgi.GameLogic; 
using Corgi.Spec;

#endregion

namespace Corgi.UI
{
	public class RaidBossSummonPopup : DialogBase
	{
		[HideInInspector]
		public NewWorldmapSceneManager worldSceneManager = null;

		public GameObject groupBossInfo = null;

		/// <summary>
		/// Template slot kept hidden; LoadSummonItemInventory clones it under gridInventory and
		/// activates each clone.
		/// </summary>
		public InventorySlot baseInventorySlot;
		public UIGrid gridInventory;

		// 8월 월드 보스 진행 UI 변경
		public UISprite raidBossPic = null;
		public UILabel raidPartyDesc = null;
		public UILabel raidRequireDesc = null;

		public UILabel raidBossHpText = null;
		public UISprite raidBossHpBar = null;

		public UILabel raidBossName = null;
		public UILabel raidCostStamina = null;
		public UILabel raidRemainTime = null;
		public GameObject	scrollView = null;

		/// <summary>
		/// Slots built by the last LoadSummonItemInventory call; each call destroys and rebuilds
		/// them.
		/// </summary>
		List<SummonItemSlot> summonItemSlotList = new List<SummonItemSlot>();

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.RaidBossSummonDialog;

			base.Awake();

			if( groupBossInfo != null )
			{
				groupBossInfo.gameObject.SetActive( false );
			}

			if( baseInventorySlot != null )
			{
				baseInventorySlot.gameObject.SetActive( false );
			}
		}

		protected override void Start()
		{
			base.Start();

			this.worldSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager<NewWorldmapSceneManager>();
		}

		public override void Open()
		{
			base.Open();

			// The boss panel stays hidden on open until SelectItemSlot shows it for a chosen item.
			groupBossInfo.SetActive(false);
		}

		/// <summary>
		/// Returns true when no item in the list has this code, so false means the code is already
		/// present.
		/// </summary>
		bool CheckSameitem(long code, List<IInventoryItem> list )
		{
			for ( int i = 0; i < list.Count; ++i )      
			{
				long code2 = list[i].Code;

				if(code2 == code)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Sorts by descending code: codes 5, 9 and 7 come out as 9, 7, 5.
		/// </summary>
		int CompareCode( IInventoryItem a, IInventoryItem b )
		{
			if( a.Code > b.Code )
			{
				return -1;
			}
			else if( a.Code < b.Code )
			{
				return 1;
			}

			return 0;
		}

		public void LoadSummonItemInventory(bool isGuildGuerilla)
		{
			foreach( SummonItemSlot slot in summonItemSlotList )
			{
				Destroy( slot.gameObject );
			}

			summonItemSlotList.Clear();


			List<IInventoryItem> finalList = new List<IInventoryItem>();    //showList   

			List<IInventoryItem> list = Singleton<Player>.Instance.InventoryItemList;

			foreach( IInventoryItem inventoryItem in list )
			{
				if( inventoryItem == null )
				{
					continue;
				}

				if( inventoryItem.IsLocked == true )
				{
					continue;
				}

				if( inventoryItem.ItemType == InventoryItemType.Summons )
				{
					// 현재 선택된 탭에 따른 소환부적 필터링	
					string strSummonType = CorgiLogicHelper.GetSummonItemType(inventoryItem.Code);
					if(isGuildGuerilla)
					{						
						if( strSummonType != "guild" )
							continue;
					}
					else
					{
						if( strSummonType != "friend" )
							continue;
					}


					SummonItem summonItem = new SummonItem(); 
					summonItem.InitObject(inventoryItem.Code);
					// The stack comes from the inventory's total count for this code, not from the
					// single entry being read.
					summonItem.CurStack = Singleton<Player>.Instance.Inventory.GetInventoryItemCount(InventoryItemType.Summons, inventoryItem.Code);

					// Only the first entry per code is added, so each code gets exactly one slot.
					if(CheckSameitem(inventoryItem.Code, finalList) == true)
					{
						finalList.Add(summonItem);   
					}
				}
			}

			finalList.Sort(CompareCode);

			// Each slot is a fresh clone of the template, parented to the grid with scale and
			// position reset.
			foreach( IInventoryItem inventoryItem in finalList )
			{
				GameObject itemSlot = Instantiate( baseInventorySlot.gameObject, Vector3.zero, Quaternion.identity ) as GameObject;

				itemSlot.transform.parent = gridInventory.transform;
				itemSlot.transform.localScale = Vector3.one;
				itemSlot.transform.localPosition = Vector3.zero;
				itemSlot.SetActive( true );                    

				SummonItemSlot summonItemSlot = itemSlot.GetComponent<SummonItemSlot>();

				summonItemSlot.SetItem( inventoryItem );
				summonItemSlot.ShowItemName = true;
				summonItemSlotList.Add(summonItemSlot);
			}

			gridInventory.repositionNow = true;

			// gridView 가 잘 맞지 않아서 강제 업데ㅣㅌ .. 
			scrollView.SetActive(false);
			scrollView.SetActive(true);
		}

		void SetRaidBossInfo( SummonItem summonItem ) 
		{
			// The selection is stored before any check, so a null item or a missing dungeon spec
			// still leaves RaidManager holding exactly what was picked.
			Singleton<RaidManager>.Instance.SelectSummonItem = summonItem;

			if( summonItem == null )
			{
				return;
			}

			SpecRaidDungeonInfo raidInfo = CorgiLogicHelper.GetRaidDungeonInfoBySummonItem( summonItem.Code );

			if( raidInfo == null )
			{
				return;
			}

			var raidMonsterList = Singleton<RaidManager>.Instance.GetRaidBossUnitInfo( raidInfo.code );
			if( raidMonsterList == null )
			{
				Debug.LogError("raidMonsterList == null");
				return;
			}
			if( raidBossName != null )
			{
				raidBossName.text =  raidInfo.Name;
			}

			if( raidBossPic != null )
			{
				Singleton<UIAtlasManager>.Instance.SetUISprite( raidBossPic, CorgiConst.UNIT_PORTRAIT, raidInfo.bossIcon, false, 1f );
			}

			if( raidCostStamina != null )
			{
				raidCostStamina.text = "-"+ raidInfo.stamina.ToString();
			}

			// The maximum member count fills both format arguments of the RaidMaxMember string.
			if( raidPartyDesc != null )
			{
				// 최대파티원 원정대
				raidPartyDesc.text =  CorgiString.Format( GameDataString.GetString( "RaidMaxMember" ),   raidInfo.maxUserCount, raidInfo.maxUserCount);
			}

			if( raidRemainTime != null)
			{
				// Integer division by 60 drops the remainder, so a durationTime of 5430 shows as
				// 90.
				raidRemainTime.text = CorgiString.Format( GameDataString.GetString("RaidDurationTime") , (raidInfo.durationTime/60)); //분
			}

			if( raidRequireDesc != null ) 
			{
				raidRequireDesc.color = Color.white;
				// 파티조건 :  전투력
				raidRequireDesc.text =   CorgiColor.BBC_COLOR_RED  +  CorgiString.Format( GameDataString.GetString( "RaidRequireCharAndCS" ), raidInfo.reqPersonnel  , raidInfo.reqCS );
			}

			// HP BAR 셋팅
			int maxHp = 0;
			// The boss HP shown is the sum of hp over every unit in the raid monster list, and the
			// bar is drawn full.
			foreach(SpecUnitInfo info in raidMonsterList)
			{
				maxHp += info.hp;
			}
			raidBossHpText.text = CorgiString.Format("{0}", maxHp);

			raidBossHpBar.fillAmount = 1f;
		}


		public void OnClickBossSummonButton()
		{
			// Proceeds only after SelectItemSlot has stored a summon item.
			if( Singleton<RaidManager>.Instance.SelectSummonItem == null) return;

			Close();
			NewPartySelectPopup dialog = Singleton<GamePhaseManager>.Instance.GetRaidPartySelectDialog();

			if( dialog != null )
			{
				dialog.Active = true;

				dialog.PartySelectType = NewPartySelectPopup.ePartySelectType.eParty_RaidOpen;
				// The party dialog is loaded with the player's own characters before Open.
				dialog.LoadMyHeroList( Singleton<Player>.Instance.CharList );

				dialog.Open();
			}
		}

		public void SelectItemSlot( SummonItemSlot selectSlot )
		{
			// Clears the selection on every slot so only the clicked one stays selected.
			foreach( SummonItemSlot slot in summonItemSlotList )
			{
				slot.IsSelected = false;
			}

			selectSlot.IsSelected = true;

			// The as cast yields null for any other item type; SetRaidBossInfo then stores null
			// and returns early.
			SummonItem selectItem = selectSlot.InventoryItem as SummonItem;

			SetRaidBossInfo( selectItem );

			// 보스션텅창 Open
			if( groupBossInfo != null )
			{
				groupBossInfo.SetActive( true );
			}
		}	
			
	}
}
