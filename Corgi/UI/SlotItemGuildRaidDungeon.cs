/*
 * Shows one guild raid sector in the raid dialog and drives its declare, give-up, party and detail
 * actions. SetDungeon caches the dungeon spec, its group, the raid state and the live raid info,
 * then fills labels, HP and buttons, and SetState switches widgets by raid state. Declare and
 * give-up each ask for confirmation and send a GuildRaidManager request on OK. Afterwards they
 * refresh either this slot or the owner's whole list. The slot registers with GuildRaidManager on
 * Awake and unregisters on OnDestroy.
 */
using System;
using System.Text;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class SlotItemGuildRaidDungeon : MonoBehaviour
    {
        // OwnerDialog
        public GuildRaidDialog Owner;

        // DungeonInfo
        private SpecGuildRaidDungeon _cachedDungeonInfo;
        private SpecGuildRaidGroup _cachedDungeonGroup;
        private GuildRaidInfo _cachedRaidInfo;
        /// <summary>
        /// One-based sector number: SetDungeon stores the caller's zero-based index plus one.
        /// </summary>
        private int Index;

        public UISprite Portrait;
        public UILabel Name;
        public UILabel NeedCS;
        public UILabel MaxNumber;
        public GameObject DetailButton;
        public GameObject RaidStatusObj;
        public UILabel RaidStatusLabel;
        public GameObject SelectObj;
        public GameObject CoverObj;
        public GameObject DeclareButton;
        public GameObject GiveUpButton;
        public UIButton JoinButton;
        public UILabel JoinLabel;
        public UISprite HpSprite;
        public UILabel HpLabel;
        /// <summary>
        /// State last passed to SetDungeon; ShowRaidPartyPopup opens only when it is eProgress.
        /// </summary>
        private GuildRaidInfo.eState _cachedState;

        private void Awake()
        {
            // Paired with RemoveListener in OnDestroy, so the manager's listener set loses the
            // slot when it is destroyed.
            Singleton<GuildRaidManager>.Instance.AddListener(this);
        }

        private void OnDestroy()
        {
            Singleton<GuildRaidManager>.Instance.RemoveListener(this);
        }

        /// <summary>
        /// raidInfo may be null for a sector with no raid, and SetHp then blanks the HP label. The
        /// eProgress state and the give-up and detail actions need it, however.
        /// </summary>
        public void SetDungeon(SpecGuildRaidDungeon dungeon, SpecGuildRaidGroup group, GuildRaidInfo.eState state, int index, GuildRaidInfo raidInfo = null)
        {
            // Select and detail widgets start hidden and the status widget starts shown. A reused
            // slot therefore drops the previous state's widgets before SetState turns on the ones
            // its new state needs.
            if (SelectObj != null)
            {
                SelectObj.SetActive(false);
            }

            if (DetailButton != null)
            {
                DetailButton.SetActive(false);
            }

            if (RaidStatusObj != null)
            {
                RaidStatusObj.SetActive(true);
            }

            _cachedDungeonInfo = dungeon;
            _cachedDungeonGroup = group;
            _cachedRaidInfo = raidInfo;
            _cachedState = state;
            // Caller index 0 becomes sector 1, which fills the localized sector format placed
            // before the dungeon name.
            Index = index + 1;

            // Sector Icon
            Singleton<UIAtlasManager>.Instance.SetUISprite(Portrait, CorgiConst.UNIT_PORTRAIT, dungeon.raidIcon, false);

            // Dungeon Name
            string strSector = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "sector");
            string strNum= CorgiString.Format(strSector, Index.ToString());

            // Dungeon names are looked up by a key built from the dungeon code:
            // guildRaidDungeon_name_ followed by the code.
            string name = CorgiString.Format("{0}_name_{1}", "guildRaidDungeon", dungeon.code);
            string strDungeonName = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, name);
            Name.text = CorgiString.Format("{0} - {1}", strNum, strDungeonName);

            SetState(state);

            SetHp();

            // Need ClassScore
            if (NeedCS != null)
            {
                NeedCS.text = CorgiString.Format("{0} {1}", "CS", dungeon.reqCS.ToString());
            }

            // Number of partner
            if (MaxNumber != null)
            {
                string strCount = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "characterCount");
                MaxNumber.text = CorgiString.Format(strCount, dungeon.maxUserCount.ToString());
            }

            if (DeclareButton != null)
            {
                // Declare and join availability come from GuildRaidManager per dungeon code, not
                // from the state passed in.
                DeclareButton.SetActive(Singleton<GuildRaidManager>.Instance.CanDeclareGuildRaid(dungeon.code));
            }

            if (JoinButton != null)
            {
                JoinButton.isEnabled = Singleton<GuildRaidManager>.Instance.CanJoinGuildRaid(dungeon.code);
            }
        }

        private void SetHp()
        {
            if (_cachedRaidInfo == null)
            {
                HpLabel.text = string.Empty;
                return;
            }

            double curHp = _cachedRaidInfo.GetCurRaidMonsterHp();
            double maxHp = _cachedRaidInfo.GetMaxRaidMonsterHP();

            // A zero maximum returns before the division, leaving the HP label and bar as they
            // were.
            if (maxHp == 0)
            {
                return;
            }

            if (HpLabel != null)
            {
                // Example: 2500 of 10000 HP gives 0.25, which is shown as a percentage and fills a
                // quarter of HpSprite.
                float percent = (float)(curHp / maxHp);
                HpLabel.text = CorgiString.Format("{0:d}/{1:d} ({2:p1})", (long)curHp, (long)maxHp, percent);
                HpSprite.fillAmount = percent;
            }
        }

        private void SetState(GuildRaidInfo.eState state)
        {
            // Each case changes only the widgets it names, and the rest keep what SetDungeon or an
            // earlier call left. For example, eKillMonster and eCompleteEnd leave CoverObj and
            // JoinLabel alone.
            switch (state)
            {
                case GuildRaidInfo.eState.eUnknown:
                    if (CoverObj != null)
                    {
                        CoverObj.SetActive(true);
                    }
                    if (RaidStatusLabel != null)
                    {
                        RaidStatusLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "WatingRaid");
                    }
                    if (JoinLabel != null)
                    {
                        JoinLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "WaitRaid");
                    }
                    break;

                case GuildRaidInfo.eState.eProgress:
                    if (CoverObj != null)
                    {
                        CoverObj.SetActive(false);
                    }
                    if (SelectObj != null)
                    {
                        SelectObj.SetActive(true);
                    }

                    string strAttack = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "attackNumber");

                    if (JoinLabel != null)
                    {
                        // Remaining attacks: a maxBattleCount of 5 and a myBattleCount of 2 show
                        // 3. This branch reads _cachedRaidInfo, so eProgress requires raid info.
                        JoinLabel.text = CorgiString.Format(strAttack, _cachedRaidInfo.maxBattleCount - _cachedRaidInfo.myBattleCount);
                    }
                    
                    if (GiveUpButton != null)
                    {
                        GiveUpButton.SetActive(Singleton<GuildRaidManager>.Instance.CanGiveupGuildRaid(_cachedDungeonInfo.code));
                    }
                    if (DetailButton != null)
                    {
                        DetailButton.SetActive(true);
                    }
                    if (RaidStatusLabel != null)
                    {
                        RaidStatusLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "OngoingRaid");
                    }

                    break;

                case GuildRaidInfo.eState.eKillMonster:
                case GuildRaidInfo.eState.eCompleteEnd:
                    if (DetailButton != null)
                    {
                        DetailButton.SetActive(true);
                    }
                    if (RaidStatusLabel != null)
                    {
                        RaidStatusLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "RaidComplete");
                    }
                    
                    break;

                case GuildRaidInfo.eState.eFail:
                    if (CoverObj != null)
                    {
                        CoverObj.SetActive(false);
                    }
                    if (DetailButton != null)
                    {
                        DetailButton.SetActive(true);
                    }
                    if (RaidStatusLabel != null)
                    {
                        RaidStatusLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "RaidFail");
                    }
                    if (JoinLabel != null)
                    {
                        JoinLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "WaitRaid");
                    }

                    break;
            }
            
        }

        // Button
        public void OnClickDeclareButton()
        {
            string strBefore = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "declareConfirmText");

            string name = CorgiString.Format("{0}_name_{1}", "guildRaidDungeon", _cachedDungeonInfo.code);
            string strDungeonName = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, name);

            string strAfter = CorgiString.Format(strBefore, strDungeonName);
            Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(strAfter, DialogType.OKCancel, DeclareHandler);
        }

        private void OnCallbackGuildRaidDeclare(CodeType resultCode, GuildRaidInfo info)
        {
            if (resultCode == CodeType.Ok)
            {
                // Rebuilds this slot from the returned info. Index - 1 turns the stored one-based
                // number back into the zero-based index SetDungeon expects.
                SetDungeon(_cachedDungeonInfo, _cachedDungeonGroup, info.state, Index - 1, info);
            }
        }

        private void DeclareHandler(DialogAnswerType dialogAnswer)
        {
            if (dialogAnswer == DialogAnswerType.OK)
            {
                // The declare request is keyed by both the group code and the dungeon code.
                Singleton<GuildRaidManager>.Instance.RequestGuildRaidDeclare(_cachedDungeonGroup.code, _cachedDungeonInfo.code, OnCallbackGuildRaidDeclare);
            }
        }

        protected void OKHandler(DialogAnswerType dialogAnser)
        {
            // Ignores the answer: it closes the owning raid dialog and switches the guild main
            // panel back to the player's own guild.
            Owner.Close();
            GuildMainPanel.instance.SetMyGuild();
        }

        public void OnClickGiveUpButton()
        {
            string strGiveUp = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "giveUpConfirmText");
            Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(strGiveUp, DialogType.OKCancel, GiveUpHandler);
        }

        private void OnCallbackGuildRaidGiveup(CodeType resultCode, string removeGuildId)
        {
            if (resultCode == CodeType.Ok)
            {
                // On success the owner rebuilds its whole dungeon list instead of updating only
                // this slot.
                Owner.SetDungeonList();
            }
        }

        private void GiveUpHandler(DialogAnswerType dialogAnswer)
        {
            if (dialogAnswer == DialogAnswerType.OK)
            {
                // Giving up is keyed by the live raid id, so it relies on the raid info cached by
                // SetDungeon.
                Singleton<GuildRaidManager>.Instance.RequestGuildRaidGiveup(_cachedRaidInfo.guildRaidId, OnCallbackGuildRaidGiveup);
            }
        }

        public void ShowRaidPartyPopup()
        {
            if (_cachedState != GuildRaidInfo.eState.eProgress)
            {
                return;
            }

            GuildRaidPartySelectPanel dialog = Singleton<GamePhaseManager>.Instance.GetGuildRaidPartyDialog();
            if (dialog == null)
            {
                return;
            }

            // The panel is marked active and opened before its character list is filled for this
            // dungeon and raid.
            dialog.Active = true;
            dialog.Open();
            dialog.ShowCharacterList(_cachedDungeonInfo, _cachedRaidInfo);            
        }

        public void OnClickDetailButton()
        {
            if (Owner == null)
            {
                return;
            }

            if (_cachedRaidInfo == null)
            {
                return;
            }

            // Passes the one-based sector number, the same number used in the slot's name.
            Owner.detailPopup.SetDetailInfo(_cachedRaidInfo, _cachedDungeonInfo, Index);
        }
    }
}
