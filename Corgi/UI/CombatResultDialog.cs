/*
 * Drives the end-of-combat result panel. A caller picks SetDungeonFinish, SetAbyssFinish or
 * SetDungeonGameOver, and each records the dungeon state, switches buttons and labels for that
 * outcome and plays the win, abyss or lose animation. After a win or an abyss finish, the dialog
 * waits 1.5 seconds and asks the combat scene manager to report the run as done. SetItemChanges
 * then fills the reward grid in a coroutine, one slot every 0.4 seconds, and ends in
 * OnFinishDungeonReward, which shows the OK button. On defeat, drops are laid out at once by
 * SetItemDrops, and the resurrection, free resurrection and leave buttons each lead, after
 * confirmation, to a request on the combat scene manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class CombatResultDialog : DialogBase 
	{
		/// <summary>
		/// Prefab added as a child of gridDropItems for each reward slot, by both the coroutine
		/// fill and SetItemDrops.
		/// </summary>
		public GameObject DropItemPrefab = null;
		public UIScrollView scrollviewDropItems = null;
		public UIGrid gridDropItems = null;
		/// <summary>
		/// Shown when the coroutine starts placing rewards and hidden again once more than 10
		/// rewards have been placed.
		/// </summary>
		public GameObject DropSlotBG = null;
		
		
		public UILabel goldLabel = null;
		public UILabel expLabel = null;
		public UILabel fpLabel = null;
		public UILabel stageProgressLabel = null;
		public UILabel defeatTipLabel = null;
		public GameObject defeatTipGO = null;
		
		public UIButton GiveupButton = null;
		public UIButton LeaveButton = null;
		public UIButton OKButton = null;

		public ResourceButton ResurrectionButton = null;
		public UIButtonIDEx FreeResurrectionButton = null;
		public CombatResultAnimation winEffect = null;
		public CombatResultAnimation loseEffect = null;
		public CombatResultAnimation abyssFinishEffect = null;
		public UIButton commentButton = null;
		public UIButton statisticButton = null;
		/// <summary>
		/// m_DropItem and m_AbyssInfo are shown as alternatives. Open shows the abyss info during a
		/// live abyss run, and OnFinishDungeonReward switches back to the drop list once the abyss
		/// is done.
		/// </summary>
		[SerializeField] GameObject m_DropItem = null;
		[SerializeField] GameObject m_AbyssInfo = null;
		[SerializeField] UIAbyssFloorResult m_AbyssFloorResult = null;

		List<DropItem> cachedDropItemList;
		List<DropItemSlot> dropItemSlotList = new List<DropItemSlot>();

		/// <summary>
		/// Written by every Set entry point before its null checks, so it holds the latest state
		/// even when that method returns early.
		/// </summary>
		private DungeonState _dungeonState;
		/// <summary>
		/// Write-only. Null or empty hides the label, and the text is assigned in either case.
		/// </summary>
		public string StageProgressLabel 
		{
			set
			{
				if (stageProgressLabel != null)
				{
					stageProgressLabel.gameObject.SetActive(string.IsNullOrEmpty(value) == false);
					stageProgressLabel.text = value;
				}
			}
		}
		
		/// <summary>
		/// The text goes to the label, but visibility is driven by the separate defeatTipGO
		/// container. Null or empty hides the container.
		/// </summary>
		public string DefeatTipLabel 
		{
			set
			{
				if (defeatTipLabel != null)
				{
					defeatTipLabel.text = value;
				}
				if (defeatTipGO != null)
				{
					defeatTipGO.SetActive(string.IsNullOrEmpty(value) == false);
				}
			}
		}
		
		/// <summary>
		/// Toggles the gold and exp labels together. fpLabel is not affected.
		/// </summary>
		public bool VisibleGoldAndExp
		{
			set
			{
				if (goldLabel != null)
				{
					goldLabel.gameObject.SetActive(value);
				}
				if (expLabel != null)
				{
					expLabel.gameObject.SetActive(value);
				}
			}
		}

	    /// <summary>
	    /// Stored by SetTimeElasped and handed to the statistic dialog when it is opened.
	    /// </summary>
	    private long TimeElasped;
		/// <summary>
		/// Set to true only by SetAbyssFinish. OnFinishDungeonReward reads it to restore the drop
		/// list after an abyss settlement.
		/// </summary>
		private bool m_isAbyssDone;

		private Vector3 COMMENT_BUTTON_POS1 = new Vector3(-242.5f, 83.2f, 0f);
		private Vector3 COMMENT_BUTTON_POS2 = new Vector3(-217f, -47f, 0f);
		private Vector3 EXP_GOLD_POS1 = new Vector3(0f, -58f, 0f);
		private Vector3 EXP_GOLD_POS2 = new Vector3(-130f, -69f, 0f);

		/// <summary>
		/// Hides the free resurrection button and the abyss floor result, so they appear only when
		/// SetVip or SetAbyssFinish turn them on.
		/// </summary>
		protected override void Awake ()
		{
			_useOpenCloseAnimation = false;
			this.CorgiWidgetType = UIWidgetType.CombatResultDialog;
			base.Awake ();

			if (FreeResurrectionButton != null)
			{
				FreeResurrectionButton.gameObject.SetActive(false);
			}

			if (null != m_AbyssFloorResult)
				m_AbyssFloorResult.gameObject.SetActive(false);
		}

		/// <summary>
		/// Each result animation is initialised once here and again on every Close.
		/// </summary>
		protected override void Start ()
		{
			base.Start ();

			if (winEffect != null)
			{
				winEffect.Init();
			}

			if (loseEffect != null)
			{
				loseEffect.Init();
			}

			if (abyssFinishEffect != null)
				abyssFinishEffect.Init();
		}

		/// <summary>
		/// The statistic button is shown in both branches, so only the comment button depends on
		/// abyss mode. Example: in an abyss with state Lose, the drop list is shown rather than the
		/// abyss info.
		/// </summary>
		public override void Open ()
		{
			base.Open ();

			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			bool bAbyss = sceneManager.IsAbyss();
			if(bAbyss == true)
			{
				if(null != commentButton)
					commentButton.gameObject.SetActive(false);
				if(null != statisticButton)
					statisticButton.gameObject.SetActive(true);
			}
			else
			{
				if(null != commentButton)
					commentButton.gameObject.SetActive(true);
				if(null != statisticButton)
					statisticButton.gameObject.SetActive(true);
			}

			//심연 전투 보상 출력 할때 보상 UI UI정보 보상창 출력
			//출력 순서가 변경되어 심연 보상 처리 추가
			if(bAbyss == true && DungeonManager.Instance.State != DungeonState.Lose &&
				DungeonManager.Instance.State != DungeonState.Finish)
			{
				if(null != m_DropItem)
					m_DropItem.SetActive(false);
				if(null != m_AbyssInfo)
					m_AbyssInfo.SetActive(true);
			}
			else
			{
				if(null != m_DropItem)
					m_DropItem.SetActive(true);
				if(null != m_AbyssInfo)
					m_AbyssInfo.SetActive(false);
			}
		}

		/// <summary>
		/// Re-initialises the three animations after the base close, so a later Play starts from
		/// their initial state.
		/// </summary>
		public override void Close ()
		{
			base.Close ();

			if (winEffect != null)
			{
				winEffect.Init();
			}

			if (loseEffect != null)
			{
				loseEffect.Init();
			}

			if (abyssFinishEffect != null)
				abyssFinishEffect.Init();
		}

		/// <summary>
		/// Only calls Clear on slots held in dropItemSlotList and does not destroy grid children.
		/// ResetDropItemSlots does that.
		/// </summary>
		public void ClearDropItemSlots()
		{
			foreach (DropItemSlot slot in dropItemSlotList)
			{
				if (slot != null)
				{
					slot.Clear();
				}
			}
		}
		
		public void ClearAndResetDropItemSlots()
		{
			ClearDropItemSlots();
			ResetDropItemSlots();
		}
		
		public void SetTimeElasped(long time)
		{
			TimeElasped = time;
		}

		/// <summary>
		/// The free button is hidden first, so it stays hidden unless the VIP check passes.
		/// Example: a total of 3 free continues with 1 used gives 2, so the gem button is hidden
		/// and the free button shows 2. With 0 or fewer left, the gem button stays as the caller
		/// set it.
		/// </summary>
		private void SetVip()
		{
			if (FreeResurrectionButton != null)
			{
				FreeResurrectionButton.gameObject.SetActive(false);
			}

			if (Player.Instance.HasVipBonus(VipBonusType.FreeContinue))
			{
				SpecVipBonusInfo vipBonusInfo = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
				if (null == vipBonusInfo)
				{
					return;
				}
				int freeResurrectionTotalCount = vipBonusInfo.freeContinueConut;
				int freeResurrectionUseable = freeResurrectionTotalCount - Player.Instance.VipStateInfo.freeContinueCount;
				
				if (freeResurrectionUseable > 0)
				{
					ResurrectionButton.gameObject.SetActive(false);
					
					string text = CorgiString.Format(GameDataString.GetString("CombatDialogTextFreeResurrection"), freeResurrectionUseable);
					FreeResurrectionButton.Label = text;
					FreeResurrectionButton.gameObject.SetActive(true);
				}
			}
		}
		
		/// <summary>
		/// StartCoroutine needs an active GameObject in Unity. When the dialog is inactive, only an
		/// error is logged, and OnFinishDungeonReward is never reached from this path.
		/// </summary>
		public void SetItemChanges(ItemChanges itemChanges, float baseDelay)
		{
			ClearDropItemSlots();

			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(CrtSetDropItems(itemChanges, baseDelay));
			}
			else
			{
				Debug.LogError("Can't set item rewards for clearing dungeon.");
			}
		}
		
		/// <summary>
		/// Clears the grid before the delay. After it, each placed reward plays a sound and adds
		/// 0.4 seconds. Example: 5 placed rewards take baseDelay plus 2.0 seconds. If merging
		/// fails, the grid stays empty but OnFinishDungeonReward still runs.
		/// </summary>
		IEnumerator CrtSetDropItems(ItemChanges itemChanges, float baseDelay)
		{
			ResetDropItemSlots();
			
			yield return new WaitForSeconds(baseDelay);

			List<IInventoryItem> skillEquipItemList = new List<IInventoryItem> ();
			List<DropItem> etcItemList = new List<DropItem> ();
			DropItemSlot slot = null;
			
			UIGrid grid = gridDropItems;
			
			DropSlotBG.SetActive(true);
			int rewardCount = 0;
			
			// Skill and equip entries are placed before the other items, so they appear first in
			// the grid.
			if (CorgiLogicHelper.GetMergedItemChangeList (itemChanges, ref skillEquipItemList, ref etcItemList))
			{
				foreach (var item in skillEquipItemList)
				{
					if (item != null)
					{
						
						slot = NGUITools.AddChild(grid.gameObject, DropItemPrefab).GetComponent<DropItemSlot>();
						// Marks the grid for relayout after each added child, so slots line up as
						// they appear one by one.
						grid.repositionNow = true;
						
						if (SetFinalDropItemSlot(slot, item))
						{
							SoundHelper.PlayUISound("sound_ui_get_item");
							yield return new WaitForSeconds(0.4f);
							rewardCount++;
						}
					}
				}
				
				foreach (var dropItem in etcItemList)
				{
					slot = NGUITools.AddChild(grid.gameObject, DropItemPrefab).GetComponent<DropItemSlot>();
					grid.repositionNow = true;
					
					if (SetFinalDropItemSlot(slot, dropItem))
					{
						SoundHelper.PlayUISound("sound_ui_get_item");
						yield return new WaitForSeconds(0.4f);
						rewardCount++;
					}
				}
				
				// Example: with 11 placed rewards the background is hidden. With exactly 10 it
				// stays.
				if (rewardCount > 10)
				{
					DropSlotBG.SetActive(false);
				}
				
				// Reset once, after every slot has been added, so the view starts at the first
				// reward.
				scrollviewDropItems.ResetPosition();
			}
			
			
			OnFinishDungeonReward();
		}

		/// <summary>
		/// Used for the merged skill and equip list. It fails only when the prefab had no
		/// DropItemSlot component.
		/// </summary>
		private bool SetFinalDropItemSlot(DropItemSlot slot, IInventoryItem item)
		{
			if (slot != null)
			{
				slot.SetItem(item);
				slot.Emphasize(2.0f, 0.0f);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Skill, equip and jewel types are refused here, so only other item types from the etc
		/// list count as rewards.
		/// </summary>
		private bool SetFinalDropItemSlot(DropItemSlot slot, DropItem dropItem)
		{
			if (slot != null)
			{
				switch (dropItem.ItemType)
				{
				case InventoryItemType.Skill:
				case InventoryItemType.Equip:
				case InventoryItemType.Jewel:
					return false;
				}
				
				if (slot != null)
				{
					SpecItemInfo itemInfo = CorgiStaticData.Instance.GetData("itemInfo", dropItem.ItemCode) as SpecItemInfo;
					if (itemInfo != null)
					{
						// stackCount on the spec object from static data is overwritten just for
						// SetItem and then restored. Example: a spec value of 99 and a drop stack
						// of 5 build the slot with 5, then the spec goes back to 99.
						int specStackCount = itemInfo.stackCount;
						itemInfo.stackCount = dropItem.Stack;
						slot.SetItem(itemInfo);
						itemInfo.stackCount = specStackCount;
						slot.Stack = dropItem.Stack;
						slot.Emphasize(2.0f, 0.0f);
						return true;
					}
				}
			}
			return false;
		}
		
		public void SetGold(int goldDelta)
		{
			if (goldLabel != null)
			{
				goldLabel.text = goldDelta.ToString();
			}
		}
		
		public void SetExp(int expDelta)
		{
			if (expLabel != null)
			{
				expLabel.text = CorgiString.Format("Exp. {0}", expDelta);
			}
		}
		
		public void SetFp(int fpDelta)
		{
			if (fpLabel != null)
			{
				fpLabel.text = fpDelta.ToString();
			}
		}
		
		#region Visibility with Corgi.GameLogic.Drop
		/// <summary>
		/// Synchronous fill used on defeat. The grid is emptied before the null check, so a null
		/// drop list leaves it empty. Gold is written only when above 0; otherwise goldLabel keeps
		/// its previous text.
		/// </summary>
		public void SetItemDrops(Drop dropList)
		{
			ClearDropItemSlots();

			ResetDropItemSlots();
			
			if (dropList == null)
			{
				return;
			}

			int goldDrop = dropList.GoldDrop;
			List<DropItem> itemDrops = dropList.ItemDrops;
			cachedDropItemList = dropList.ItemDrops;
			
			if (goldDrop > 0)
			{
				#region Gold Drop
				SetGold(goldDrop);
				#endregion
			}
			
			DropItemSlot slot = null;
			
			UIGrid grid = gridDropItems;
			// Jewels get no slot. Skill and equip look up their own spec tables. Every other type
			// goes through itemInfo with the same temporary stack override. An unknown item code
			// adds no slot.
			foreach (DropItem dropItem in itemDrops)
			{
				switch (dropItem.ItemType)
				{
				case InventoryItemType.Jewel:
					break;
				case InventoryItemType.Skill:
				#region Skill Item Rewards
					SpecSkillInfo specSkillInfo = CorgiStaticData.Instance.GetData("skillInfo", dropItem.ItemCode) as SpecSkillInfo;
					if (specSkillInfo != null)
					{
						slot = GetDropItemSlot(grid.gameObject, DropItemPrefab);
						if (slot != null)
						{
							slot.SetItem(specSkillInfo);
						}
					}
				#endregion
					break;
				case InventoryItemType.Equip:
				#region Equipment Item Rewards
					SpecEquipInfo specEquipInfo = CorgiStaticData.Instance.GetData("equipInfo", dropItem.ItemCode) as SpecEquipInfo;
					if (specEquipInfo != null)
					{
						slot = GetDropItemSlot(grid.gameObject, DropItemPrefab);
						if (slot != null)
						{
							slot.SetItem(specEquipInfo);
						}
					}
				#endregion
					break;
				default:
				#region Etc Item Rewards
					SpecItemInfo itemInfo = CorgiStaticData.Instance.GetData("itemInfo", dropItem.ItemCode) as SpecItemInfo;
					if (itemInfo != null)
					{
						slot = GetDropItemSlot(grid.gameObject, DropItemPrefab);
						if (slot != null)
						{
							int specStackCount = itemInfo.stackCount;
							itemInfo.stackCount = dropItem.Stack;
							slot.SetItem(itemInfo);
							itemInfo.stackCount = specStackCount;
							slot.Stack = dropItem.Stack;
						}
					}
				#endregion
					break;
				}

			}
			
			// A single relayout after the loop, unlike the per-slot relayout in the coroutine.
			grid.repositionNow = true;
			
			scrollviewDropItems.ResetPosition();
		}

		#endregion

		/// <summary>
		/// Returns null when AddChild gives nothing or the new object has no DropItemSlot.
		/// </summary>
		DropItemSlot GetDropItemSlot(GameObject parent, GameObject prefab)
		{
			GameObject slotObject = NGUITools.AddChild(parent, prefab);
			if (slotObject != null)
			{
				return slotObject.GetComponent<DropItemSlot>();
			}
			return null;
		}
		
		/// <summary>
		/// Always removes child 0 and never increments i. It relies on NGUITools.Destroy detaching
		/// the child from the grid at once; without that, childCount would not drop and the loop
		/// would not end.
		/// </summary>
		void ResetDropItemSlots()
		{
			Transform childTransform = null;
			for (int i = 0; i < gridDropItems.transform.childCount; )
			{
				childTransform = gridDropItems.transform.GetChild(0);
				if (childTransform == null)
				{
					continue;
				}
				
				if (childTransform.gameObject == null)
				{
					continue;
				}
				
				NGUITools.Destroy(childTransform.gameObject);
				childTransform = null;
			}
		}
		
		/// <summary>
		/// Raid layout: gold and exp are hidden, only the give-up button is shown, and both text
		/// labels are cleared.
		/// </summary>
		private void SetForRaid(DungeonState dungeonState, IDungeon dungeon)
		{
			VisibleGoldAndExp = false;
			
			if (GiveupButton != null)
			{
				GiveupButton.gameObject.SetActive(true);
			}
			
			if (LeaveButton != null)
			{
				LeaveButton.gameObject.SetActive(false);
			}
			
			if (OKButton != null)
			{
				OKButton.gameObject.SetActive(false);
			}
			
			if (ResurrectionButton != null)
			{
				ResurrectionButton.gameObject.SetActive(false);
			}

			if (FreeResurrectionButton != null)
			{
				FreeResurrectionButton.gameObject.SetActive(false);
			}

			StageProgressLabel = null;
			DefeatTipLabel = null;
		}

		/// <summary>
		/// Like SetDungeonFinish, but it shows the abyss description tip, marks the abyss as done,
		/// plays the abyss effect and fills the floor result from the dungeon. dropList is only
		/// checked for null; rewards arrive later through the done request.
		/// </summary>
		public void SetAbyssFinish(DungeonState dungeonState, IDungeon dungeon, Drop dropList)
		{
			_dungeonState = dungeonState;
			
			if (dungeon == null || dropList == null)
			{
				return;
			}
			
			SetCloseBasePopup(false);
			
			StageProgressLabel = null;
			DefeatTipLabel = GameDataString.GetLabelString("labelString_AbyssDesc");
			VisibleGoldAndExp = true;
			m_isAbyssDone = true;
			
			if (GiveupButton != null)
			{
				GiveupButton.gameObject.SetActive(false);
			}
			
			if (LeaveButton != null)
			{
				LeaveButton.gameObject.SetActive(false);
			}
			
			if (OKButton != null)
			{
				OKButton.gameObject.SetActive(false);
			}
			
			if (ResurrectionButton != null)
			{
				ResurrectionButton.gameObject.SetActive(false);
			}

			if (FreeResurrectionButton != null)
			{
				FreeResurrectionButton.gameObject.SetActive(false);
			}

			if (abyssFinishEffect != null)
				abyssFinishEffect.Play(0.3f);

			if (commentButton != null)
			{
				commentButton.gameObject.SetActive(true);
			}

			if (m_AbyssFloorResult)
			{
				m_AbyssFloorResult.gameObject.SetActive(true);
				m_AbyssFloorResult.UpdateAbyssFloorInfo(dungeon);
			}

			SoundHelper.PlayUISound("sound_ui_battle_victory");
			
			ClearDropItemSlots();

			// 보상 처리
			Invoke("RequestDungeonFinish", 1.5f);
		}

		/// <summary>
		/// Win path: all action buttons are hidden and gold and exp are shown. The OK button
		/// appears only later, in OnFinishDungeonReward.
		/// </summary>
		public void SetDungeonFinish(DungeonState dungeonState, IDungeon dungeon, Drop dropList)
		{
			_dungeonState = dungeonState;

			if (dungeon == null || dropList == null)
			{
				return;
			}

			SetCloseBasePopup(false);
			
			StageProgressLabel = null;
			DefeatTipLabel = null;
			VisibleGoldAndExp = true;
			
			if (GiveupButton != null)
			{
				GiveupButton.gameObject.SetActive(false);
			}

			if (LeaveButton != null)
			{
				LeaveButton.gameObject.SetActive(false);
			}

			if (OKButton != null)
			{
				OKButton.gameObject.SetActive(false);
			}

			if (ResurrectionButton != null)
			{
				ResurrectionButton.gameObject.SetActive(false);
			}

			if (FreeResurrectionButton != null)
			{
				FreeResurrectionButton.gameObject.SetActive(false);
			}

			if (winEffect != null)
				winEffect.Play(0.3f);
			
			SoundHelper.PlayUISound("sound_ui_battle_victory");

			ClearDropItemSlots();

			// 보상 처리
			Invoke("RequestDungeonFinish", 1.5f);
		}

		/// <summary>
		/// Defeat path. The tip key is defeatTip_ followed by the index from CorgiRandom.Range(0,
		/// 7). The shown stage is CurStage + 1, capped at StageSize. Example: CurStage 4 with
		/// StageSize 5 shows 5 of 5, and CurStage 7 also shows 5.
		/// </summary>
		public void SetDungeonGameOver(DungeonState dungeonState, IDungeon dungeon, Drop dropList)
		{
			_dungeonState = dungeonState;

			if (dungeon == null || dropList == null)
			{
				return;
			}
			
			SetCloseBasePopup(false);

			int defeatTipIndex = CorgiRandom.Range(0, 7);
			
			string defeatStage = CorgiString.Format(GameDataString.GetString("defeatStageProgress"),
			                                        System.Math.Min(dungeon.CurStage + 1, dungeon.StageSize),
			                                        dungeon.StageSize);

			StageProgressLabel = CorgiString.Format("{0}{1}[-]", CorgiColor.BBC_COLOR_SCARLET, defeatStage);
			DefeatTipLabel = GameDataString.GetString(CorgiString.Format("defeatTip_{0}", defeatTipIndex));
			VisibleGoldAndExp = false;
			
			SetItemDrops(dropList);
			
			if (GiveupButton != null)
			{
				GiveupButton.gameObject.SetActive(false);
			}

			if (LeaveButton != null)
			{
				LeaveButton.gameObject.SetActive(true);
			}

			if (OKButton != null)
			{
				OKButton.gameObject.SetActive(false);
			}

			// The gem cost comes from the number of continues already used. SetVip then may swap
			// this button for the free one.
			if (ResurrectionButton != null && DungeonManager.Instance != null)
			{
				ResurrectionButton.gameObject.SetActive(true);
				
				int gemRequired = CorgiStaticData.Instance.GetContinueGem(DungeonManager.Instance.ContinueCount);
				ResurrectionButton.FormerText = GameDataString.GetString("CombatDialogTitleResurrection");
				ResurrectionButton.RequiredResource = gemRequired;
				ResurrectionButton.LatterText = gemRequired.ToString();
				
				SetVip();
			}

			if (loseEffect != null)
			{
				loseEffect.Play(0.5f);
			}

			SpecDungeonInfo dungeonInfo = CorgiLogicHelper.GetSpecDungeonInfo(dungeon.Code);
			// Estimated rewards are shown only for dungeons with a non-empty type string that does
			// not contain subStory.
			if (dungeonInfo != null && string.IsNullOrEmpty (dungeon.DungeonTypeString) == false && dungeon.DungeonTypeString.Contains ("subStory") == false)
			{
				int expAmt = dungeonInfo.rewardExp;
				int goldAmt = 0;
				int playableCount = 0;
				foreach (Corgi.GameLogic.Character c in DungeonManager.Instance.CharList)
				{
					if (c.IsFriend)
						continue;
					
					playableCount++;
				}

				// Gold tier by the count of non-friend characters: 1 uses rewardGold, 2 uses
				// rewardGold2, and any other count, including 0, uses rewardGold3.
				if (playableCount == 1)
				{
					goldAmt = dungeonInfo.rewardGold;
				}
				else if (playableCount == 2)
				{
					goldAmt = dungeonInfo.rewardGold2;
				}
				else
				{
					goldAmt = dungeonInfo.rewardGold3;
				}

				// Scales by stages reached. Example: CurStage 3 of 10 stages gives 0.3, so
				// rewardExp 200 becomes 60 and gold 500 becomes 150, with the int cast truncating.
				float progressRate = (float) dungeon.CurStage / (float) dungeonInfo.stages.Count;
				expAmt = (int)(expAmt * progressRate);
				goldAmt = (int)(goldAmt * progressRate);

				VisibleGoldAndExp = true;
				SetExp(expAmt);
				SetGold(goldAmt);
			}
		
			// Called by name on the drop info dialog, which holds the method, so renaming it breaks
			// this call without a compile error.
			DropInfoDialog dropInfoDialog = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.DropInfoDialog) as DropInfoDialog;
			if (dropInfoDialog != null) dropInfoDialog.Invoke("ShowDropInfoDialogTransform", 1.5f);
			
			SoundHelper.PlayUISound("sound_ui_battle_defeat");
		}

		/// <summary>
		/// Public raid entry: it only records the state. The layout overload with two parameters is
		/// separate.
		/// </summary>
		public void SetForRaid(DungeonState dungeonState, IDungeon dungeon, Drop dropList)
		{
			_dungeonState = dungeonState;

			if (dungeon == null)
			{
				return;
			}
		}

		/// <summary>
		/// Closes this dialog before the scene manager leaves the combat scene.
		/// </summary>
		public void OnClickOKButton()
		{
			Close();
			
			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			
			if (sceneManager != null)
			{
				sceneManager.BackToMainScene();
			}
		}
		
		/// <summary>
		/// Reached by name from Invoke in both finish methods. It chooses the abyss or dungeon done
		/// request from the current scene mode.
		/// </summary>
		public void RequestDungeonFinish()
		{
			CombatSceneManager combatSceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if(combatSceneManager != null)
			{
				if(combatSceneManager.IsAbyss())
				{
				    combatSceneManager.RequestAbyssDone();
				}
				else
				{
				    combatSceneManager.RequestDungeonDone();
				}
			}
		}

		/// <summary>
		/// Walks back from the current stage index to the nearest checkpoint and returns its
		/// abyssFloor. It treats the stage number as the index into the abyssStageInfo list.
		/// Example: stage 7 with a checkpoint at index 5 on floor 2 returns 2. Stage 0, or no
		/// checkpoint found, gives 1.
		/// </summary>
		int GetAbyssCheckFloor()
		{
			int curAbyssFloor = 1;
			int stage = DungeonManager.Instance.GetCurDungeon().CurStage;

			List<StaticSpecData> abyssStageInfo = CorgiStaticData.Instance.GetData ("abyssStageInfo");
			if(0 == stage)
				return 1;//1스테이지

			for(int i = stage; i >= 0; --i)
			{
				SpecStageInfo spec = abyssStageInfo[i] as SpecStageInfo;
				if(true == spec.checkPoint)
				{
					curAbyssFloor = spec.abyssFloor;
					break;
				}
			}

			return curAbyssFloor;
		}

		public void OnClickGiveupButton()
		{
			Dialog dialogUI = GamePhaseManager.Instance.GetDialogUI();
			if (dialogUI != null)
			{
				string dialogText = string.Empty;
				string dialogTitle = string.Empty;
				CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager; 

				// Abyss text is formatted with the next stage number (CurStage + 1) and the floor
				// returned by GetAbyssCheckFloor.
				if(sceneManager.IsAbyss())
				{
					dialogTitle = GameDataString.GetString("CombatDialogTitleGiveUp");
					dialogText = CorgiString.Format(GameDataString.GetString("CombatDialogAbyssTextGiveUp"), 
					                                DungeonManager.Instance.GetCurDungeon().CurStage + 1, GetAbyssCheckFloor());
				}
				else if(sceneManager.IsRaid() || sceneManager.IsGuildRaid())
				{
					dialogText = GameDataString.GetString("CombatDialogRaidTextGiveUp");
					dialogTitle = GameDataString.GetString("CombatDialogRaidTitleGiveUp");
				}
				else
				{
					dialogText = GameDataString.GetString("CombatDialogTextGiveUp");
					dialogTitle = GameDataString.GetString("CombatDialogTitleGiveUp");
				}
				
				// The callback and text are set before Title and Open. Only a Yes answer in
				// OnGiveUpDialogCallBack acts.
				dialogUI.ShowDialog(dialogText, DialogType.YesNo, OnGiveUpDialogCallBack);
				dialogUI.Title = dialogTitle;
				dialogUI.Open();
			}
		}
		
		/// <summary>
		/// Only Yes triggers a request; No, OK and Cancel just let the dialog close.
		/// </summary>
		public void OnGiveUpDialogCallBack(DialogAnswerType answerType)
		{
			switch (answerType)
			{
			case DialogAnswerType.Yes:
				RequestGiveup();
				break;
			case DialogAnswerType.No:
				break;
			case DialogAnswerType.OK:
				break;
			case DialogAnswerType.Cancel:
				break;
			}
		}
		
		public void RequestGiveup()
		{
			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			// In the abyss, a Yes answer ends the run with the floors cleared (abyss/done).
			if (sceneManager != null && false == sceneManager.IsAbyss())
			{
				sceneManager.RequestDungeonGiveup();
			}
			else if (sceneManager != null)
			{
				sceneManager.RequestAbyssDone();
			}
		}

		/// <summary>
		/// Leave reuses the give-up confirmation and its mode-specific texts.
		/// </summary>
		public void OnClickLeaveButton()
		{
			OnClickGiveupButton();
		}

		public void OnClickResurrectionButton()
		{
			Dialog dialogUI = GamePhaseManager.Instance.GetDialogUI();
			if (dialogUI != null)
			{
				// The cost is recomputed at click time from ContinueCount, so it matches what the
				// button showed only if no continue happened in between.
				int gemRequired = CorgiStaticData.Instance.GetContinueGem(DungeonManager.Instance.ContinueCount);

				dialogUI.ShowDialog(CorgiString.Format(GameDataString.GetString("CombatDialogTextResurrection"), gemRequired), 
				                    DialogType.YesNo, 
				                    OnResurrectionDialogCallBack);
				dialogUI.Title = GameDataString.GetString("CombatDialogTitleResurrection");
				dialogUI.Open();
			}
		}

		public void OnResurrectionDialogCallBack(DialogAnswerType answerType)
		{
			switch (answerType)
			{
			case DialogAnswerType.Yes:
				RequestResurrection(false);
				break;
			case DialogAnswerType.No:
				break;
			case DialogAnswerType.OK:
				break;
			case DialogAnswerType.Cancel:
				break;
			}
		}

		public void OnClickFreeResurrectionButton()
		{
			RequestResurrection(true);
		}
		
		/// <summary>
		/// isFree is true only from the free button. The gem path passes false after confirmation.
		/// </summary>
		public void RequestResurrection(bool isFree)
		{
			CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			
			Debug.LogWarning("OnClickResurrectionButton() : " + sceneManager);
			
			if (sceneManager != null)
			{
				sceneManager.RequestDungeonContinue(isFree);
			}
		}
		
		/// <summary>
		/// Runs at the end of the reward coroutine. After an abyss settlement it restores the drop
		/// list and hides the give-up button.
		/// </summary>
		public void OnFinishDungeonReward()
		{
			//심연 정산시 정산 결과창이 보여지지 않는 문제로 수정
			if(m_isAbyssDone)
			{
				if(null != m_DropItem)
					m_DropItem.SetActive(true);
				if(null != m_AbyssInfo)
					m_AbyssInfo.SetActive(false);
				if(null != GiveupButton)
					GiveupButton.gameObject.SetActive(false);
			}


			if (OKButton != null)
			{
				//OK 버튼의 Layer가 GUI보다 return 버튼까지 작도록 설정되어 있다.
				//대화상자가 모두 작도되도록 한 다음에 보상 창 내부의 아이템 슬롯을 작도하고 있으므로
				//이것을 정상으로 돌리기 위해서 리턴 버튼과 맞춰준다.
				CorgiLayer layer = CorgiArtTools.GetLayer(OKButton.gameObject);
				// When the OK button's layer is at or below TutorialCharacterLayer, it gets a
				// UIPanel if missing and moves, with its children, to TopUILayer. It is
				// deactivated first so the SetActive(true) below re-enables it after the layer
				// change.
				if(layer <= CorgiLayer.TutorialCharacterLayer)
				{
					UIPanel panel = OKButton.gameObject.GetComponent<UIPanel> ();
					if(panel == null)
						panel = OKButton.gameObject.AddComponent<UIPanel>();
					CorgiArtTools.SetLayer(OKButton.gameObject, CorgiLayer.TopUILayer, true);
				    OKButton.gameObject.SetActive(false);
				}
				OKButton.gameObject.SetActive(true);
			}
			// The scene manager is told last, after the OK button is already visible.
			CombatSceneManager combatSceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
			if (combatSceneManager != null)
			{
				combatSceneManager.OnFinishDungeonReward();
			}
		}

		public void OnClickUserCommentButton()
		{
			CommentBoardDialog dialog = GamePhaseManager.Instance.GetCommentBoardDialog();
			if (dialog != null)
			{
				CombatSceneManager combatSceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
				// Checks in order: abyss, then guild raid, then raid, falling back to dungeon. A
				// scene that reports both guild raid and raid gets the guildRaid board.
				bool bAbyss = combatSceneManager.IsAbyss();
				if (bAbyss)
				{
					dialog.SetBoard("abyss", GamePhaseManager.Instance.ActiveDungeonCode);
				}
				else if (combatSceneManager.IsGuildRaid())
				{
					dialog.SetBoard("guildRaid", GamePhaseManager.Instance.ActiveDungeonCode);
				}
				else if (combatSceneManager.IsRaid())
				{
					dialog.SetBoard("raid", GamePhaseManager.Instance.ActiveDungeonCode);
				}
				else
				{
					dialog.SetBoard("dungeon", GamePhaseManager.Instance.ActiveDungeonCode);
				}
				dialog.Open();
			}
		}

		public void OnClickStatisticButton()
		{
			// Active and the elapsed time are set before Open, and the member list is filled after
			// it.
			StatisticDialog dialog = GamePhaseManager.Instance.GetStatisticDialog();
			if (dialog != null)
			{
				dialog.Active = true;
				dialog.SetTimeElasped(this.TimeElasped);
				dialog.Open();
				dialog.SetMemberList ();
			}
		}
	}
}
