/*
 * Shows the guild raid groups as a swipeable row of banners and, below them, the dungeon slots and
 * a status line for the selected group. Awake builds one RaidTextureInfo per spec group code,
 * wires the paging callbacks and subscribes to chat system messages. Init waits briefly, picks the
 * group of the current raid and calls SetDungeonGroup. SetDungeonGroup wraps CurIndex, centers the
 * banner and fills the group labels. On first use it requests the raid list, whose callback sets
 * IsInit and builds the list; later calls rebuild straight away from GuildRaidManager.listRaid.
 * IsDrag blocks button paging until a slide finishes.
 */
using Corgi.Spec;
using Corgi.GameLogic;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class GuildRaidDialog : DialogBase
	{ 
		public UICenterOnChildEx	centerOnChild;
		public GameObject           groupTexturePrefab;
		public GameObject			groupGridRoot;
		public UILabel				groupLabel;
		public UILabel				groupStatusLabel;

		public UILabel				groupTier;
		public UISprite				groupTokenSprite;


		public DotIndicator         dotIndicator;

		public GameObject			raidPrefab;
		public GameObject			raidFinPrefab;
		public GameObject			gridRoot;
		public GuildRaidDetailPopup detailPopup;
		public UIScrollView			scrollView;
		public UITable				uiTable;

		/// <summary>
		/// Spec group currently shown. SetDungeonGroup sets it and SetDungeonList reads it, so a
		/// list rebuild needs SetDungeonGroup to have run first.
		/// </summary>
		private SpecGuildRaidGroup _group;
		// =======================================================================
		// private data
		// =======================================================================
		private int CurIndex;

		/// <summary>
		/// Stays false until the first raid list callback arrives. Close clears it, so reopening
		/// the dialog requests the list again.
		/// </summary>
		private bool IsInit;

		/// <summary>
		/// Alternates so that only every other finish event triggers a Recenter. The finish that
		/// follows a Recenter started here is consumed without recentering again.
		/// </summary>
		private bool _finishedSlide;

		/// <summary>
		/// Set by paging and cleared in OnFinishSlide. While it is set, the next and previous
		/// buttons do nothing.
		/// </summary>
		private bool IsDrag;
		public List<RaidTextureInfo> groupList = new List<RaidTextureInfo>(); 
		/// <summary>
		/// True when every listRaid record of the selected group is eCompleteEnd and the record
		/// count equals the group's dungeon count. CheckGroupStatus then shows the completed text
		/// instead of the timer.
		/// </summary>
		public bool IsClear = true;
		// =======================================================================
		// function                                                     
		// =======================================================================
		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.GuildRaidPopup; 
			// Removed only in OnDestroy, so the handler also runs after Close while the object
			// still exists.
			GuildRaidManager.H_OnCallbackChatingSystemMessage += OnCallbackChatingSystemMessage;
			if (centerOnChild != null)
			{
				// All three page events go to the same handler, which reads the newly centered
				// transform rather than the paging direction.
				centerOnChild.onPrevPage = OnChangeGroup;
				centerOnChild.onNextPage = OnChangeGroup;
				centerOnChild.onChangePage = OnChangeGroup;
				centerOnChild.onFinished = OnFinishSlide;
			}

			InitDungeonGroup();

			base.Awake();
		}

		protected override void Start() { base.Start(); }
		public override void Close()
		{
			// Destroys the slot children and clears IsInit, so the next open fetches a fresh list
			// before building slots.
			ResetRoot();
			IsInit = false;
			base.Close();
		}

		void OnDestroy()
		{
			GuildRaidManager.H_OnCallbackChatingSystemMessage -= OnCallbackChatingSystemMessage;
		}

		private void OnCallbackChatingSystemMessage(ChatingSystemMessage i_csm)
		{
			// Only raid start, end and give-up messages trigger a rebuild, and the rebuild uses
			// the manager's current listRaid without sending a new request.
			switch (i_csm.chatingSystemMessageType)
			{
				case eChatingSystemMessageType.GuildChatStartRaid:
				case eChatingSystemMessageType.GuildChatEndRaid:
				case eChatingSystemMessageType.GuildChatGiveupRaid:
				SetDungeonList();
				break;
			}
		}

		public IEnumerator Init()
		{
			yield return new WaitForSeconds(0.2f);
			if (dotIndicator != null)
			{
				dotIndicator.MaxCount = GuildRaidManager.Instance.GetSpecGuildRaidGroupCodes().Length;
				dotIndicator.Current = CurIndex;
			}

			// Runs before SetDungeonGroup, so the first group shown is the one of the current
			// raid. Without a current raid, CurIndex keeps its old value, which is 0 on first
			// open.
			SetCurrentGroup();
			SetDungeonGroup();

		}

		// 1. Set dungeon group info with spec
		private void InitDungeonGroup()
		{
			var GroupCodes = GuildRaidManager.Instance.GetSpecGuildRaidGroupCodes();
			// With no codes the method returns early, leaving groupList and the dot indicator
			// untouched.
			if (GroupCodes == null) { return;}
			groupList.Clear();


			RaidTextureInfo info = null;
			for(int i =0; i< GroupCodes.Length; i++)
			{
				info = NGUITools.AddChild(groupGridRoot, groupTexturePrefab).GetComponent<RaidTextureInfo>();
				info.gameObject.SetActive(true);

				// The index i stored on each banner is what OnChangeGroup and SetCurGroupTexture
				// compare with CurIndex.
				info.SetGroup(GuildRaidManager.Instance.GetSpecGuildRaidGroup(GroupCodes[i]), i);


				groupList.Add(info);
			}
			dotIndicator.MaxCount = groupList.Count;
			dotIndicator.Current = 0;
			groupGridRoot.GetComponent<UIGrid>().repositionNow = true;
		}

		void OnChangeGroup(GameObject centeredObject, Transform closet)
		{
			IsDrag = true;
			// Uses the closest transform, not centeredObject, to find the banner that became
			// current.
			GameObject cur = closet.gameObject;

			RaidTextureInfo curInfo = cur.GetComponent<RaidTextureInfo>();
			if(curInfo == null) { return; }

			// A swipe that lands on the same group returns without refreshing. IsDrag stays set
			// until OnFinishSlide clears it.
			if(CurIndex == curInfo.Index){ return; }

			CurIndex = curInfo.Index;
			SetDungeonGroup();
		}

		void OnFinishSlide()
		{
			IsDrag = false;
			if (_finishedSlide)
			{
				_finishedSlide = false;
				return;
			}

			if (centerOnChild != null)
			{
				centerOnChild.Recenter();
				_finishedSlide = true;
			}
		}

		void SetCurrentGroup()
		{
			// Scans all codes for the current raid's group code. If none matches, CurIndex is left
			// as it was.
			if (GuildRaidManager.Instance.GetCurrrentGuildRaidInfo() == null) { return; }

			var GroupCodes = GuildRaidManager.Instance.GetSpecGuildRaidGroupCodes();
			if (GroupCodes.Length == 0) { return; }

			for (int i = 0; i < GroupCodes.Length; i++)
			{
				if (GroupCodes[i] == GuildRaidManager.Instance.GetCurrrentGuildRaidInfo().raidGroupCode) 
					CurIndex = i;
			}
		}
		public void OnClickNextGroup()
		{
			if (IsDrag) { return; }
			IsDrag = true;

			// For example, with 3 groups and CurIndex at 2, next gives 3, which SetDungeonGroup
			// wraps to 0; previous from 0 gives -1, which wraps to 2.
			CurIndex++;
			SetDungeonGroup();
		}

		public void OnClickPrevGroup()
		{
			if(IsDrag) { return; }

			IsDrag = true;
			CurIndex--;
			SetDungeonGroup();
		}

		public void SetDungeonGroup()
		{
			var GroupCodes = GuildRaidManager.Instance.GetSpecGuildRaidGroupCodes();
			if (GroupCodes.Length == 0) { return; }
			// Wrapping makes the banner row circular.
			if (CurIndex < 0) { CurIndex = GroupCodes.Length - 1; }
			else if (CurIndex >= GroupCodes.Length) { CurIndex = 0; }

			_group = GuildRaidManager.Instance.GetSpecGuildRaidGroup(GroupCodes[CurIndex]);

			SetCurGroupTexture();
	
			SetDungeonGroupInfo(_group);

			// Reset here; SetDungeonList recomputes it. A group with no dungeons never enters that
			// loop, so it stays true for such a group.
			IsClear = true;
			// The first call goes through the server request, and its callback builds the list.
			// Later calls build it immediately.
			if (!IsInit)
			{
				RequestInit();
			}
			else { SetDungeonList();}
		}

		// wait for finish moving to UICenterOnChild then Disable.
		void DisableTermUICenterOnChild()
		{
			// Runs 0.5 s after SetCurGroupTexture. It turns off each banner's own UICenterOnChild
			// and gives centering back to the dialog-level component, which is then recentered.
			for(int i =0; i< groupList.Count; i++)
			{
				if(groupList[i] != null)
				{
					var CenterOnChildTemp = groupList[i].GetComponent<UICenterOnChild>();
					if(null != CenterOnChildTemp)
					{
						CenterOnChildTemp.enabled = false;
					}
				}
			}

			if (centerOnChild != null) 
			{	
				// reset center on group texture - move
				centerOnChild.enabled = true;
				centerOnChild.Recenter();
			}
		}

		public void SetCurGroupTexture()
		{
			if (centerOnChild != null)
			{
				// Turned off so that only the selected banner's own centering moves the row.
				// DisableTermUICenterOnChild turns it back on later.
				centerOnChild.enabled = false;
			}

			UICenterOnChild cenOnChild = null;
			for (int i = 0; i < groupList.Count; i++)
			{
				if(groupList[i] == null) { continue; }

				// This local hides the field of the same name, so the assignments below affect
				// only the banner components.
				UICenterOnChild centerOnChild = groupList[i].GetComponent<UICenterOnChild>();
				if(centerOnChild != null)
				{
					centerOnChild.enabled = false;
				}

				if(CurIndex == groupList[i].Index)
				{
					cenOnChild = centerOnChild;
				}
			}

			if(cenOnChild != null)	
			{
				cenOnChild.enabled = true;
				cenOnChild.Recenter();
				cenOnChild.gameObject.SetActive(false);
				cenOnChild.gameObject.SetActive(true);

				var groupTextureInfo = cenOnChild.transform.GetComponent<RaidTextureInfo>();
				if(groupTextureInfo != null)
				{
					groupTextureInfo.SetGroupBanner();
				}
			}

			dotIndicator.Current = CurIndex;
			
			// Invoke finds the method by its name string, so renaming DisableTermUICenterOnChild
			// would quietly stop the handoff.
			Invoke("DisableTermUICenterOnChild", 0.5f);
		}

		// 3. 현재 선택된 공대그룹 상태 하단 라벨에 표시
		void CheckGroupStatus()
		{
			// The status text comes from the manager's current raid, whichever group is on screen.
			var tempInfo = GuildRaidManager.Instance.GetCurrrentGuildRaidInfo();

			if (tempInfo != null)
			{
				string strkKey = string.Empty;

				bool isDeclareRemainTime = false;

				// Completed or failed raids show the waiting text, which is replaced by the
				// completed text when IsClear holds.
				if (tempInfo.state == GuildRaidInfo.eState.eCompleteEnd ||
					tempInfo.state == GuildRaidInfo.eState.eFail)
				{
					groupStatusLabel.text = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "WatingRaid");//"공격대 참여대기 중";
					if(IsClear)
					{
						groupStatusLabel.text = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "raidCompleted");//"토벌 성공";
					}
					return;
				}
				else if (tempInfo.state == GuildRaidInfo.eState.eProgress)
				{
					// For any state not listed in these branches, strkKey stays empty.
					strkKey = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "finishRemainTime");//"남은 공략제한 시간{0}";
				}
				else if (tempInfo.state == GuildRaidInfo.eState.eKillMonster)
				{
					strkKey = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "declareRemainTime");//"남은 보상 선포시간{0}";
					isDeclareRemainTime = true;
				}

				var dtNow = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
				var dtEnd = CorgiTime.ConvertToDatetime(tempInfo.endTimestamp);

				TimeSpan timespan = dtEnd - dtNow;
				// Only the Hours and Minutes parts are used. For example, 1 h 25 min left gives
				// "01:25", while 25 h 30 min also gives "01:30" because the day part is dropped.
				var strRemainTime = CorgiString.Format("{0:D2}:{1:D2}", timespan.Hours, timespan.Minutes);

				groupStatusLabel.text = CorgiString.Format(strkKey, strRemainTime);

				if (IsClear)
				{
					groupStatusLabel.text = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "raidCompleted");//"토벌 성공";
				}
			}
			else
			{
				groupStatusLabel.text = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "WatingRaid");//"공격대 참여대기 중";
			}
		}


		private void RequestInit()
		{
			// The callback ignores its resultCode and list arguments and reads
			// GuildRaidManager.listRaid instead.
			GuildRaidManager.Instance.RequestGuildRaidList(OnCallbackGuildRaidList);
		}

		/// 공격대 던전 리스트 표시
		public void OnCallbackGuildRaidList(CodeType resultCode, List<GuildRaidInfo> listRaid)
		{
			 IsInit = true;
			SetDungeonList();
		}

		private void SetDungeonGroupInfo(SpecGuildRaidGroup group)
		{
			// Builds the string-table key "guildRaidGroup_name_" followed by the group code.
			var strGropupNameKey = CorgiString.Format("{0}_name_{1}", "guildRaidGroup", group.code);
			var strGroupName = CorgiStaticStringData.Instance.GetString(LangStringType.guildRaidGroup, strGropupNameKey);//"전대미문 공략전";
			groupLabel.text = strGroupName;
			var tokenClass = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "tokenClass");//"토큰 클래스 {0} 필수 획득";
			if (groupTier != null)
			{
				// A tier of 0 hides both the tier label and the token sprite below.
				if (group.tier == 0) { groupTier.gameObject.SetActive(false); }
				else
				{
					groupTier.gameObject.SetActive(true);
					groupTier.text = CorgiString.Format(tokenClass, group.tier);
				}
			}


			if (groupTokenSprite != null)
			{
				if (group.tier == 0) { groupTokenSprite.gameObject.SetActive(false); }
				else
				{
					groupTokenSprite.gameObject.SetActive(true);
					UIAtlasManager.Instance.SetIconSprite(groupTokenSprite, group.tierIcon);
				}
			}
		}

		// 2. 공대던전 던전 리스트 표시
		public void SetDungeonList()
		{
			// The slots are rebuilt from scratch on every call, so the old children are destroyed
			// first.
			ResetRoot();

			SpecGuildRaidDungeon dungeon = null;
			SlotItemGuildRaidDungeon slot = null; 

			for (int i = 0; i < _group.dungeon.Count; i++)
			{
				dungeon = GuildRaidManager.Instance.GetSpecGuildRaidDungeon(_group.dungeon[i]);
				if (dungeon == null) { continue; }
				// When the manager has no record for a dungeon, a plain slot is added with
				// eUnknown state.
				if (!SetDungeonState(_group, dungeon, i))
				{
					slot = NGUITools.AddChild(gridRoot, raidPrefab).GetComponent<SlotItemGuildRaidDungeon>();
					slot.gameObject.SetActive(true);
					slot.Owner = this;

					slot.SetDungeon(dungeon, _group, GuildRaidInfo.eState.eUnknown, i);					
				}

				// This gives the same result on every iteration; only its final value matters.
				IsClear = CheckCompleteGroup(_group);
			}

			if(scrollView != null) { scrollView.ResetPosition(); }
			if (uiTable != null) { uiTable.Reposition(); }

			CheckGroupStatus();
			GuildMainPanel.instance.SetMyGuild();
		}

		/// <summary>
		/// For example, a group of 3 dungeons with 2 completed records counts 2, not 3, so this
		/// returns false. The group counts as complete only when 3 records all have eCompleteEnd.
		/// </summary>
		bool CheckCompleteGroup(SpecGuildRaidGroup group)
		{
			bool isComplete = true;
			int dungeonCount = 0;
			for(int i =0; i< GuildRaidManager.Instance.listRaid.Count; i++)
			{
				if (GuildRaidManager.Instance.listRaid[i].raidGroupCode == group.code)
				{
					if (GuildRaidManager.Instance.listRaid[i].state != GuildRaidInfo.eState.eCompleteEnd){ isComplete = false;}	
					dungeonCount++;
				}
			}

			if (dungeonCount == group.dungeon.Count)
			{
				if(isComplete){ return true;}
			}		
			return false;
		}

		/// <summary>
		/// The first listRaid record matching both the group and the dungeon decides the slot.
		/// Records in eKillMonster or eCompleteEnd get the finished prefab.
		/// </summary>
		private bool SetDungeonState(SpecGuildRaidGroup group, SpecGuildRaidDungeon dungeon, int index)
		{

			SlotItemGuildRaidDungeon slot = null; 
			for(int i = 0; i < GuildRaidManager.Instance.listRaid.Count; i++)
			{
				if (GuildRaidManager.Instance.listRaid[i].raidGroupCode == group.code && 
					GuildRaidManager.Instance.listRaid[i].raidDungeonCode == dungeon.code)
				{
					
					if (GuildRaidManager.Instance.listRaid[i].state == GuildRaidInfo.eState.eKillMonster || GuildRaidManager.Instance.listRaid[i].state == GuildRaidInfo.eState.eCompleteEnd)
					{
						slot = NGUITools.AddChild(gridRoot, raidFinPrefab).GetComponent<SlotItemGuildRaidDungeon>();
					}
					else
					{
						slot = NGUITools.AddChild(gridRoot, raidPrefab).GetComponent<SlotItemGuildRaidDungeon>();
					}
					
					slot.gameObject.SetActive(true);
					slot.Owner = this;

					slot.SetDungeon(dungeon, group, GuildRaidManager.Instance.listRaid[i].state, index, GuildRaidManager.Instance.listRaid[i]);

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The counter i never advances and child 0 is taken on every pass. The loop ends only
		/// because NGUITools.Destroy detaches each child from gridRoot.
		/// </summary>
		private void ResetRoot()
		{
			Transform trChild = null;

			for (int i=0; i < gridRoot.transform.childCount; )
			{
				trChild = gridRoot.transform.GetChild(0);
				if (trChild == null) { continue; }

				if (trChild.gameObject == null) { continue; }

				NGUITools.Destroy(trChild.gameObject);

				trChild = null;
			}
		}
	}
}
