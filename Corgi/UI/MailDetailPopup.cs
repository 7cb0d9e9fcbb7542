/*
 * Shows one mail in a detail popup and handles its buttons. SetSlotMail fills the date, text,
 * sender name, portrait and title, and picks the visible buttons. Reward mails get the reward slot
 * with a claim or delete button depending on AttachGet. Global non-reward mails get delete only,
 * and other mails get the user buttons. The mail and its list slot are cached so later button
 * handlers act on them. A claim runs OnRewardGetButton, then OpenRewardGetDialog, then
 * OnRewardGetDialogHandler, which sends MailReward. OnRewardGetCallback then redraws the popup and
 * slot from the same mail and calls NotifyRewardGet for a type-specific result display.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

using Corgi.UI.SocialPopupElement;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class MailDetailPopup : DialogBase
    {
        /// <summary>
        /// List entry that opened this popup; delete and the post-claim refresh both go through it,
        /// so SetSlotMail must have run first.
        /// </summary>
        private SlotItemMail cachedMailSlot = null;

        public UILabel SenderNameLabel;
        public UILabel SendDateLabel;
        public UILabel MailTextLabel;
        public UILabel SenderTitleNameLabel;
        public UISprite CharacterPicSprite;
        public UIButton DeleteMailButton;
        public UIButton RewardMailButton;
        public GameObject UserButtons;
        public GameObject ItemButtons;
        public AttendanceRewardSlot rewardSlot;

        /// <summary>
        /// Null until SetSlotMail runs; the claim, profile and reward handlers return early while
        /// it is null.
        /// </summary>
        private Mail cachedMail = null;

        /// <summary>
        /// Write-only helper that skips the assignment when the label is not wired in the scene.
        /// </summary>
        private string SenderNameLabelText
        {
            set
            {
                if (SenderNameLabel != null)
                {
                    SenderNameLabel.text = value;
                }
            }
        }

        public override void Close()
        {
            base.Close();
        }

        public void SetSlotMail(Mail mail, SlotItemMail mailSlot)
        {
            // Both button groups are hidden first, and exactly one of the later branches turns a
            // group back on.
            UserButtons.SetActive(false);
            ItemButtons.SetActive(false);

            cachedMail = mail;
            cachedMailSlot = mailSlot;

            if (SenderTitleNameLabel != null)
            {
                SenderTitleNameLabel.text = string.Empty;
            }

            // DateTime.Parse throws on text it cannot read. Month and day print without zero
            // padding, so month 3, day 5 appears as "3" and "5" between the dots.
            DateTime sentTime = DateTime.Parse(mail.SendDateTime);
            SendDateLabel.text = CorgiString.Format("{0}.{1}.{2}", sentTime.Year, sentTime.Month, sentTime.Day);
            string message = string.Empty;
            if (mail.Message != null)
            {
                message = mail.Message;
            }
            // Removes the two-character text backslash followed by r, not a real carriage-return
            // character.
            message = message.Replace("\\r", string.Empty);

            string unitCharacterId = null;

            // System-style path for global mail or mail with no sender nickname; every "/" is
            // stripped from its text.
            if (mail.IsGlobalMail() || mail.SenderNickName == null)
            {
                message = message.Replace("/", string.Empty);
                // Raid mail gets a fixed sender label and uses SenderId directly as the portrait
                // sprite name.
                if (mail.SenderType == "raid")
                {
                    SenderNameLabelText = GameDataString.GetLabelString("labelString_scene0_main_50");
                    unitCharacterId = mail.SenderId;
                }
                else
                {
                    if (string.IsNullOrEmpty(mail.SenderNickName))
                    {
                        SenderNameLabel.text = "GM";
                    }
                    else
                    {
                        SenderNameLabel.text = mail.SenderNickName;
                    }

                    // The literal text "null" is treated like an empty id, so both fall back to
                    // the GM portrait.
                    if (string.IsNullOrEmpty(mail.SenderId) || mail.SenderId == "null")
                    {
                        unitCharacterId = "ui_gm_portrait_1";
                    }
                    else
                    {
                        unitCharacterId = mail.SenderId;
                    }

                    if (null != SenderTitleNameLabel)
                    {
                        SenderTitleNameLabel.text = string.Empty;
                    }
                }
            }
            else
            {
                SenderNameLabelText = mail.SenderNickName;

                // -1 means no sending character; the portrait id then stays null.
                if (mail.SendCharacter != -1)
                {
                    SpecCharacterInfo senderSpec = (SpecCharacterInfo)Singleton<CorgiStaticData>.Instance.GetData("characterInfo", mail.SendCharacter);
                    if (null != senderSpec)
                    {
                        unitCharacterId = senderSpec.PortraitName;
                    }
                }

                if (null != SenderTitleNameLabel)
                {
                    // A title is found by TitleCode. A found entry that is not a SpecFeatInfo
                    // leaves the label empty from the earlier clear, and no entry shows the
                    // default title.
                    StaticSpecData titleData = Singleton<CorgiStaticData>.Instance.GetData("featInfo", mail.TitleCode);
                    if (null != titleData)
                    {
                        SpecFeatInfo titleSpec = titleData as SpecFeatInfo;
                        if (null != titleSpec)
                        {
                            SenderTitleNameLabel.text = titleSpec.title;
                        }
                    }
                    else
                    {
                        SenderTitleNameLabel.text = GameDataString.GetString("DefaultFeatTitle");
                    }
                }
            }

            // unitCharacterId may still be null here, when no portrait was determined above.
            Singleton<UIAtlasManager>.Instance.SetUISprite(CharacterPicSprite, CorgiConst.UNIT_PORTRAIT, unitCharacterId, false);

            if (mail.MailType == "reward")
            {
                this.UserButtons.SetActive(false);
                this.ItemButtons.SetActive(true);

                this.RewardMailButton.gameObject.SetActive(true);
                this.DeleteMailButton.gameObject.SetActive(false);

                this.rewardSlot.gameObject.SetActive(true);
                this.rewardSlot.mailDeleteLabel.SetActive(false);
                // The attachment is drawn first; the already-claimed branch below then clears it
                // and shows the deleted label.
                this.rewardSlot.SetMailRewardItem(mail.AttachType, mail.AttachValue, mail.AttachStack);

                // Already claimed: the claim button gives way to delete and the slot is disabled.
                // Unclaimed: the slot stays enabled with the claim button.
                if (true == mail.AttachGet)
                {
                    this.RewardMailButton.gameObject.SetActive(false);
                    this.DeleteMailButton.gameObject.SetActive(true);
                    this.rewardSlot.Clear();
                    this.rewardSlot.IsEnabled = false;
                    this.rewardSlot.mailDeleteLabel.SetActive(true);
                }
                else
                {
                    this.rewardSlot.IsEnabled = true;
                    this.RewardMailButton.gameObject.SetActive(true);
                    this.DeleteMailButton.gameObject.SetActive(false);
                }
            }
            else
            {
                // Global non-reward mail looks like a claimed reward mail (delete only). Player
                // mail shows the user buttons instead.
                if (mail.IsGlobalMail())
                {
                    this.UserButtons.SetActive(false);
                    this.ItemButtons.SetActive(true);
                    this.RewardMailButton.gameObject.SetActive(false);
                    this.DeleteMailButton.gameObject.SetActive(true);
                    this.rewardSlot.Clear();
                    this.rewardSlot.IsEnabled = false;
                    this.rewardSlot.mailDeleteLabel.SetActive(true);
                }
                else
                {
                    this.UserButtons.SetActive(true);
                    this.ItemButtons.SetActive(false);
                }
            }

            // The label is enabled again before the text is set.
            MailTextLabel.enabled = true;
            MailTextLabel.text = message;

        }

        public void OnDeleteMailButton()
        {
            // Deletion is delegated to the list slot, which must be the one cached by SetSlotMail.
            cachedMailSlot.OnDeleteMailButton();
            Close();
        }

        public void OnRewardGetButton()
        {
            // Stops a second claim of an attachment already taken.
            if (cachedMail == null || cachedMail.AttachGet == true)
            {
                return;
            }
            OpenRewardGetDialog(cachedMail.AttachType, cachedMail.AttachValue);
        }

        public void OnPressingCharacterCallback()
        {
            if (cachedMail == null)
            {
                return;
            }

            // Same test as the system-style branch in SetSlotMail, so only player-sent mail can
            // open a sender profile.
            if (cachedMail.IsGlobalMail() || cachedMail.SenderNickName == null)
            {
                return;
            }

            // The dialog is only checked for existence; the info request itself goes through
            // RequestUserInfo with the sender id.
            FriendInfoDialog friendInfoDialog = Singleton<GamePhaseManager>.Instance.GetFriendInfoDialog();
            if (friendInfoDialog != null)
            {
                Singleton<GamePhaseManager>.Instance.RequestUserInfo(cachedMail.SenderId);
            }

        }

        /// <summary>
        /// Builds a Yes/No confirmation only for ticket or gacha (shopTicketSetInfo) and stamina
        /// (shopStaminaPotionInfo) attachments whose spec is found. For any other type or a missing
        /// spec, the message stays null and the claim goes ahead at once.
        /// </summary>
        public void OpenRewardGetDialog(string attachType, long attachValue)
        {
            string message = null;

            switch (attachType)
            {
                case "ticket":
                case "gacha":
                    {
                        SpecShopTicketSetInfo spec = (SpecShopTicketSetInfo)Singleton<CorgiStaticData>.Instance.GetData("shopTicketSetInfo", attachValue);
                        if (null != spec)
                        {
                            message = CorgiString.Format(GameDataString.GetString("DialogTextMailRewardUse"), spec.label);
                        }
                    }
                    break;

                case "stamina":
                    {
                        SpecShopStaminaPotionInfo spec = (SpecShopStaminaPotionInfo)Singleton<CorgiStaticData>.Instance.GetData("shopStaminaPotionInfo", attachValue);
                        if (null != spec)
                        {
                            message = CorgiString.Format(GameDataString.GetString("DialogTextMailRewardUse"), spec.label);
                        }
                    }
                    break;

                default:
                    {
                        message = null;
                    }
                    break;
            }

            if (null == message)
            {
                // Calls the handler directly with Yes, so the claim request is sent without
                // asking.
                this.OnRewardGetDialogHandler(DialogAnswerType.Yes);
            }
            else
            {
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if (null != dialog)
                {
                    // The handler is called with the player's answer; any answer other than Yes
                    // ends the claim.
                    dialog.ShowDialog(message, DialogType.YesNo, OnRewardGetDialogHandler);
                }
            }
        }

        private void OnRewardGetDialogHandler(DialogAnswerType answerType)
        {
            if (answerType != DialogAnswerType.Yes)
            {
                return;
            }

            if (cachedMail == null)
            {
                return;
            }
            // The cached mail goes to the request; OnRewardGetCallback reads cachedMail again
            // afterwards.
            Singleton<CorgiClient>.Instance.Request(new MailReward(cachedMail, OnRewardGetCallback));
        }

        private void OnRewardGetCallback(CorgiRequest req)
        {
            if (req.IsOk == false)
            {
                return;
            }

            MailReward cachedMailReward = req as MailReward;
            if (cachedMailReward == null)
            {
                return;
            }

            // Redraws the popup and the list entry from the same cached mail object after the
            // reply, so both pick up its state as it now stands.
            SetSlotMail(cachedMail, cachedMailSlot);
            cachedMailSlot.SetSlotMail(cachedMail);

            if (rewardSlot != null)
            {
                rewardSlot.Emphasize(1.2f, 0.2f);
            }

            // The item changes from the reply are passed on so ticket and gacha results can be
            // shown.
            NotifyRewardGet(cachedMail, cachedMailReward.ItemChanges);
        }

        private void NotifyRewardGet(Mail rewardMail, ItemChanges itemChanges)
        {
            // Only reward mails get a result display.
            if (rewardMail == null || rewardMail.MailType != "reward")
            {
                return;
            }

            string attachType = rewardMail.AttachType;
            long attachValue = rewardMail.AttachValue;
            
            if (attachType == "stamina")
            {
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();

                if (null != dialog)
                {
                    SpecShopStaminaPotionInfo spec = (SpecShopStaminaPotionInfo)Singleton<CorgiStaticData>.Instance.GetData("shopStaminaPotionInfo", attachValue);

                    if (null != spec)
                    {
                        // Amounts up to 100 are shown as the number; anything larger shows "100%".
                        // For example, 50 prints "50" and 150 prints "100%".
                        string recoveryAmount = (spec.amount <= 100) ? spec.amount.ToString() : "100%";
                        string message = CorgiString.Format(GameDataString.GetString("DialogTextMailRewardStaminaUse"), spec.label, recoveryAmount);

                        // The image sub page is selected before reading CurDialogSubPage, whose
                        // inventory slot is cleared and given the potion icon.
                        dialog.SetSubPage(DialogSubType.Image);

                        DialogSubPageSet dialogSubPage = dialog.CurDialogSubPage;
                        if (null != dialogSubPage)
                        {
                            InventorySlot slot = dialogSubPage.inventorySlot;
                            if (null != slot)
                            {
                                slot.Clear();
                                slot.SetIcon(spec.icon);
                            }
                        }

                        dialog.ShowDialog(message, DialogType.OKOnly);
                        dialog.Title = GameDataString.GetString("StaminaRecovery");
                        SoundHelper.PlayUISound("sound_ui_enhance_gauge");
                    }
                }
            }
            else if (attachType == "gacha" || attachType == "ticket")
            {
                SpecShopTicketSetInfo spec = (SpecShopTicketSetInfo)Singleton<CorgiStaticData>.Instance.GetData("shopTicketSetInfo", attachValue);
                if (null != spec)
                {
                    ItemTooltipDialog itemTooltipDialog = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
                    if (null != itemTooltipDialog)
                    {
                        List<IInventoryItem> skillEquipItemList = new List<IInventoryItem>();
                        List<DropItem> etcItemList = new List<DropItem>();
                        // Splits the reply's changes into skill/equip items and other drops;
                        // nothing is shown if this returns false.
                        if (CorgiLogicHelper.GetMergedItemChangeList(itemChanges, ref skillEquipItemList, ref etcItemList))
                        {
                            // Only the first entry of each list is used, and both blocks set up
                            // the same tooltip dialog.
                            if (skillEquipItemList.Count > 0)
                            {
                                IInventoryItem item = skillEquipItemList[0];
                                string message = CorgiString.Format(GameDataString.GetString("DialogTextMailRewardTicketUse"), spec.label);
                                itemTooltipDialog.Active = true;
                                itemTooltipDialog.SetTooltip(item);
                                itemTooltipDialog.OpenMailRewardGet();
                                itemTooltipDialog.SetActiveMailRewardGet(message, true);
                            }

                            if (etcItemList.Count > 0)
                            {
                                DropItem dropItem = etcItemList[0];
                                IInventoryItem item = dropItem.Item;
                                string message = CorgiString.Format(GameDataString.GetString("DialogTextMailRewardTicketUse"), spec.label);
                                itemTooltipDialog.Active = true;
                                itemTooltipDialog.SetTooltip(item);
                                // The stack count comes from the drop entry and is set after
                                // SetTooltip.
                                itemTooltipDialog.TooltipSlot.Stack = etcItemList[0].Stack;
                                itemTooltipDialog.OpenMailRewardGet();
                                itemTooltipDialog.SetActiveMailRewardGet(message, true);
                            }
                        }
                        // Plays whenever the spec and tooltip dialog exist, even when the merge
                        // returned false.
                        SoundHelper.PlayUISound("sound_ui_gacha_result");
                    }
                }
            }
            else
            {
                // Every other attachment type gets a generic sound and an effect on the reward
                // slot.
                SoundHelper.PlayUISound("sound_ui_get_item");
                if (rewardSlot != null)
                {
                    rewardSlot.ShowEquipEffect(CorgiLayer.EffectLayer);
                }
            }
        }

        public void OnReplyMailButton()
        {
            SendMailPopup sendMailPopup = Singleton<GamePhaseManager>.Instance.GetSendMailPopup();
            if (sendMailPopup == null)
            {
                return;
            }

            // Prefills the send popup with the sender's nickname before opening it.
            sendMailPopup.SetUserID(cachedMail.SenderNickName);
            sendMailPopup.Open();
        }
    }
}
