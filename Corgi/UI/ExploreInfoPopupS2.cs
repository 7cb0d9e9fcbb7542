/*
 * Runs the season-two exploration info popup. It finds the player's character that is exploring
 * the cached explore code, then sends a cancel, finish or instant-finish request for that
 * exploration and updates the popup and world map when the server answers. Each request wraps its
 * call in an S2 protocol object, and each callback returns early unless the request succeeded. On
 * success the callbacks stop the ProcessExploreTime invoke, unregister the exploration push
 * notification, clear the dungeon's world map flags and gauge, and refresh the dungeon list and
 * explore select dialog. The reward path also starts a coroutine that fills up to ten reusable
 * reward slots from the server's item changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi;
using Corgi.UI;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class ExploreInfoPopupS2 : ExploreInfoPopup
    {
		/// <summary>
		/// Ten reward slots are created under exploreRewardRoot the first time the reward effect
		/// runs. They are then reset and reused on each later reward.
		/// </summary>
		private ExploreRewardSlot [] m_aRewarwSlots;

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.ExploreInfoDialogS2;
			base.Awake();
		}

		protected override void ExploreCancel()
		{
			var charList = Player.Instance.CharList;
			var exploreCode = cachedExplorerCode.ToString();
			// Only characters with an ExploreId count. The first one whose dungeon group code and
			// group type string both match the cached values supplies the id. If none match, no
			// request is sent.
			foreach( var character in charList )
			{
				if( null == character.ExploreId )
					continue;
				
				if( character.ExploreDungeonGroupCode == cachedDungeonGroupCode && exploreCode.Equals( character.ExploreDungeonGroupType ) )
				{
					RequestExploreCancel( character.ExploreId );
					break;
				}
			}	
		}

		protected override void RequestExploreCancel(string exploreId)
		{
			CorgiClient.Instance.Request(new ExploreCancelS2(exploreId, OnExploreCancelCallback));
		}

		private void OnExploreCancelCallback(CorgiRequest req)
		{
			if (req.IsOk == false)
			{
				return;
			}

			// The world map may not be built in the current scene, so flag cleanup runs only when
			// the builder exists and has finished initialising.
			if( null != MonoSingleton<WorldmapBuilder>.instance && WorldmapBuilder.IsInit )
			{
				WorldmapDungeonFlag dungeonFlag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag( cachedDungeonGroupCode );
				if( null != dungeonFlag )
				{
					dungeonFlag.ResetAllExploreFlag();
					dungeonFlag.SetExploreTimeGauge( 0.0f );
				}
			}

			Singleton<CorgiHiveHelper>.Instance.UnRegisterPushDungeonExplore( cachedExplorerCode );

			// Stops the countdown scheduled by name on this component before Reset clears the
			// popup state.
			CancelInvoke("ProcessExploreTime");
			Reset();

			Close();

			// An ActiveDungeonGroupCode of -1 means no dungeon group is active, so the lists
			// refresh only otherwise. The cast yields null when the scene manager is not a
			// NewWorldmapSceneManager.
			if (Singleton<GamePhaseManager>.Instance.ActiveDungeonGroupCode != -1) {
				var sceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager () as NewWorldmapSceneManager;
				if (sceneManager != null) {
					sceneManager.UpdateDungeonGroupUI ();
					sceneManager.dugeonListPanelS2.UpdateExplore();
				}
			}

			var exploreSelectDialog = Singleton<GamePhaseManager>.Instance.GetExploreSelectDialog ();
			if( null != exploreSelectDialog )
			{
				exploreSelectDialog.Refresh();
			}
		}

		public override void OnClickExploreRewardButton()
		{
			var charList = Player.Instance.CharList;
			foreach (var character in charList)
			{
				if( null == character.ExploreId )
					continue;
				
				// Unlike the cancel search, this match compares only the group type string, not
				// the dungeon group code.
				if (character.ExploreDungeonGroupType == cachedExplorerCode.ToString())
				{
					RequestExploreDone( character.ExploreId );
					break;
				}
			}			
		}

		protected override void RequestExploreDone(string exploreId)
		{
			CorgiClient.Instance.Request(new ExploreDoneS2(exploreId, OnExploreRewardCallback));
		}

		private void OnExploreRewardCallback(CorgiRequest req)
		{
			if (req.IsOk == false)
			{
				return;
			}

			SoundHelper.PlayUISound( "sound_ui_explore_reward" );

			Singleton<CorgiHiveHelper>.Instance.UnRegisterPushDungeonExplore( cachedExplorerCode );

			PGSHelper.CheckPGS_ExploreDone();

			if( null != MonoSingleton<WorldmapBuilder>.instance && WorldmapBuilder.IsInit )
			{
				WorldmapDungeonFlag dungeonFlag = MonoSingleton<WorldmapBuilder>.instance.GetDungeonFlag( cachedDungeonGroupCode );
				if( null != dungeonFlag )
				{
					// The completion effect is removed before the flags are reset.
					MonoSingleton<WorldmapBuilder>.instance.DeleteFxExploreComplete( dungeonFlag );
					dungeonFlag.ResetAllExploreFlag();
					dungeonFlag.SetExploreTimeGauge( 0.0f );
				}
			}

			CancelInvoke("ProcessExploreTime");
			Reset();

			// Switches the popup to its reward view: the OK button replaces the reward button, the
			// in-progress and done groups are hidden, and the reward group is shown.
			buttonExploreReward.gameObject.SetActive(false);
			buttonOk.gameObject.SetActive(true);

			foreach (var ob in visibleExploreDoneList)
			{
				ob.SetActive(false);
			}
			foreach (var ob in visibleExploreList)
			{
				ob.SetActive(false);
			}
			
			foreach (var ob in visibleExploreRewardList)
			{
				ob.SetActive(true);
			}
            // The coroutine is started by name so it can stop itself by the same name. The request
            // object carries the parsed resources, item changes and per-character experience.
            var exploreDone = req as ExploreDoneS2;
            StartCoroutine("ProcessExploreRewardFxS2", exploreDone);

			if (Singleton<GamePhaseManager>.Instance.ActiveDungeonGroupCode != -1) {
				var sceneManager = Singleton<GamePhaseManager> .Instance.GetSceneManager () as NewWorldmapSceneManager;
				if (sceneManager != null) {
					sceneManager.UpdateDungeonGroupUI ();
					sceneManager.dugeonListPanelS2.UpdateExplore();
				}
			}

			var exploreSelectDialog = Singleton<GamePhaseManager>.Instance.GetExploreSelectDialog ();
			if( null != exploreSelectDialog )
			{
				exploreSelectDialog.Refresh();
			}
			
			// Guild contribution mission progress is reloaded from the response's result node.
			Singleton<GuildManager>.Instance.guildContributeMissions.Load( req.Response[ "result" ] );
		}

		protected override void ConfirmFastDoneHandler(DialogAnswerType type)
		{
			if (type == DialogAnswerType.Yes)
			{
				// exploreId stays null when no exploring character matches, and then no request is
				// sent.
				string exploreId = null;
				var charList = Player.Instance.CharList;
				foreach (var character in charList)
				{
					if( null == character.ExploreId )
						continue;
					
					if (character.ExploreDungeonGroupType == cachedExplorerCode.ToString())
					{
						exploreId = character.ExploreId;
						break;
					}
				}

				if (exploreId != null)
				{
					RequestExploreFastDone( exploreId );
				}
			}
		}

		protected override void RequestExploreFastDone(string exploreId)
		{
			CorgiClient.Instance.Request(new ExploreFastDoneS2(exploreId, OnExploreFastDoneCallback));
		}

		private void OnExploreFastDoneCallback(CorgiRequest req)
		{
			if (req.IsOk == false)
			{
				return;
			}
			
			// After a fast finish the popup stays open in the done state. The reward button is
			// shown and cancel and OK are hidden, so the player claims through
			// OnClickExploreRewardButton.
			CancelInvoke("ProcessExploreTime");

			Singleton<CorgiHiveHelper>.Instance.UnRegisterPushDungeonExplore( cachedExplorerCode );

			foreach (var ob in visibleExploreList)
			{
				ob.SetActive(false);
			}
			foreach (var ob in visibleExploreRewardList)
			{
				ob.SetActive(false);
			}
			foreach (var ob in visibleExploreDoneList)
			{
				ob.SetActive(true);
			}
			
			buttonExploreCancel.gameObject.SetActive(false);
			buttonOk.gameObject.SetActive(false);
			buttonExploreReward.gameObject.SetActive(true);

			labelTitle.text = GameDataString.GetString("ExploreTitleDone");

			if (Singleton<GamePhaseManager>.Instance.ActiveDungeonGroupCode != -1) {
				var sceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager () as NewWorldmapSceneManager;
				if (sceneManager != null) {
					sceneManager.UpdateDungeonGroupUI ();
					sceneManager.dugeonListPanelS2.UpdateExplore();
				}
			}
		}

		protected System.Collections.IEnumerator ProcessExploreRewardFxS2(ExploreDoneS2 exploreDone)
		{
			// With no request data or no reward root there is nothing to show. This exit happens
			// before input is blocked.
			if (exploreDone == null || exploreRewardRoot == null)
			{
				StopCoroutine("ProcessExploreRewardFxS2");
				yield break;
			}

			// UI input stays blocked while the slots are filled and is released at the end.
			UICamera.InputStopping = true;

			ResourceResult resourceResult = exploreDone.ResourceResult;
			ItemChanges itemChanges = exploreDone.ItemChanges;
			var charRewards = exploreDone.CharRewards;

			// exp ends as the ExpDelta of the last slot in charSlotList that matched a reward, or
			// 0 when none match. For example, deltas of 120 then 80 give 80. Each matching slot
			// still gets its own delta.
			var exp = 0;
			foreach (var slot in charSlotList)
			{
				foreach (var expResult in charRewards)
				{
					if (slot.CharacterId == expResult.CharacterId)
					{
						slot.SetAddExp(expResult.ExpDelta);

						exp = expResult.ExpDelta;
						break;
					}
				}
			}

			// The label shows that experience value together with the gold delta.
			labelRewardGold.text = CorgiString.Format(CorgiStaticStringData.Instance.GetLabelString("ExploreSelectDialog12"), exp, resourceResult.GoldDelta.ToString());

			// Slots are created only once. Later runs reset the existing ten so earlier rewards do
			// not remain.
			if (exploreRewardRoot != null && m_aRewarwSlots == null)
			{
				m_aRewarwSlots = new ExploreRewardSlot[10];
				for (int i = 0; i < 10; i++)
				{
					m_aRewarwSlots[i] = NGUITools.AddChild(exploreRewardRoot, exploreSlotPrefab).GetComponent<ExploreRewardSlot> ();
				}
			}

			for( int nIdx = 0; nIdx < m_aRewarwSlots.Length; nIdx++ )
			{
				if( m_aRewarwSlots [nIdx] != null)
				{
					m_aRewarwSlots [nIdx].Reset();
				}
			}


			List <IInventoryItem> skillEquipItemList = new List <IInventoryItem> ();
			List <DropItem> etcItemList = new List <DropItem> ();
			ExploreRewardSlot exploreSlot = null;
			var rewardCount = 0;

			// Skill and equipment items fill slots first, then other drops. Once ten slots are
			// used, further items are skipped, so 8 equipment items and 5 drops show all 8 items
			// and only the first 2 drops. A null slot is skipped without advancing the count.
			if (CorgiLogicHelper.GetMergedItemChangeList (itemChanges, ref skillEquipItemList, ref etcItemList) == true) 
			{
				foreach (var item in skillEquipItemList)
				{
					if( m_aRewarwSlots.Length <= rewardCount )
						continue;
					
					exploreSlot = m_aRewarwSlots[ rewardCount ];
					if( null != exploreSlot)
					{
						exploreSlot.SetReward( item );

						rewardCount ++;
					}
				}

				foreach (var item in etcItemList)
				{
					if( m_aRewarwSlots.Length <= rewardCount )
						continue;

					exploreSlot = m_aRewarwSlots[ rewardCount ];
					if( null != exploreSlot)
					{
						exploreSlot.SetReward( item );

						rewardCount ++;
					}
				}

                // After filling, the NGUI table is told to reposition and the enclosing scroll
                // view returns to its start. If the merge returns false, the slots stay reset and
                // this layout step is skipped.
                UITable table = exploreRewardRoot.GetComponent<UITable>();
                if (null != table)
                {
                    table.repositionNow = true;
                }

                UIScrollView scrollView = exploreRewardRoot.GetComponentInParent<UIScrollView>();
                if (scrollView != null)
                {
                    scrollView.ResetPosition();
                }
			}

			UICamera.InputStopping = false; 
			yield return 0;
		}

        /// <summary>
        /// The dungeon name comes from the normal dungeon group spec, falling back to the heroic
        /// spec. If neither exists, the label is left unchanged.
        /// </summary>
        public void SetExploreInfoS2(long exploreCode, long dungeonGroupCode)
        {
            OnSetExploreInfo( exploreCode, dungeonGroupCode );

			SpecDungeonGroupInfo dungeonGroupInfo = CorgiLogicHelper.GetSpecDungeonGroupInfo(cachedDungeonGroupCode);
			if( null == dungeonGroupInfo )
			{
				dungeonGroupInfo = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(cachedDungeonGroupCode);
				if( null == dungeonGroupInfo )
				{
					return;
				}
			}

            if( null != labelDungeonName )
            {
                labelDungeonName.text = CorgiString.Format("{0}", dungeonGroupInfo.ExploreGroupName );
            }
        }

		/// <summary>
		/// The gem cost is checked before the confirmation appears. The request is sent from
		/// ConfirmFastDoneHandler only after a Yes answer, and the balance is not checked again
		/// there.
		/// </summary>
		public void OnClickExploreFastDoneButton()
		{
            // Returns without any dialog when the dungeon group is in neither spec table, because
            // the confirmation text needs its ExploreGroupName.
            SpecDungeonGroupInfo dungeonGroupInfo = CorgiLogicHelper.GetSpecDungeonGroupInfo(cachedDungeonGroupCode);
            if (null == dungeonGroupInfo)
            {
                dungeonGroupInfo = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(cachedDungeonGroupCode);
                if (null == dungeonGroupInfo)
                {
                    return;
                }
            }

			int gemCost = GetGemCostExploreFastDoneS2(cachedExplorerCode);
			if (Player.Instance.Gem < gemCost) {
				Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI ();
				if (dialog)
					dialog.ShowDialog (GameDataString.GetString ("DialogTextEquipErrorNotEnoughGem"), DialogType.OKOnly);

				return;
			}	

			Dialog dg = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if (null != dg)
			{
                string text = CorgiString.Format (GameDataString.GetString ("ConfirmExploreFastDone"), dungeonGroupInfo.ExploreGroupName);
                dg.ShowDialog(text, DialogType.YesNo, ConfirmFastDoneHandler);
                dg.Title = GameDataString.GetString("ConfirmTitleExploreFastDone");
			}
		}
    }
}
