/*
 * Raid chat window built on a scrolling list: incoming messages are appended as RaidTalkScrollItem
 * rows, and submitted input is sent through the combat scene manager.
 */
using UnityEngine;
using System;

namespace Corgi.UI
{
    public class RaidTalkDialog : ScrollUnitDialog
    {
        [SerializeField]
        private UIInput RaidTalkInput;

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.RaidTalkDialog;

            base.Awake();
        }

        protected override void Start()
        {
            base.Start();

            Title = GameDataString.GetString("RaidTalkDialogTitle");
        }

        public void ClearRaidTalk()
        {
            scrollUnitInfoList.Clear();
        }

        public void AddRaidTalk(string nickName, string talkMessage, long timeStamp)
        {
            if (string.IsNullOrEmpty(nickName) || string.IsNullOrEmpty(talkMessage))
            {
                return;
            }

            // Messages that are empty after trimming, such as a run of spaces, are dropped.
            talkMessage = talkMessage.Trim();

            if (string.IsNullOrEmpty(talkMessage))
            {
                return;
            }

            RaidTalkScrollUnitInfo unitInfo = new RaidTalkScrollUnitInfo(nickName, talkMessage, timeStamp);

            this.AddScrollUnitInfo<RaidTalkScrollItem>(unitInfo);
        }

        public void OnSubmit()
        {
            string sendMessage = RaidTalkInput.value;

            // The input is cleared before sending, so the text is gone even when no combat scene
            // manager is present.
            RaidTalkInput.value = null;

            Debug.LogWarning("OnSubmit : " + sendMessage);

            if (string.IsNullOrEmpty(sendMessage))
            {
                return;
            }

            CombatSceneManager manager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
            if(manager != null)
            {
                manager.SendRaidTalkMessage(sendMessage);
            }
        }

        private void Test()
        {

        }

        public override void Open()
        {
            base.Open();

            if(RaidTalkInput != null)
            {
                // Focuses the input so the player can type right away.
                RaidTalkInput.isSelected = true;
            }
        }
    }
}
