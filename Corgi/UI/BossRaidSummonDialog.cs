/*
 * Lists each boss raid dungeon from static data as a summon slot, shows the details of the
 * selected one, and starts a summon for the guild, friends or everyone. Open builds or refreshes
 * the slots in OnInit and picks a tab based on guild membership. OnOpenComplete then shows the
 * list and selects the last slot. Selecting a slot stores its summon info in RaidManager, and the
 * summon, soul stone and upgrade-check paths all read it from there afterwards. The summon button
 * writes the tab's raid type into that shared info and hands off to the party select popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class BossRaidSummonDialog : DialogBase
    {
		/// <summary>
		/// The selected tab decides the bossRaidType string that ClickSummonButton writes.
		/// </summary>
		public enum eTabMenu {
			eTab_Guild, 
			eTab_Friend,
			eTab_All,
		}

		[SerializeField]
		private GameObject m_goGroupBossInfo;
		[SerializeField]
		public UISprite m_spRaidBossPic;
		[SerializeField]
		public UILabel m_lbRaidPartyDesc;
		[SerializeField]
		public UILabel m_lbRaidRequireDesc;
		[SerializeField]
		public UILabel m_lbRaidBossHpText;
		[SerializeField]
		public UISprite	m_lbRaidBossHpBar;
		[SerializeField]
		public UILabel	m_lbRaidBossName;
		[SerializeField]
		public UILabel m_lbRaidCostStamina;
		[SerializeField]
		public UILabel m_lbRaidRemainTime;
		[SerializeField]
		public UIButton m_btnSoulStone;
		[SerializeField]
		public UISprite m_spSoulStoneIcon;
		[SerializeField]
		public UISprite m_spCanUpgradeSoulStone;
		[SerializeField]
		public UILabel m_lbLevel;
		[SerializeField]
		public BossRaidSummonSlot m_prefabBossRaidSummonSlot;
		[SerializeField]
		private UIScrollView m_scrollView;
		[SerializeField]
		private UITable m_table;

		[SerializeField]
		private UIButton m_guildButton;

		[SerializeField]
		public UILabel bossInfoLabel;
		[SerializeField]
		private UIButton summonButton;

		[System.Serializable]
		public class TabInfo
		{
			public eTabMenu tabType;
			public GameObject goSelect;
		}


		private eTabMenu m_selectTab;
		[SerializeField]
		private TabInfo[] m_TabInfo = new TabInfo[3];

		
		/// <summary>
		/// Slot instances survive between openings; OnInit reuses them and instantiates new ones
		/// only when there are more dungeons than slots.
		/// </summary>
		private List<BossRaidSummonSlot> m_listBossRaidSummonSlot = new List<BossRaidSummonSlot>();

		private bool CanSummon
		{
			get
			{
				// Evaluated on every read. A config value of -1 falls back to a fixed dungeon
				// code; summoning is allowed only once that dungeon's clear state is "clear".
				long requireDungeonCode = Singleton<CorgiStaticData>.Instance.GetConfig ("BossRaidSummonConditionDungeonCode");

				if(-1 == requireDungeonCode)
				{
					requireDungeonCode = 80010300;
				}
				
				DungeonProcess process = Singleton<Player>.Instance.GetDungeonProcess(requireDungeonCode);
				
				if(null != process && "clear" == process.clearState)
				{
					return true;
				}
				
				return false;
			}
		}

		#region Mecanim
		protected override void Awake()
        {
			CorgiWidgetType = UIWidgetType.BossRaidSummonDialog;
			
			base.Awake();
        }
		#endregion
		
		public override void Open()
		{
			base.Open ();

			OnInit ();

			// Players in a guild start on the guild tab and others on the friend tab; the guild
			// tab button is enabled only for guild members.
			if(Singleton<GuildManager>.Instance.HasGuild)
				onSelectTab(eTabMenu.eTab_Guild);
			else if(!Singleton<GuildManager>.Instance.HasGuild)
				onSelectTab(eTabMenu.eTab_Friend);

			if (null != m_guildButton)
			{
				m_guildButton.isEnabled = Singleton<GuildManager>.Instance.HasGuild;
			}
		}

		protected override void OnOpenComplete ()
		{
			base.OnOpenComplete ();

			// The scroll view hidden by OnInit is shown again only after opening completes. The
			// table is then repositioned and a default slot is chosen.
			if(null != m_scrollView)
			{
				m_scrollView.gameObject.SetActive (true);
				m_scrollView.ResetPosition ();
			}

			if(null != m_table)
			{
				m_table.repositionNow = true;
			}

			OnSelectDefaultBossRaid();
		}

		private void OnInit()
		{
			if(null != m_prefabBossRaidSummonSlot)
			{
				// The template is active while it is cloned, so the clones start active; it is
				// hidden again at the end of OnInit.
				m_prefabBossRaidSummonSlot.gameObject.SetActive (true);
			}

			foreach (BossRaidSummonSlot prefab in m_listBossRaidSummonSlot)
			{
				// Existing slots are cleared first and then refilled by index below.
				prefab.Clear ();
			}

			var bossRaidDungeonInfo = Singleton<CorgiStaticData>.Instance.GetData("bossRaidDungeonInfo");

			if(null == bossRaidDungeonInfo)
				return;

			// Slot i shows dungeon entry i; a dungeon with no status in RaidManager is shown at
			// level 1.
			for(int i = 0; i < bossRaidDungeonInfo.Count; i++)
			{	
				var raidDungeonInfo = (SpecRaidDungeonInfo)bossRaidDungeonInfo[i];
				if(null == raidDungeonInfo)
					continue;

				GameObject slot;
				BossRaidSummonSlot prefab;
				if (m_listBossRaidSummonSlot.Count <= i)
				{
					slot = GameObject.Instantiate (m_prefabBossRaidSummonSlot.gameObject, Vector3.zero, Quaternion.identity) as GameObject;

					if(null != slot)
					{
						if(null != m_table)
						{
							slot.transform.parent = m_table.transform;
							slot.transform.localPosition = Vector3.zero;
							slot.transform.localScale = Vector3.one;
						}

						// 리스트 편성
						prefab = slot.GetComponent<BossRaidSummonSlot>();

						if(null != prefab)
						{
							m_listBossRaidSummonSlot.Add (prefab);
						}
					}
				}

				if(m_listBossRaidSummonSlot.Count <= i)
					continue;
				
				var slot2 = m_listBossRaidSummonSlot[i];

				if(null != m_scrollView && null != slot2)
				{
					var bossRaidInfo = Singleton<RaidManager>.Instance.bossRaidStatusList.GetBossRaidInfo(raidDungeonInfo.code);
					int level = (null == bossRaidInfo) ? 1 : bossRaidInfo.level;
					slot2.SetBossRaidSummonSlot (raidDungeonInfo.code, level, CanSummon);
				}
			}

			if(null != m_scrollView)
			{
				// Hidden until OnOpenComplete; the boss info group stays hidden until a slot is
				// selected.
				m_scrollView.gameObject.SetActive (false);
			}

			if(null != m_prefabBossRaidSummonSlot)
			{
				m_prefabBossRaidSummonSlot.gameObject.SetActive (false);
			}

			if(null != m_goGroupBossInfo)
			{
				m_goGroupBossInfo.SetActive (false);
			}

			if (null != summonButton) {
				// Both the summon button and the info text follow CanSummon, which is read again
				// for each of these.
				summonButton.isEnabled = CanSummon;
			}

			if (null != bossInfoLabel) {
				if (CanSummon) {
					bossInfoLabel.text = GameDataString.GetLabelString ("labelString_BossRaidSummon_5");
				} else {
					string message = GameDataString.GetSystemString ("CannotSummonBossRaid");
					bossInfoLabel.text = message;
				}
			}
		}

		public void OnSelectDefaultBossRaid()
		{
			if(m_listBossRaidSummonSlot.Count > 0)
			{
				// The default is the last slot in the list; an empty list selects nothing.
				int nMaxIndex = m_listBossRaidSummonSlot.Count - 1;

				BossRaidSummonSlot defaultSlot = m_listBossRaidSummonSlot[nMaxIndex];

				if(null != defaultSlot)
				{
					SelectBossRaidSummonSlot( defaultSlot );
				}
			}
		}

		public void ClickSummonButton()
		{
			Debug.Log ("ClickSummonButton");

			// Nothing happens until a slot has been selected.
			if(null == Singleton<RaidManager>.Instance.selectedBossRaidSummonInfo)
				return;

			switch(m_selectTab)
			{
			case eTabMenu.eTab_All:
				Singleton<RaidManager>.Instance.selectedBossRaidSummonInfo.bossRaidType = "all";
				break;
			case eTabMenu.eTab_Guild:
				Singleton<RaidManager>.Instance.selectedBossRaidSummonInfo.bossRaidType = "guild";
				break;
			case eTabMenu.eTab_Friend:
				Singleton<RaidManager>.Instance.selectedBossRaidSummonInfo.bossRaidType = "friend";
				break;
			}



			NewPartySelectPopup raidPartySelectDialog = Singleton<GamePhaseManager>.Instance.GetRaidPartySelectDialog ();
			
			if(null != raidPartySelectDialog)
			{
				raidPartySelectDialog.Active = true;
				// The popup is set to boss raid opening mode and given the player's heroes before
				// it opens.
				raidPartySelectDialog.PartySelectType = NewPartySelectPopup.ePartySelectType.eParty_BossRaidOpen;

				raidPartySelectDialog.LoadMyHeroList(Singleton<Player>.Instance.CharList);
				raidPartySelectDialog.Open ();
			}
		}

		private void onSelectTab(eTabMenu tab)
		{
			m_selectTab = tab;

			if(null != m_TabInfo)
			{
				for(int i = 0; i < m_TabInfo.Length; i++)
				{
					var tabInfo = m_TabInfo[i];
					if(null == tabInfo)
						continue;
					
					if(null != tabInfo.goSelect)
					{
						// Only the matching tab's highlight is shown; every other tab's highlight
						// is hidden.
						tabInfo.goSelect.SetActive (tabInfo.tabType == tab);
					}
				}
			}
		}

		public void TabGuildMember()
		{
			onSelectTab(eTabMenu.eTab_Guild);
		}

		public void TabFriend()
		{
			onSelectTab (eTabMenu.eTab_Friend);
		}

		public void TabAll()
		{
			onSelectTab (eTabMenu.eTab_All);
		}

		public void ClickSoulStone()
		{
			Debug.Log ("ClickSoulStone");

			var soulStoneItem = null as SoulStoneItem;
			// Looks up the player's own soul stone for the selected dungeon; without one, the
			// enhance dialog does not open.
			soulStoneItem = Singleton<Player>.Instance.GetSoulStone(Singleton<RaidManager>.Instance.selectedBossRaidSummonInfo.specRaidDungeonInfo.soulStoneCode );

			if(null == soulStoneItem)
				return;

            SoulStoneEnhanceDialog dlg = Singleton<GamePhaseManager>.Instance.GetSoulStoneEnhanceDialog();
			if (dlg == null)
				return;

			dlg.Active = true;
			dlg.Open ();
			// The item is handed to the dialog after Open.
			dlg.SetSoulEnhance (soulStoneItem);
		}

		/// <summary>
		/// True only when the player owns the stone, its level is below the selected raid's level,
		/// stack info exists for its current level, and the inventory holds at least stackCount
		/// upgrade stones. For example, needing 10 stones while holding 7 gives false.
		/// </summary>
		private bool CheckSoulStoneUpgrade()
		{
			SoulStoneItem soulStoneItem = null;
			soulStoneItem = Singleton<Player>.Instance.GetSoulStone(Singleton<RaidManager>.Instance.selectedBossRaidSummonInfo.specRaidDungeonInfo.soulStoneCode);
			
			if(null == soulStoneItem)
				return false;


			if( soulStoneItem.CurLevel >= Singleton<RaidManager>.Instance.selectedBossRaidSummonInfo.level )
				return false;

			var info = CorgiLogicHelper.GetSoulStoneStackInfo(soulStoneItem.CurLevel);
			if(null == info)
				return false;

			int _stackCount = info.stackCount;
			
			int _count = Singleton<Player>.Instance.Inventory.GetInventoryItemCount(InventoryItemType.SoulStoneUpgradeStone);
			if(_stackCount > _count)
				return false;
			
			return true;
		}

		public void SelectBossRaidSummonSlot( BossRaidSummonSlot slot )
		{
			if(null == slot)
			{
				return;
			}

			if(null == m_listBossRaidSummonSlot)
			{
				return;
			}
			
			var bossRaidSummonInfo = slot.bossRaidSummonInfo;
			if(null== bossRaidSummonInfo)
				return;

			// The selection is stored before the stage and dungeon checks. It therefore changes
			// even when those checks return early and leave the details unchanged.
			Singleton<RaidManager>.Instance.selectedBossRaidSummonInfo = bossRaidSummonInfo;

			var specStageInfo = bossRaidSummonInfo.specStageInfo;

			if(null == specStageInfo)
				return;

			var raidDungeonInfo = bossRaidSummonInfo.specRaidDungeonInfo;

			if(null == raidDungeonInfo)
				return;


			for(int i = 0; i < m_listBossRaidSummonSlot.Count; i++)
			{
				BossRaidSummonSlot prefab = m_listBossRaidSummonSlot[i];
				if(null == prefab)
				{
					continue;
				}
				
				// Flags the passed slot as selected and clears the flag on every other slot.
				prefab.bossRaidSelect = (prefab == slot);
			}
			
			// A fresh item loaded from the code supplies the icon, even when the player owns no
			// such stone.
			SoulStoneItem soulStoneItem = new SoulStoneItem();
			if (soulStoneItem.Load (raidDungeonInfo.soulStoneCode)) {
				var iconName = soulStoneItem.IconName;

				if (null != m_spSoulStoneIcon) {
					bool setResult = Singleton<UIAtlasManager>.Instance.SetIconSprite (m_spSoulStoneIcon, iconName);
				}

				if(null != m_btnSoulStone)
				{
					//!! 레이드가 열려있지 않으면 소울 스톤을 착용시킬 수 없다.
					var bossRaidInfo = Singleton<RaidManager>.Instance.bossRaidStatusList.GetBossRaidInfo( raidDungeonInfo.code );

					// The soul stone button is enabled only when the raid has a status entry and
					// the inventory holds at least one item with the stone's code.
					if(null != bossRaidInfo)
					{
						var inventoryItems = Singleton<Player>.Instance.Inventory.FindItems(raidDungeonInfo.soulStoneCode);
						
						bool hadSoulStone = false;
						if(null != inventoryItems && inventoryItems.Length > 0)
						{
							hadSoulStone = true;
						}
						
						m_btnSoulStone.isEnabled = hadSoulStone;
					}
					else
					{
						m_btnSoulStone.isEnabled = false;
					}

					if(!string.IsNullOrEmpty(iconName))
					{
						// The button sprite uses the icon name in lower case, or no sprite when
						// the icon name is empty.
						m_btnSoulStone.normalSprite = iconName.ToLower();
					}
					else
					{
						m_btnSoulStone.normalSprite = null;
					}
				}
			}

			if(null != m_spCanUpgradeSoulStone)
			{
				bool canUpgrade = CheckSoulStoneUpgrade();
				m_spCanUpgradeSoulStone.gameObject.SetActive (canUpgrade);
			}

			if(m_lbRaidBossName != null)
			{
				m_lbRaidBossName.text = raidDungeonInfo.Name;
			}
			
			if(m_spRaidBossPic != null)
			{
				m_spRaidBossPic.spriteName = raidDungeonInfo.bossIcon;

				Singleton<UIAtlasManager>.Instance.SetUISprite (m_spRaidBossPic, CorgiConst.UNIT_PORTRAIT, raidDungeonInfo.bossIcon);
			}

			if (m_lbRaidRemainTime != null) {
				// Uses integer division by 60, so a durationTime of 150 shows 2.
				m_lbRaidRemainTime.text = CorgiString.Format (GameDataString.GetString ("RaidDurationTime"), raidDungeonInfo.durationTime / 60);
			}

			if(null != m_lbRaidRequireDesc)
			{
				string maxMemberString = CorgiString.Format(GameDataString.GetString("BossRaidMaxMember"), raidDungeonInfo.reqPersonnel);

				m_lbRaidRequireDesc.text = CorgiString.Format("{0}, CS {1}", maxMemberString, specStageInfo.reqCS);
			}

			List<SpecUnitInfo> raidMonsterList = new List<SpecUnitInfo>();
			
			// Monster codes with no unitInfo entry are skipped and add nothing to the HP total.
			for(int i = 0; i < specStageInfo.monsters.Count; i++)
			{
				SpecUnitInfo unitData = (SpecUnitInfo)Singleton<CorgiStaticData>.Instance.GetData("unitInfo", specStageInfo.monsters[i]);
				if(null == unitData)
				{
					continue;
				}
				
				raidMonsterList.Add(unitData);
			}
			
			if(raidMonsterList == null)
			{
				Debug.LogError("raidMonsterList == null");
				return;
			}

			// hp
			int totalHp = 0;
			foreach(SpecUnitInfo unit in raidMonsterList) {
				totalHp += unit.hp;
			}
			
			if(null != m_lbRaidBossHpText)
			{
				// Shows the summed HP as both current and maximum; for example, monsters with 1000
				// and 500 HP show 1500/1500.
				m_lbRaidBossHpText.text = CorgiString.Format("{0}/{1}", totalHp, totalHp);
			}	

			if(null != m_lbLevel)
			{
				string levelText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "lvText");
				m_lbLevel.text = CorgiString.Format("{0}.{1}", levelText, bossRaidSummonInfo.level);
			}

			if(null != m_goGroupBossInfo)
			{
				// The info group is shown only after every field has been filled for this slot.
				m_goGroupBossInfo.SetActive (true);
			}
		}
    }
}
