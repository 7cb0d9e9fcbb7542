/*
 * Fills one row of the raid list from a RaidInfo. It looks up the dungeon spec and the boss units,
 * writes the name, portrait, cost, owner, remaining time and HP, then sets the state text and
 * which buttons show. That choice depends on the raid status, whether it is a boss raid, and
 * whether the local player hosts or has joined it. The raid is kept in cachedRaid, so each click
 * handler acts on the last raid shown. Join hands that raid to RaidManager and opens party
 * selection, detail toggles the owner's overlay, and give-up confirms and then sends a
 * BossRaidGiveup request.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using UnityEngine;
using System;
using Corgi.Spec;

namespace Corgi.UI
{
	public class SlotItemRaidBoss : MonoBehaviour
	{
		[HideInInspector] public RaidListPopup owner;

		public UISprite raidBossPic;
		public UILabel  raidBossName;

		public UILabel raidState;

		public UILabel raidRemainTime;

		public UILabel raidCostStamina;
		public UILabel raidOwnerName;
		public UILabel raidPartyDesc;

		public UILabel  raidRequireDesc;
		public UILabel  raidBossHpText;
		public UISprite raidBossHpBar;

		public UIButton raidJoinButton;
		public UIButton raidGiveupButton;
		public UIButton raidDetailButton;

		public GameObject raidSelect;

		public UILabel raidBossLevelText;

		public UISprite raidBossStateBG;

		public void  SetRaidInfo(RaidInfo raid)
		{
			// The raid is cached before any early return, so the buttons still act on it even if
			// the row is only partly filled; a null raid makes join and give-up do nothing.
			cachedRaid = raid;

			if (raid == null)
				return;

			SpecRaidDungeonInfo raidDungeonInfo = CorgiLogicHelper.GetRaidDungeonInfo(raid.DungeonCode);
			// On a missing spec or boss list the method returns early, and the labels keep
			// whatever the previous call wrote.
			if (raidDungeonInfo == null)
				return;

			List<SpecUnitInfo> monsterInfo = raid.GetRaidBossUnitInfo();
			if (monsterInfo == null || monsterInfo.Count == 0)
				return;

			if (raidBossName != null)
				raidBossName.text = CorgiString.Format("{0}({1}/{2})", raidDungeonInfo.Name, raid.MemberCount, raid.MaxMemberCount);

			if (raidBossPic != null)
				Singleton<UIAtlasManager>.Instance.SetUISprite(raidBossPic, CorgiConst.UNIT_PORTRAIT, raid.BossIcon);

			if (raidOwnerName != null)
				raidOwnerName.text = raid.OwnerName;

			if (raidCostStamina != null)
				raidCostStamina.text = "-" + raid.Stamina;

			if (raidPartyDesc != null)
			{
				raidPartyDesc.text = CorgiString.Format(GameDataString.GetString("RaidStateMember"), raid.MemberCount,  raid.MaxMemberCount);
				// The text is filled in but the label stays hidden.
				raidPartyDesc.enabled = false;
			}

			if (raidRemainTime != null)
			{
			    DateTime endTime = CorgiTime.ConvertToDatetime(raid.EndTimestamp);
                // The end time is compared with local now, and the int cast truncates, so 90
                // seconds left shows 1 minute and a raid past its end shows 0 or a negative value.
                TimeSpan timeSpan = endTime - DateTime.Now;
                raidRemainTime.text = CorgiString.Format(GameDataString.GetString("RaidRemainTime"), (int)timeSpan.TotalMinutes);
			}

			if (raidRequireDesc != null) {
				raidRequireDesc.color = Color.white;
				raidRequireDesc.text = CorgiColor.BBC_COLOR_RED + CorgiString.Format(GameDataString.GetString("RaidRequireCharAndCS"), raid.reqPersonnel, raid.reqCS);
			}

			// The HP total is the sum over all boss units; e.g. three units of 1000 HP with 1500
			// left show "1500/3000" and a half-filled bar.
			int totalMonsterHP = 0;
			foreach (SpecUnitInfo monster in monsterInfo)
				totalMonsterHP += monster.hp;

			int curMonsterHP = raid.GetCurRaidMonsterHp();
			raidBossHpText.text = CorgiString.Format("{0}/{1}", curMonsterHP, totalMonsterHP);
			raidBossHpBar.fillAmount = (float)curMonsterHP / (float)totalMonsterHP;

			// Give-up starts hidden and is reshown further down only for the host of a boss raid
			// who has joined at least once.
			if(null != this.raidGiveupButton)
				this.raidGiveupButton.gameObject.SetActive(false);

			// "process" and "open" are handled alike; any other status besides "fail" and "done"
			// leaves the join button and state text unchanged.
			if (raid.Status == "process" || raid.Status == "open")
			{
				raidJoinButton.gameObject.SetActive(true);

				if( raid.isBossRaid )
				{
					if( null != this.raidBossStateBG )
						this.raidBossStateBG.gameObject.SetActive(true);

					// The host sees the selection marker and the open state.
					if( raid.hostUserId == Player.Instance.Id )
					{
						if(null != this.raidSelect)
							this.raidSelect.SetActive(true);

						if( null != this.raidState )
							this.raidState.text = GameDataString.GetString("RaidStateOpen");
					}
					else
					{
						if(null != this.raidSelect)
							this.raidSelect.SetActive(false);

						// A player who is not the host and not a member gets a blank state and no
						// state background; a member sees the in-progress state.
						RaidMember findRaidMember = raid.FindMemberByUserId(Player.Instance.Id);
						if( findRaidMember == null )
						{
							if( null != this.raidState )
								this.raidState.text = string.Empty;

							if( null != this.raidBossStateBG )
								this.raidBossStateBG.gameObject.SetActive(false);
						}
						else if( null != this.raidState )
							this.raidState.text = GameDataString.GetString("RaidStateProcess");
					}
				}
				else
				{
					// For a normal raid the state reads in-progress only when it is the raid the
					// player is currently playing.
					RaidInfo playingRaidInfo = RaidManager.Instance.FindPlayingRaid();
					if (playingRaidInfo != null && playingRaidInfo.RaidId == raid.RaidId)
					{
						raidState.text = GameDataString.GetString("RaidStateProcess");
					}
					else
					{
						raidState.text = GameDataString.GetString("RaidStateOpen");
					}
				}
			}
			else if (raid.Status == "fail")
			{
				raidJoinButton.gameObject.SetActive(false);
				raidState.text = GameDataString.GetString("RaidStateFailed");
			}
			else if (raid.Status == "done")
			{
				raidJoinButton.gameObject.SetActive(false);
				raidState.text = GameDataString.GetString("RaidStateSuccess");
			}

			if (raid != null)
			{
				// This runs after the status branch, so a full raid hides the join button even
				// while it is open.
				if (raid.MaxMemberCount <= raid.MemberCount && null != this.raidJoinButton)
					this.raidJoinButton.gameObject.SetActive(false);

				if( raid.isBossRaid )
				{
					RaidMember findRaidMember = raid.FindMemberByUserId(Player.Instance.Id);
					if( findRaidMember != null )
					{
						// Having joined a boss raid once hides join; only the host then gets
						// give-up.
						if( findRaidMember.joinCount > 0 )
						{
							if( null != this.raidJoinButton )
								this.raidJoinButton.gameObject.SetActive(false);

							if( raid.hostUserId == Player.Instance.Id )
							{
								if( null != this.raidGiveupButton )
									this.raidGiveupButton.gameObject.SetActive(true);
							}
						}
					}

					string lvtext = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "lvText");
					if( null != this.raidBossLevelText )
					{
						this.raidBossLevelText.gameObject.SetActive(true);
						// Builds the level as the "lvText" label, a dot, then bossRaidLevel.
						this.raidBossLevelText.text = CorgiString.Format( "{0}.{1}", lvtext, raid.bossRaidLevel );
					}
				}
				else
				{
					if( null != this.raidBossLevelText )
						this.raidBossLevelText.gameObject.SetActive(false);
				}
			}
		}

		public void OnClickRaidJoinButton()
		{
			if (cachedRaid == null)
				return;

			// The selection is stored before the playing-raid check, so it is set even when the
			// dialog below blocks the join.
			RaidManager.Instance.SelectRaidInfo = cachedRaid;

			if( !cachedRaid.isBossRaid )
			{
				RaidInfo playingRaid = RaidManager.Instance.FindPlayingRaid();
				// Only normal raids are blocked when a different raid is already in progress; boss
				// raids skip this check.
				if (playingRaid != null && playingRaid.RaidId != cachedRaid.RaidId)
				{
					GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextAreadyPlayingRaid"));
					return;
				}
			}

			NewPartySelectPopup selectPartyDialog = GamePhaseManager.Instance.GetRaidPartySelectDialog();
			if (selectPartyDialog != null)
			{
				selectPartyDialog.Active = true;
				// The party dialog's mode follows the raid kind, and the player's character list
				// is loaded before Open.
				selectPartyDialog.PartySelectType = (cachedRaid.isBossRaid) ? NewPartySelectPopup.ePartySelectType.RAIDBOSSJOIN : NewPartySelectPopup.ePartySelectType.RAIDJOIN;
				selectPartyDialog.LoadMyHeroList(Player.Instance.CharList);
				selectPartyDialog.Open();
			}
		}

		public void OnClickRaidDetailButton()
		{
			// One button both opens and closes the owner's detail overlay.
			if (owner.raidDetailInfoPopup.IsOpen)
				owner.HideOverayRaidDetailInfo();
			else
				owner.ShowOverayRaidDetailInfo( cachedRaid, this );
		}
		
		public void OnClickRaidGiveupButton()
		{
			if (cachedRaid == null)
				return;

			RaidManager.Instance.SelectRaidInfo = cachedRaid;

			// Only boss raids can be given up; for other raids only the selection is set.
			if (cachedRaid.isBossRaid)
			{
				GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetLabelString("labelString_BossRaid_7"),
				                                                   DialogType.OKCancel,
				                                                   OnBossRaidGiveupCallback);
			}
		}
		
		/// <summary>
		/// Handles the dialog answer. The CorgiRequest overload below takes the server reply, and
		/// the delegate type of BossRaidGiveup's callback decides which overload is passed.
		/// </summary>
		void  OnBossRaidGiveupCallback(DialogAnswerType type)
		{
			if (type == DialogAnswerType.OK)
			{
				// Uses cachedRaid as it is when OK is pressed.
				CorgiClient.Instance.Request(new BossRaidGiveup(cachedRaid.RaidId, cachedRaid.RaidShard, OnBossRaidGiveupCallback));
			}
		}

		void  OnBossRaidGiveupCallback(CorgiRequest req)
		{
			// On success the raid list reloads its playing boss raids; a failed reply changes
			// nothing.
			if (req.IsOk)
			{
				RaidListPopup raidListPopup = GamePhaseManager.Instance.GetRaidListDialog();
				if( null != raidListPopup )
					raidListPopup.UpdateLoadBossRaidPlayingList();
			}
		}

		void  OnDestroy()
		{
			cachedRaid = null;
		}

		private RaidInfo cachedRaid;
	}
}
