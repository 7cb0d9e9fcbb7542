/*
 * Claims every mail reward with one request. Awake restores the "delete after reward" toggle from
 * PlayerPrefs, and the reward click saves it back as 1 or 0 and sends it with the request. On a
 * successful reply, any item or relic change or positive gem or gold delta refreshes the mail list
 * and opens the multi-reward popup. Otherwise a plain message dialog is shown. The popup closes
 * only after a successful reply.
 */
using Corgi.GameLogic;
using Corgi.Protocol;
using UnityEngine;

namespace Corgi.UI
{
    public class ConfirmRewardAllMailPopup : DialogBase
    {
        private const string MAIL_DELETE_AFTER_REWARD = "MAIL_DELETE_AFTER_REWARD";

        [SerializeField]
        private UIToggle m_toggle;

        protected override void Awake()
        {
            base.Awake();
            // GetInt returns 0 for a key never saved, so the toggle starts unchecked the first
            // time.
            this.m_toggle.isChecked = PlayerPrefs.GetInt(MAIL_DELETE_AFTER_REWARD) > 0;
        }

        public override void Open()
        {
            base.Open();
        }

        public void OnClickReward()
        {
            bool autoDelete = m_toggle.isChecked;
            PlayerPrefs.SetInt(MAIL_DELETE_AFTER_REWARD, autoDelete ? 1 : 0);
            Singleton<CorgiClient>.Instance.Request(new MailRewardAll(autoDelete, OnCallbackReward));
        }

        private void OnCallbackReward(CorgiRequest req)
        {

            if (req.IsOk)
            {
                MailRewardAll mailRewardReq = req as MailRewardAll;
                if (mailRewardReq == null)
                {
                    return;
                }

                // Added, updated or deleted items and added or updated relics each count as a
                // change; any one non-empty list is enough.
                bool hasItemChange = mailRewardReq.ItemChanges.AddItems.Count > 0 ||
                                     mailRewardReq.ItemChanges.UpdateItems.Count > 0 ||
                                     mailRewardReq.ItemChanges.DeleteItems.Count > 0 ||
                                     mailRewardReq.ItemChanges.AddRelics.Count > 0 ||
                                     mailRewardReq.ItemChanges.UpdateRelics.Count > 0;

                // Only positive deltas count, and a null ResourceResult counts as no resource
                // gain.
                bool hasResourceRequest = mailRewardReq.ResourceResult != null && 
                                          (mailRewardReq.ResourceResult.GemDelta > 0 || mailRewardReq.ResourceResult.GoldDelta > 0 ); 

                if (hasItemChange || hasResourceRequest)
                {
                    SocialPopupManager socialPopup = Singleton<GamePhaseManager>.Instance.GetSocialDialog();

                    if (null != socialPopup && null != socialPopup.multiRewardPopup)
                    {
                        socialPopup.RefreashMail();

                        // Open comes before SetItemList because the multi-reward popup's fill
                        // coroutine waits until the open has completed.
                        socialPopup.multiRewardPopup.Open();
                        socialPopup.multiRewardPopup.SetItemList(mailRewardReq.ItemChanges, mailRewardReq.ResourceResult);
                    }
                }
                else
                {
                    Dialog dialogUI = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                    string message = Singleton<CorgiStaticStringData>.Instance.GetLabelString("rewardAllMail_6");
                    dialogUI.ShowDialog(message, DialogType.OKOnly);
                    dialogUI.Message = message;
                }

                // Reached only inside the IsOk branch, so a failed reply leaves this popup open.
                Close();
            }
        }
    }
}
