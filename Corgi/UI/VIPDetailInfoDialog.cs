/*
 * A dialog that shows the player's VIP point progress and the benefits of one VIP rank at a time.
 * Open computes the gauge and the player's rank, then renders that rank's entry rewards, claim
 * state and benefit text through SetCurrentVipInfo. The previous and next buttons step the shown
 * rank by one and go through the same render path. _cachedPlayerVipRankType holds the player's own
 * rank and marks which page is "current", while _currentVipRankType holds the rank on screen and
 * is the rank sent when the entry reward is claimed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Corgi.Spec;
using Corgi.GameLogic;
using System;

namespace Corgi.UI
{
    public class VIPDetailInfoDialog : DialogBase
    {
        public UILabel vipCurrentExpLabel = null;
        public UILabel vipRankLabel = null;
        public UILabel vipCurrentBonusLabel = null;
        public UILabel vipNextBonusLabel = null;

        public UISliceSpriteBar vipExpBar = null;
        public Transform groupNextBonus = null;
        public UIScrollView scrollview = null;
        public UIButton prevButton = null;
        public UIButton nextButton = null;

        /// <summary>
        /// The entry reward section, shown only when the displayed rank has at least one entry
        /// reward.
        /// </summary>
        [SerializeField]    GameObject                  m_goEntryReward;
        /// <summary>
        /// A cover shown over the reward area once the displayed rank's entry reward has been
        /// received.
        /// </summary>
        [SerializeField]    GameObject                  m_goRewardRecieveCover;
        [SerializeField]    UIButton                    m_btEntryRewardRecieve;
        [SerializeField]    UILabel                     m_lbEntryRewardRecieve;
        /// <summary>
        /// Slots are filled in order from the rank's reward list. Slots beyond the list's length
        /// are cleared and left empty, and rewards beyond the slot count are not shown.
        /// </summary>
        [SerializeField]    AttendanceRewardSlot[]      m_aEntryRewardSlot;


        /// <summary>
        /// The player's own rank, cached by SetVipInfo. SetCurrentVipInfo compares against it to
        /// add the "current rank" label and remaining-use counts.
        /// </summary>
        private VipRankType _cachedPlayerVipRankType = VipRankType.None;
        /// <summary>
        /// The rank shown on screen. It changes only when that rank has bonus info, and it is the
        /// base for prev/next stepping and the entry reward request.
        /// </summary>
        private VipRankType _currentVipRankType = VipRankType.None;

        protected override void Awake()
        {
            // The type is assigned before base.Awake runs so it is already set during the base
            // initialisation.
            CorgiWidgetType = UIWidgetType.VIpDetailInfoDialog;
            base.Awake();
        }

        public override void Open()
        {
            // Content is rebuilt before the base open, so the dialog always reopens with current
            // player data.
            SetVipInfo();

            base.Open();
        }


        /// <summary>
        /// Starts at -1 and is overwritten with the player's point total on every SetPlayerVipInfo
        /// call.
        /// </summary>
        private int _cachedPlayerVipPoint = -1;
        /// <summary>
        /// A shared builder for the benefit text, cleared at the start of each benefit render.
        /// </summary>
        StringBuilder sb = new StringBuilder();

        /// <summary>
        /// 플레이어의 VIP포인트에 따라 필요한 정보를 UI에 출력 후 , 플레이어의 VIP 랭크를 리턴
        /// </summary>
        public VipRankType SetPlayerVipInfo()
        {
            int currentPoint = Singleton<Player>.Instance.VipPoint;
            int baseVipPoint = 0;
            int nextVipPoint = 0;

            _cachedPlayerVipPoint = currentPoint;

            // The helper fills baseVipPoint and nextVipPoint through ref, giving the point range
            // of the rank that the player's points fall into.
            SpecVipBonusInfo currentVipBonusInfo = CorgiLogicHelper.GetVipBonusInfo(Singleton<Player>.Instance.VipPoint, ref baseVipPoint, ref nextVipPoint);

            if (currentVipBonusInfo != null)
            {
                // 게이지 처리
                float expRatio = (float)(currentPoint - baseVipPoint) / (float)(nextVipPoint - baseVipPoint);
                // For example, with base 100, next 300 and current 250, the ratio is 150 / 200 =
                // 0.75. Ratios above 1 show as full, and ratios under 1% show as empty.
                if (expRatio > 1f)
                    expRatio = 1f;
                if (expRatio < 0.01f)
                    expRatio = 0f;

                // When base equals next, the float division above gives infinity or NaN, and NaN
                // passes both clamps; this line forces the bar to full in that case.
                if (baseVipPoint == nextVipPoint)       // 마지막 단계일 경우
                    expRatio = 1f;

                if (vipExpBar != null)
                {
                    vipExpBar.SetFillRatio(expRatio);
                }

                if (vipCurrentExpLabel != null)
                {
                    // Shows progress inside the current rank, such as "150 / 200 (75%)". The
                    // percent is truncated, so a ratio of 0.999 shows 99%.
                    vipCurrentExpLabel.text = CorgiString.Format("{0} / {1} ({2}%)", (currentPoint - baseVipPoint), (nextVipPoint - baseVipPoint), System.Math.Truncate(expRatio * 100f));
                }
                // The spec row's vipRank is cast straight to the enum, so enum values must match
                // the spec's rank numbers.
                return (VipRankType)currentVipBonusInfo.vipRank;
            }
            // None means no bonus info matched, and SetCurrentVipInfo then leaves the dialog
            // unchanged.
            return VipRankType.None;
        }

        public void SetVipInfo()
        {
            // The player's rank must be cached before SetCurrentVipInfo runs, because that method
            // compares the shown rank against it.
            _cachedPlayerVipRankType = SetPlayerVipInfo();
            SetCurrentVipInfo(_cachedPlayerVipRankType);
        }

        public void SetCurrentVipInfo(VipRankType vipRankType)
        {
            // An early return leaves the previous content, buttons and scroll position untouched.
            if (vipRankType == VipRankType.None)
                return;
            
            // 입장 보상
            {
                SpecVipRewardInfo info                  = CorgiLogicHelper.GetVipRewardInfo(vipRankType);
                if( null != info )
                {
                    if( null != m_goEntryReward )
                    {
                        // The section is hidden when the rank's reward list is empty.
                        m_goEntryReward.SetActive( 0 != info.entryRewardSet.Count );
                    }
                    for( int i = 0; i < m_aEntryRewardSlot.Length; ++i )
                    {
                        AttendanceRewardSlot slot      = m_aEntryRewardSlot[ i ];
                        if( null == slot )
                            continue;

                        // Each slot is cleared first, so rewards from the previously shown rank do
                        // not remain.
                        slot.Clear();
                        if( info.entryRewardSet.Count > i )
                        {
                            JSONObject json             = info.entryRewardSet[ i ];
                            // Each reward entry is a JSON array read by index: item identifier,
                            // count, then period.
                            string itemIdentifier       = CorgiJson.ParseString(json[0]);
                            long count                  = CorgiJson.ParseLong(json[1]);
                            int period                  = CorgiJson.ParseInt(json[2]);

                            slot.SetMailRewardItem( itemIdentifier, count, period );
                        }
                    }
                }


                bool entryRewarded                      = Singleton<Player>.Instance.VipStateInfo.IsEntryRewarded( (int)vipRankType );
                // The reward can be claimed only if it is not yet claimed and the player's rank is
                // at least the shown rank, compared as ints. A rank-3 player viewing rank 5 sees
                // the button disabled.
                bool entrayRewardable                   = (false == entryRewarded) && ((int)Singleton<Player>.Instance.VipType >= (int)vipRankType);

                if( null != m_btEntryRewardRecieve )
                {
                    m_btEntryRewardRecieve.isEnabled    = entrayRewardable;
                }
                if( null != m_lbEntryRewardRecieve )
                {
                    if( entryRewarded )
                    {
                        // CallbackGetVipEntryReward sets this same label key after a successful
                        // claim.
                        m_lbEntryRewardRecieve.text = Singleton<CorgiStaticStringData>.Instance.GetLabelString("scene0_main_254");                        
                    }
                    else
                    {
                        m_lbEntryRewardRecieve.text = Singleton<CorgiStaticStringData>.Instance.GetLabelString("scene0_main_253");
                    }
                }

                if( m_goRewardRecieveCover != null )
                    m_goRewardRecieveCover.SetActive(entryRewarded);
            }

            // 특전
            SpecVipBonusInfo bonusInfo = CorgiLogicHelper.GetVipBonusInfo(vipRankType);
            // The benefit text, rank label and _currentVipRankType change only when bonus info
            // exists for this rank. The entry reward above and the buttons below update either
            // way.
            if (bonusInfo != null)
            {
                // Clears the builder so the previous rank's text is not carried into this render.
                sb.Remove(0, sb.Length);

                List<VipBonusType> vipBonusList = Singleton<Player>.Instance.GetVipBonusTypeList(vipRankType);

                // True only on the page for the player's own rank. It controls the "current" label
                // and the remaining-count suffixes.
                bool isPlayerVipRank = (_cachedPlayerVipRankType == vipRankType);

                foreach (VipBonusType type in vipBonusList)
                {
                    string str = GetVipBonusDesc(bonusInfo, type, isPlayerVipRank);
                    sb.Append(str);
                    // Each benefit ends with a newline, so a type that returns an empty string
                    // still adds a blank line.
                    sb.Append("\n");
                }

                if (vipCurrentBonusLabel != null)
                    vipCurrentBonusLabel.text = sb.ToString();

                if (vipRankLabel != null)
                {
                    // The rank name is wrapped in mustard colour codes.
                    string vipString = CorgiColor.BBC_COLOR_MUSTARD + bonusInfo.name + CorgiColor.BBC_COLOR_END;
                    if (isPlayerVipRank)
                    {
                        // The "current rank" text is appended only when the shown rank is the
                        // player's own rank.
                        vipString = vipString + " " + GameDataString.GetString("CurrentMyVipRankLabel");
                    }
                    vipRankLabel.text = vipString;
                }

                // Recorded last, after the content has been built, so paging always starts from
                // the rank actually displayed.
                _currentVipRankType = vipRankType;
            }

            // The next-rank bonus label is cleared on every render.
            vipNextBonusLabel.text = string.Empty;

            // Both buttons are re-evaluated for the newly shown rank, so paging stops at either
            // end.
            SetPrevButton(vipRankType);
            SetNextButton(vipRankType);

            // Returns the scroll view to its starting position, because the benefit text length
            // differs between ranks.
            scrollview.ResetPosition();
        }

        void SetPrevButton(VipRankType vipRankType)
        {
            if (prevButton != null)
            {
                SpecVipBonusInfo nextRankInfo = CorgiLogicHelper.GetVipBonusInfo(vipRankType - 1);
                // Enabled only if the rank below exists and its vipRank is not 0, so paging never
                // reaches the rank with vipRank 0.
                prevButton.isEnabled = (nextRankInfo != null && nextRankInfo.vipRank != 0);
            }
        }

        void SetNextButton(VipRankType vipRankType)
        {
            if (nextButton != null)
            {
                SpecVipBonusInfo nextRankInfo = CorgiLogicHelper.GetVipBonusInfo(vipRankType + 1);
                // Enabled only if the helper returns info for the rank above.
                nextButton.isEnabled = (nextRankInfo != null);
            }
        }

        /// <summary>
        /// 전에 있던 특전정보를 UI에 출력
        /// </summary>
        public void OnClickPrevButton()
        {
            // Steps from the shown rank, not the player's rank. Nothing happens if the rank below
            // has no bonus info.
            VipRankType prevVipRankType = _currentVipRankType - 1;

            SpecVipBonusInfo prevRankInfo = CorgiLogicHelper.GetVipBonusInfo(prevVipRankType);
            if (prevRankInfo != null)
            {
                SetCurrentVipInfo(prevVipRankType);
            }
        }

        /// <summary>
        /// 다음 특전정보를 UI에 출력
        /// </summary>
        public void OnClickNextButton()
        {
            // The upward counterpart of OnClickPrevButton. It does nothing past the last rank that
            // has bonus info.
            VipRankType nextVipRankType = _currentVipRankType + 1;

            SpecVipBonusInfo nextRankInfo = CorgiLogicHelper.GetVipBonusInfo(nextVipRankType);
            if (nextRankInfo != null)
            {
                SetCurrentVipInfo(nextVipRankType);
            }
        }

        /// <summary>
        /// 주어진 색상으로 값을 출력
        /// </summary>
        private string GetStringColorValue(int val, string bbcColor)
        {
            // For example, 5 with a colour code gives the code, then "5", then the closing colour
            // tag.
            return bbcColor + val.ToString() + CorgiColor.BBC_COLOR_END;
        }
        /// <summary>
        /// 해당 VIP랭크의 특전 정보를 string으로 가지고 온다
        /// </summary>
        private string GetVipBonusDesc(SpecVipBonusInfo bonusInfo, VipBonusType type, bool isPlayerVipRank)
        {
            // The format string's key is "vipBonus" plus the enum name, for example
            // vipBonusDailyLogin for DailyLogin.
            string key = "vipBonus" + type.ToString();
            string format = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, key);
            string desc = string.Empty;

            string firstValue = string.Empty;
            string secondValue = string.Empty;

            // This check comes after the format lookup, so a null bonus returns empty before any
            // field is read.
            if (bonusInfo == null)
                return string.Empty;

            // Each branch takes one spec field in mustard as the {0} argument. Only DailyLogin
            // also supplies {1}, the FP amount after the gold.
            if (type == VipBonusType.DailyLogin)
            {
                firstValue = GetStringColorValue(bonusInfo.loginRewardGold, CorgiColor.BBC_COLOR_MUSTARD);
                secondValue = GetStringColorValue(bonusInfo.loginRewardFP, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue, secondValue);
            }
            else if (type == VipBonusType.Timely_Energy_Recharge_Unit)
            {
                firstValue = GetStringColorValue(bonusInfo.freeStaminaRecoverCount, CorgiColor.BBC_COLOR_MUSTARD);

                // Count-limited benefits are wrapped in orange, and on the player's own rank they
                // get a remaining-count suffix.
                desc = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_ORANGE, CorgiString.Format(format, firstValue));

                if(isPlayerVipRank)
                {
                    // The remaining count is the rank's allowance minus the uses recorded in the
                    // player's VIP state. For example, 5 - 2 = 3 is shown as " (3/5)".
                    int remainRechargeCount = bonusInfo.freeStaminaRecoverCount - Singleton<Player>.Instance.VipStateInfo.freeStaminaCount;
                    desc += GetVipCountDesc(remainRechargeCount, bonusInfo.freeStaminaRecoverCount);
                }
            }
            else if (type == VipBonusType.Automatic_Interlude_Deduction_Reduction)
            {
                firstValue = GetStringColorValue(bonusInfo.gachaContinueDiscount, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.Progressive_Reinforcement_Raw_Material_Cost_Reduction)
            {
                firstValue = GetStringColorValue(bonusInfo.equipEnhanceCostDiscount, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.Skill_Refine_Raw_Material_Cost_Reduction)
            {
                firstValue = GetStringColorValue(bonusInfo.skillGrindingCostDiscount, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.Continuous_Strength_Unit)
            {
                firstValue = GetStringColorValue(bonusInfo.equipEnhanceBoost, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_ORANGE, CorgiString.Format(format, firstValue));

                if(isPlayerVipRank)
                {
                    // The same remaining-count pattern, based on the player's recorded
                    // equip-enhance boost uses.
                    int remainRechargeCount = bonusInfo.equipEnhanceBoost - Singleton<Player>.Instance.VipStateInfo.equipEnhanceBoostCount;
                    desc += GetVipCountDesc(remainRechargeCount, bonusInfo.equipEnhanceBoost);
                }
            }
            else if (type == VipBonusType.Continuous_Skill_Cultivation_Unit)
            {
                firstValue = GetStringColorValue(bonusInfo.skillEnhanceBoost, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_ORANGE, CorgiString.Format(format, firstValue));

                if(isPlayerVipRank)
                {
                    // The same pattern, based on the recorded skill-enhance boost uses.
                    int remainRechargeCount = bonusInfo.skillEnhanceBoost - Singleton<Player>.Instance.VipStateInfo.skillEnhanceBoostCount;
                    desc += GetVipCountDesc(remainRechargeCount, bonusInfo.skillEnhanceBoost);
                }
            }
            else if (type == VipBonusType.Room_Recharge_Reduction)
            {
                firstValue = GetStringColorValue(bonusInfo.exploreTimeDiscount, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.Free_Recursive_Unit)
            {
                firstValue = GetStringColorValue(bonusInfo.freeContinueConut, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_ORANGE, CorgiString.Format(format, firstValue));

                if(isPlayerVipRank)
                {
                    // The same pattern, based on the recorded free-continue uses.
                    int remainRechargeCount = bonusInfo.freeContinueConut - Singleton<Player>.Instance.VipStateInfo.freeContinueCount;
                    desc += GetVipCountDesc(remainRechargeCount, bonusInfo.freeContinueConut);
                }
            }
            else if (type == VipBonusType.Associated_Number_Unit)
            {
                firstValue = GetStringColorValue(bonusInfo.friendSlotBonus, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.Resource_Reward_Ratio)
            {
                firstValue = GetStringColorValue(bonusInfo.inventoryBonus, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.MapRecharge_Step)
            {
                firstValue = GetStringColorValue(bonusInfo.staminaBonus, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.Character_Experience_Step)
            {
                firstValue = GetStringColorValue(bonusInfo.expBonus, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if(type == VipBonusType.SmeltDiscount)
            {
                firstValue = GetStringColorValue(bonusInfo.equipSmeltCostDiscount, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.Treasure_CostumePiece_Enhancement_Reduction)
            {
                firstValue = GetStringColorValue(bonusInfo.relicEnhanceCostDiscount, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.Luxury_CostumePiece_Enhancement_Reduction)
            {
                firstValue = GetStringColorValue(bonusInfo.luxuryEnhanceCostDiscount, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiString.Format(format, firstValue);
            }
            else if (type == VipBonusType.UBS_Summons_Unit)
            {
                firstValue = GetStringColorValue(bonusInfo.bossRaidSummon, CorgiColor.BBC_COLOR_MUSTARD);

                // Both boss raid benefits are coloured orange like the count-limited benefits but
                // get no remaining-count suffix.
                desc = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_ORANGE, CorgiString.Format(format, firstValue));
            }
            else if (type == VipBonusType.UBS_Battle_Unit)
            {
                firstValue = GetStringColorValue(bonusInfo.bossRaidParticipate, CorgiColor.BBC_COLOR_MUSTARD);

                desc = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_ORANGE, CorgiString.Format(format, firstValue));
            }
            else
            {
                // Types not listed here produce an empty string, which the caller still follows
                // with a newline.
                desc = string.Empty;
            }

            return desc;
        }

        string GetVipCountDesc(int current, int max)
        {
            string remainRechargeCount = null;
            // A negative remainder, where uses exceed the allowance, is shown as 0.
            current = Mathf.Max(0, current);
            
            if( current == 0 )
            {
                // A zero remainder is coloured scarlet: {2} is the colour code and [-] ends it,
                // giving " (0/5)" in red for an allowance of 5.
                remainRechargeCount = CorgiString.Format(" ({2}{0}[-]/{1})", current, max, CorgiColor.BBC_COLOR_SCARLET);
            }
            else
            {
                remainRechargeCount = CorgiString.Format(" ({0}/{1})", current, max);
            }

            return remainRechargeCount;
        }

        #region 입장 보상

        /// <summary>
        /// 입장 보상 수령
        /// </summary>
        public void OnClickEntryRewardReceive()
        {
            Debug.Log( "OnClickEntryRewardReceive" );   

            // Requests the reward for the rank on screen, then disables the button so it cannot be
            // pressed again before the reply arrives.
            Singleton<CorgiClient>.Instance.Request( new Protocol.GetVipEntryReward( (int)_currentVipRankType, CallbackGetVipEntryReward ) );
            if( null != m_btEntryRewardRecieve )
            {
                m_btEntryRewardRecieve.isEnabled    = false;
            }
        }

        /// <summary>
        /// 입장 보상 수령 콜백
        /// </summary>
        /// <param name="req"></param>
        void CallbackGetVipEntryReward( CorgiRequest req )
        {
            // On success, the button, label and cover are set to the received state here without
            // re-rendering the page.
            if( req.IsOk )
            {
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if( null != dialog )
                {
                    string okMsg = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, "vipEntryRewardSucceed");
                    dialog.ShowDialog(okMsg, DialogType.OKOnly);
                }

                if( null != m_btEntryRewardRecieve )
                {
                    m_btEntryRewardRecieve.isEnabled    = false;
                }

                if( null != m_lbEntryRewardRecieve )
                {
                    m_lbEntryRewardRecieve.text = Singleton<CorgiStaticStringData>.Instance.GetLabelString("scene0_main_254");                    
                }
                if( null != m_goRewardRecieveCover )
                    m_goRewardRecieveCover.SetActive(true);
            }
            else
            {
                // On failure, the button is enabled again so the claim can be retried.
                if( null != m_btEntryRewardRecieve )
                {
                    m_btEntryRewardRecieve.isEnabled    = true;
                }
            }
        }

        #endregion
    }
}
