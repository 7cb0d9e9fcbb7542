/*
 * A single row in the social mail list. SetSlotMail fills in the sender name, title, portrait,
 * date and message from a Mail. It then shows either the reward or the delete controls, depending
 * on the mail type and its read or claimed state. The button handlers send MailRead, MailDelete
 * and MailReward requests through CorgiClient. Each callback re-renders the row from cachedMail
 * before it opens popups, removes the row from ownerScrollList or plays reward feedback.
 */
using UnityEngine;
using System;
using System.Collections;
using Corgi.Spec;
using Corgi.Protocol;
using Corgi.GameLogic;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class SlotItemMail : MonoBehaviour
	{
		#region Public
		[HideInInspector] public SocialPopupManager socialPopupManager;
		/// <summary>
		/// Its DeleteMail is what actually removes this row after a successful delete request.
		/// </summary>
		[HideInInspector] public SocialMailScrollList ownerScrollList;              //uiMailList가 아닌이유는 다른 클래스랑 이름이 같아서.
		[HideInInspector] public UIScrollView ownerScrollview;

		public UILabel SenderNameLabel;
		public UILabel SendDateLabel;
		public UILabel MailTextLabel;
		public UILabel SenderTitleNameLabel;
		public UISprite BGSprite;
		public UISprite CharacterPicSprite;
		public UIButton DeleteMailButton;
		public UIButton RewardMailButton; 
		public AttendanceRewardSlot rewardSlot;
		/// <summary>
		/// Set from the GameObject name on each SetSlotMail call, so it only means anything while
		/// the owning list names slots with integers.
		/// </summary>
		public int mailIndex;
		#endregion
		#region Private
		/// <summary>
		/// The last mail passed to SetSlotMail; every request and callback acts on it, so the read
		/// and reward callbacks can re-render the row without new data.
		/// </summary>
		private Mail cachedMail;
		/// <summary>
		/// Guards against sending a second delete request while one is pending; it is reset only
		/// when SetSlotMail runs again, so a failed delete leaves the button inert until then.
		/// </summary>
		private bool isDelete = false;
		#endregion
		#region MonoBehaviour
		/// <summary>
		/// Hides all action controls and the reward slot until SetSlotMail decides which ones
		/// apply.
		/// </summary>
		private void Awake()
		{
			if(DeleteMailButton)
				DeleteMailButton.gameObject.SetActive(false);
			if(RewardMailButton)
				RewardMailButton.gameObject.SetActive(false);

			if (rewardSlot != null)
				rewardSlot.gameObject.SetActive(false);
		}
		#endregion

		public void SetSlotMail(Mail mail)
		{
			if(mail == null)
				return;
			cachedMail = mail;
			// Convert.ToInt32 throws on a non-numeric name; a name such as "-3" gives index 3.
			mailIndex = Math.Abs(Convert.ToInt32(name));
			isDelete = false;
		
			// SendDateTime must be parseable by DateTime.Parse or this throws; the label shows
			// year.month.day without zero padding.
			DateTime date = DateTime.Parse(mail.SendDateTime);
			SendDateLabel.text = CorgiString.Format("{0}.{1}.{2}",
				date.Year,
				date.Month,
				date.Day);
			string mailString = string.Empty;
			if(mail.Message != null)
				mailString = mail.Message;

			// The "\\r" literal is a backslash followed by r, so this strips that two-character
			// text sequence rather than a carriage return.
			mailString = mailString.Replace("\\r", string.Empty);

			string portraitName = null;
			if (SenderTitleNameLabel != null)
				SenderTitleNameLabel.text = string.Empty;

			// Global mail and mail with no sender nickname are treated as system mail: slashes are
			// stripped from the text and no player title is shown.
			if (mail.IsGlobalMail() || mail.SenderNickName == null)
			{
				mailString = mailString.Replace("/", string.Empty);
				// Raid mails use a fixed localized sender label and take the portrait sprite name
				// straight from SenderId.
				if (mail.SenderType == "raid")
				{
					SenderNameLabel.text = GameDataString.GetLabelString ("labelString_scene0_main_50");
					portraitName = mail.SenderId;
				}
				else
				{
					if (string.IsNullOrEmpty (mail.SenderNickName))
						SenderNameLabel.text = "GM";
					else
						SenderNameLabel.text = mail.SenderNickName;

					// SenderId may arrive as the literal text "null", which is treated the same as
					// empty and falls back to the default GM portrait.
					if (string.IsNullOrEmpty (mail.SenderId) || mail.SenderId == "null")
						portraitName = "ui_gm_portrait_1";
					else
						portraitName = mail.SenderId;

					if (null != SenderTitleNameLabel)
						SenderTitleNameLabel.text = string.Empty;
				}
			}
			else
			{
				// For player mail the portrait comes from the sender's character spec, and a
				// positive skin code then overrides it with the skin's portrait.
				SenderNameLabel.text = mail.SenderNickName;
				
				//portrait
				if (mail.SendCharacter != -1)
				{
					SpecCharacterInfo specChr = (SpecCharacterInfo)Singleton<CorgiStaticData>.Instance.GetData("characterInfo", (long)mail.SendCharacter);
					if (specChr != null)
					{
						portraitName = specChr.PortraitName;
					}
				}

				//skin
				if(mail.SenderSkinCode > 0)
				{
					var SkinData = CorgiLogicHelper.GetCharacterModelInfo(mail.SenderSkinCode);
					if(SkinData != null)
						portraitName = SkinData.portrait;
				}

				if (SenderTitleNameLabel != null)
				{
					// A TitleCode with no featInfo entry shows the default title; an entry of
					// another spec type leaves the label empty.
					StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("featInfo", (long)mail.TitleCode);
					if (data != null)
					{
						SpecFeatInfo specFeat = data as SpecFeatInfo;
						if (specFeat != null)
						{
							SenderTitleNameLabel.text = specFeat.title;
						}
					}
					else
					{
						SenderTitleNameLabel.text = GameDataString.GetString("DefaultFeatTitle");
					}
				}
			}

			MailTextLabel.enabled = true;
			MailTextLabel.text = mailString;
			// portraitName can still be null here, for example for a player mail with
			// SendCharacter -1 and no skin.
			Singleton<UIAtlasManager>.Instance.SetUISprite(CharacterPicSprite, CorgiConst.UNIT_PORTRAIT, portraitName, false, 1.0f);

			// For reward mail, unclaimed attachments show the reward button and an enabled slot.
			// Claimed ones clear the slot, show its deleted label and swap in the delete button.
			if (mail.MailType == "reward")
			{
				RewardMailButton.gameObject.SetActive(true);
				DeleteMailButton.gameObject.SetActive(false);
				rewardSlot.gameObject.SetActive(true);
				rewardSlot.mailDeleteLabel.SetActive(false);
				rewardSlot.SetMailRewardItem(mail.AttachType, mail.AttachValue, mail.AttachStack);
				if(mail.AttachGet)
				{
					RewardMailButton.gameObject.SetActive(false);
					DeleteMailButton.gameObject.SetActive(true);
					rewardSlot.Clear();
					rewardSlot.IsEnabled = false;
					rewardSlot.mailDeleteLabel.SetActive(true);
				}
				else
				{
					rewardSlot.IsEnabled = true;
					RewardMailButton.gameObject.SetActive(true);
					DeleteMailButton.gameObject.SetActive(false);
				}
			}
			else //기본
			{
				// Plain mail shows no reward UI, and it can only be deleted once it has been read.
				RewardMailButton.gameObject.SetActive(false);
				rewardSlot.gameObject.SetActive(false);
				DeleteMailButton.gameObject.SetActive(false);
				if (cachedMail.IsRead)
				{
					DeleteMailButton.gameObject.SetActive(true);  
				}
			}
		}

		/// <summary>
		/// Fits the row's BoxCollider to the background sprite, 20 units taller. For example, a
		/// height of 162 gives size (w, 182, 0) and center y = (162 - 122) * -0.5 = -20; heights up
		/// to 122 keep the center at 0.
		/// </summary>
		void SetColliderSize()
		{
			if (transform.GetComponent<Collider>() == null || BGSprite == null)
				return;

			BoxCollider boxCollider = (BoxCollider)transform.GetComponent<Collider>();
			
			if(boxCollider != null)
			{
				int width = BGSprite.width;
				int height = BGSprite.height;
				
				Vector3 colliderPosition = Vector3.zero;
			
				Vector3 colliderSize = new Vector3(width, height+20, 0);
				
				colliderPosition.y = height > 122 ? (height - 122) * -0.5f : 0.0f;

				boxCollider.size = colliderSize;
				boxCollider.center = colliderPosition;
			}
		}


		/// <summary>
		/// Feedback after a successful claim. Ticket or gacha attachments with a stack above 1 open
		/// the multi-reward popup. A single one shows a tooltip for the first merged item and for
		/// the first stacked item. Any other type plays the item sound and the equip effect.
		/// </summary>
		private void NotifyRewardGet(Mail rewardMail, ItemChanges itemChanges, ResourceResult resourceResult)
		{
			if (rewardMail == null || rewardMail.MailType != "reward")
				return;
			
			string itemType = rewardMail.AttachType;
			long itemId = rewardMail.AttachValue;
			int stack = rewardMail.AttachStack;
			
			// When the ticket set is missing from shopTicketSetInfo, nothing is shown for a single
			// ticket or gacha reward.
			if (itemType == "gacha" || itemType == "ticket")
			{
				if(stack > 1 )
				{
					socialPopupManager.multiRewardPopup.Open();
					socialPopupManager.multiRewardPopup.SetItemList( itemChanges, resourceResult );
					return;
				}

				SpecShopTicketSetInfo specTicketSet = (SpecShopTicketSetInfo)Singleton<CorgiStaticData>.Instance.GetData("shopTicketSetInfo", itemId);
				if (specTicketSet != null)
				{
					ItemTooltipDialog dlg = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
					if (dlg != null)
					{
						List<IInventoryItem> items = new List<IInventoryItem>();
						List<DropItem> stackItems = new List<DropItem>();
						// Only the first entry of each merged list is shown; if both lists have
						// entries, the stacked item is set on the same dialog after the unstacked
						// one.
						if (CorgiLogicHelper.GetMergedItemChangeList(itemChanges, ref items, ref stackItems) == true)
						{
							if (items.Count > 0)
							{
								IInventoryItem item = items[0];
								string message = CorgiString.Format(GameDataString.GetString("DialogTextMailRewardTicketUse"), specTicketSet.label);
								dlg.Active = true;
								dlg.SetTooltip(item);
								dlg.OpenMailRewardGet();
								dlg.SetActiveMailRewardGet(message, true);
							}

							if (stackItems.Count > 0)
							{
								DropItem stackItem = stackItems[0];
								IInventoryItem item = stackItem.Item;
								string message = CorgiString.Format(GameDataString.GetString("DialogTextMailRewardTicketUse"), specTicketSet.label);
								dlg.Active = true;
								dlg.SetTooltip(item);
								dlg.TooltipSlot.Stack = stackItems[0].Stack;
								dlg.OpenMailRewardGet();
								dlg.SetActiveMailRewardGet(message, true);
							}
						}
						
						SoundHelper.PlayUISound ("sound_ui_gacha_result");
					}
					
				}
			}
			else //장비 | 아이템드랍
			{
				//get
				SoundHelper.PlayUISound("sound_ui_get_item");
				if (rewardSlot != null)
				{
					rewardSlot.ShowEquipEffect(CorgiLayer.EffectLayer);
				}
			}
			
		}

		public void OnReadMailButton()
		{			
			// The detail popup is opened only from the callback, so a failed read request shows
			// nothing.
			Singleton<CorgiClient>.Instance.Request(new MailRead(cachedMail, OnReadMailCallback));
		}

		void OnReadMailCallback(CorgiRequest req)
		{
			if (!req.IsOk)
				return;

			// 읽은 메일은 체크 표시 표현해 줍니다.
			SetSlotMail(cachedMail);
			// SetSlotMail must run first so the row, such as its delete button, reflects the new
			// read state before the detail popup binds to it.
			socialPopupManager.mailDetailPopup.Open();
			socialPopupManager.mailDetailPopup.SetSlotMail(cachedMail, this);
			socialPopupManager.RequestMailCheck();
		}

		public void OnDeleteMailButton()
		{
			// Ignores taps on mail already marked Deleted and repeat taps while a request is
			// pending.
			if (cachedMail.Deleted || isDelete)
				return;
			isDelete = true;
			Singleton<CorgiClient>.Instance.Request(new MailDelete(cachedMail, OnDeleteMailCallback));
		}

		void OnDeleteMailCallback(CorgiRequest req)
		{
			if (!req.IsOk)
				return;

			// The owning list handles removal; this row does not destroy itself.
			ownerScrollList.DeleteMail(this);
		}

		public void OnRewardGetButton()
		{
			// Already-claimed attachments are ignored, so the claim can only be requested while
			// AttachGet is false.
			if (cachedMail == null || cachedMail.AttachGet == true)
				return;
			OpenRewardGetDialog(cachedMail.AttachType, cachedMail.AttachValue);
		}

		/// <summary>
		/// Only ticket or gacha attachments with a known ticket set ask for Yes/No confirmation.
		/// Every other type, or a missing spec, goes straight to the Yes path and sends the claim
		/// request.
		/// </summary>
		public void OpenRewardGetDialog(string attachType, long attachValue)
		{
			string message = null;
			switch (attachType)
			{
			case "ticket":
			case "gacha":
				SpecShopTicketSetInfo specTicketSet = (SpecShopTicketSetInfo)Singleton<CorgiStaticData>.Instance.GetData("shopTicketSetInfo", attachValue);
				if (specTicketSet != null)
					message = CorgiString.Format(GameDataString.GetString("DialogTextMailRewardUse"), specTicketSet.label);
				break;
			}
			if (message == null)
			{
				OnRewardGetDialogHandler(DialogAnswerType.Yes);
			}
			else
			{
				Dialog dlg = Singleton<GamePhaseManager>.Instance.GetDialogUI();
				if (dlg != null)
					dlg.ShowDialog(message, DialogType.YesNo, OnRewardGetDialogHandler);
			}
		}
		
		void OnRewardGetDialogHandler(DialogAnswerType answerType)
		{
			// A No answer, or a row with no mail, sends nothing.
			if (answerType == DialogAnswerType.Yes && cachedMail != null)
			{
				Singleton<CorgiClient>.Instance.Request(new MailReward(cachedMail, OnRewardGetCallback));
			}
		}

		void OnRewardGetCallback(CorgiRequest req)
		{
			if (!req.IsOk)
				return;

			MailReward mailRewardReq = req as MailReward;
			if (mailRewardReq == null)
				return;

			// 받은 보상 메일은 삭제 버튼을 뽑아 줍니다.
			SetSlotMail(cachedMail);

			if (rewardSlot != null)
				rewardSlot.Emphasize(1.2f, 0.2f);

			NotifyRewardGet(cachedMail, mailRewardReq.ItemChanges, mailRewardReq.ResourceResult);
		}

		public void OnReplyMailButton()
		{
			SendMailPopup sendMailPopup = Singleton<GamePhaseManager>.Instance.GetSendMailPopup();
			if (sendMailPopup == null)
				return;

			sendMailPopup.SetUserID(cachedMail.SenderNickName);
			sendMailPopup.Open();
		}

		#region CallBack
		/// <summary>
		/// System and global mails have no player to look up; for player mail, user info is
		/// requested only when the friend info dialog exists.
		/// </summary>
		void OnPressingCharacterCallback(int buttonId)
		{
			if (cachedMail == null)
				return;
			if (cachedMail.IsGlobalMail() || cachedMail.SenderNickName == null)
				return;

			FriendInfoDialog dlg = Singleton<GamePhaseManager>.Instance.GetFriendInfoDialog();
			if (dlg != null)
				Singleton<GamePhaseManager>.Instance.RequestUserInfo(cachedMail.SenderId, null);
		}

		/// <summary>
		/// Tapping the portrait behaves exactly like the read button.
		/// </summary>
		void OnClickPortraitButton(int buttonId)
		{
			OnReadMailButton();
		}
		#endregion CallBack
	}
}
