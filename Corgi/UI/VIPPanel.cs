/*
 * Shows the player's nickname, VIP rank with progress toward the next rank, feat title and an
 * editable status message. Awake registers the panel as an observer of VIP resource changes and
 * OnDestroy removes it, so each VIP change reruns SetVipInfo. A status edit goes from deselecting
 * the input through a Yes/No confirmation to a server request, and every path except a failed
 * request or resubmitting the current message ends by refreshing the field from the player's
 * stored message.
 */
using System;
using UnityEngine;
using Corgi;
using Corgi.Spec;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class VIPPanel : MonoBehaviour, IResourceUpdateObserver
    {
        /// <summary>
        /// Last VIP point value read by SetVipInfo; -1 until then.
        /// </summary>
        int _vipPoint = -1;

        public UILabel userNameLabel;
        public UILabel vipNameLabel;
        public UISprite vipBar;
        public UISprite vipBackground;
        public UIInput inputStatusMsg;
        public UILabel featTitleLabel;
        public UISprite featFlagSprite;
        public UISprite featIconSprite;

        string _statusMessage;
        public string NickName { set { if(null != userNameLabel) userNameLabel.text = value; } }

        void Awake()
        {
            if(null != inputStatusMsg)
                inputStatusMsg.onDeSelect = OnSumitStatusMessage;
            Singleton<Player>.Instance.AttachResourceUpdateObserver(ResourceType.VIP, this);
        }

        void OnDestroy()
        {
            // The player singleton is checked because this object can be destroyed when no
            // instance is available.
            if(null != Singleton<Player>.Instance)
                Singleton<Player>.Instance.DetachResourceUpdateObserver(ResourceType.VIP, this);
        }

        public void OnResourceUpdate(ResourceType resType, int from, int to)
        {
            // Other resource types are ignored.
            if(resType != ResourceType.VIP)
                return;

            SetVipInfo();
        }

        /// <summary>
        /// VIP정보 갱신
        /// </summary>
        public void SetVipInfo()
        {
            // Without a player id nothing refreshes, including the nickname and feat title.
            if(null == Singleton<Player>.Instance.Id)
                return;
            _vipPoint = Singleton<Player>.Instance.VipPoint;

            int beginPoint = 0;
            int endPoint = 0;
            // Fills beginPoint and endPoint with the point range of the current rank; a null
            // result skips the rank display, but the nickname and title still update.
            var info = CorgiLogicHelper.GetVipBonusInfo(_vipPoint, ref beginPoint, ref endPoint);
            if (info != null)
            {
                // Example: 150 points in a 100 to 200 range gives 0.5. Values above 1 are capped
                // and values under 1% are shown as 0.
                float percent = ((float)(_vipPoint - beginPoint) / (float)(endPoint - beginPoint));
                if (percent > 1.0F)
                    percent = 1.0F;
                if (percent < 0.01F)
                    percent = 0;

                Singleton<GuideManager>.Instance.AddGuideCondition(GuideConditionType.VIPRankOver, info.vipRank.ToString());
                SetVipName(info.name, percent, info.vipBGIndex);
            }

            NickName = Singleton<Player>.Instance.Nickname.ToUpper();

            UpdateFeatTitle();
        }

        /// <summary>
        /// 상태 메세지만 갱신
        /// </summary>
        public void SetStatusMessage()
        {
            UpdateStatusMessage();
        }

        private void SetVipName(string vipName, float percent, int vipBGIndex)
        {
            if(null != vipNameLabel)
                vipNameLabel.text = CorgiString.Format ("{0} ({1}%)", vipName, Math.Truncate(percent * 100)).ToUpper();

            if(null != vipBar)
                vipBar.fillAmount = percent;

            if (null != vipBackground)
                vipBackground.spriteName = CorgiString.Format("main_feat_frame_grade{0}", vipBGIndex);
        }

        /// <summary>
        /// VIP 상세정보 보기 클릭 이벤트 처리
        /// </summary>
        public void OnClickDetailInfoButton()
        {
            VIPDetailInfoDialog dialog = Singleton<GamePhaseManager>.Instance.GetVipDetailInfoDialog();
            if(null != dialog)
                dialog.Open();
        }

        /// <summary>
        /// 업적 목록 보기 클릭 이벤트 처리
        /// </summary>
        public void OnClickFeatListButton()
        {
            AchievementPopupManager featDialog = Singleton<GamePhaseManager>.Instance.GetAchievementDialog();
            if(null != featDialog)
                featDialog.Open(AchievementPopupManager.AchievementTabMenu.Feat, AchievementPopupManager.PopupType.Player);
        }

        public void OnSumitStatusMessage()
        {
            // A null value stays null through the conditional Trim and is handled as empty.
            string statusMsg = inputStatusMsg.value;
            Debug.LogWarning(string.IsNullOrEmpty(Singleton<Player>.Instance.StatusMessage));

            statusMsg = statusMsg ?. Trim ( );
            // 비어있는 채로 제출한 경우
            if(string.IsNullOrEmpty(statusMsg))
            {
                inputStatusMsg.isSelected = false;
                UpdateStatusMessage();
                return;
            }

            // 기존 메세지와 다를 경우
            if(statusMsg != Singleton<Player>.Instance.StatusMessage)
            {
                // Submitting the current message again opens no dialog and leaves the field as
                // typed.
                var dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                dialog.ShowDialog(GameDataString.GetString("DialogTextChangeStatusMsg"), DialogType.YesNo, OnDialogChangeStatusMsgCallBack);
            }
        }

        private void OnDialogChangeStatusMsgCallBack(DialogAnswerType answer)
        {
            if(answer == DialogAnswerType.Yes)
            {
                // The field is read again at answer time, so the request carries its contents
                // then, not those at submit.
                string statusMsg = inputStatusMsg.value;
                statusMsg = statusMsg ?. Trim ( );

                if(!string.IsNullOrEmpty(statusMsg))
                {
                    Singleton<CorgiClient>.Instance.Request(new UserChangeStatusMessage(statusMsg, OnChanceStatusMsgCallback));
                    return;
                }
            }

            // Any other answer, or an empty field, restores the field from the stored message.
            UpdateStatusMessage();
        }

        private void OnChanceStatusMsgCallback(CorgiRequest req)
        {
            // On failure the field stays as typed and no confirmation is shown.
            if(req.IsOk == false)
                return;

            UpdateStatusMessage();

            var dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
            dialog.ShowDialog(GameDataString.GetString("DialogTextChangeStatusMsgOk"), DialogType.OKOnly);
        }

        private void UpdateStatusMessage()
        {
            if(null != inputStatusMsg)
            {
                // The stored message becomes the placeholder and the value is cleared, so the
                // field looks empty with the message as its hint; an empty message uses the
                // localized default hint.
                _statusMessage = Singleton<Player>.Instance.StatusMessage ?. Trim ( );
                if(string.IsNullOrEmpty( _statusMessage))
                {
                    inputStatusMsg.defaultText = GameDataString.GetString("DefaultStatusMsg");
                    inputStatusMsg.value = string.Empty;
                }
                else
                {
                    inputStatusMsg.defaultText = _statusMessage;
                    inputStatusMsg.value = string.Empty;
                }
            }
        }

        public void UpdateFeatTitle()
        {
            // A positive title code is looked up in the featInfo table; if no SpecFeatInfo
            // matches, the label and sprites keep what they showed before.
            if (Singleton<Player>.Instance.TitleCode > 0)
            {
                StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("featInfo", (long)Singleton<Player>.Instance.TitleCode);
                if (null != data)
                {
                    SpecFeatInfo featDataEntry = data as SpecFeatInfo;
                    if (featDataEntry != null)
                    {
                        featTitleLabel.text = featDataEntry.title;
                        string flagSpriteName = SpriteNameStringHelper.GetFeatBadgeSmallFlag(featDataEntry.grade);
                        string iconSpriteName = SpriteNameStringHelper.GetFeatBadgeIcon(featDataEntry.badge);
                        featFlagSprite.alpha = 1;
                        featIconSprite.alpha = 1;
                        Singleton<UIAtlasManager>.Instance.SetUISprite(featFlagSprite, CorgiConst.UNIT_PORTRAIT, flagSpriteName);
                        Singleton<UIAtlasManager>.Instance.SetUISprite(featIconSprite, CorgiConst.UNIT_PORTRAIT, iconSpriteName);
                    }
                }
            }
            else
            {
                featTitleLabel.text = GameDataString.GetString("DefaultFeatTitle");
                // Alpha 0 hides the badge sprites without deactivating them; the branch above sets
                // alpha back to 1.
                featFlagSprite.alpha = 0;
                featIconSprite.alpha = 0;
            }
        }
    }

}
