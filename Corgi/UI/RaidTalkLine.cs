/*
 * Shows raid chat one line at a time in a popup, using two labels that swap roles: the active
 * label rests at local y 0 and the backup label at y -40. A new message appears at once when
 * nothing is pending; otherwise it joins a queue. Every updateDelay seconds, UpdateRaidTalk either
 * closes the popup when the queue is empty or writes the next message into the backup label and
 * tweens both labels up 40 units over switchDuration. SwitchLabels then swaps the roles, snaps
 * both labels back to their rest positions and schedules the next tick.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public sealed class RaidTalkLine : PopupBase
    {
        [SerializeField]
        private UILabel raidTalkLabel0;

        [SerializeField]
        private UILabel raidTalkLabel1;

        /// <summary>
        /// Each of these refers to raidTalkLabel0 or raidTalkLabel1, and SwitchLabels exchanges
        /// them after every roll.
        /// </summary>
        private UILabel _activeLabel;

        private UILabel _backupLabel;

        [SerializeField]
        private float updateDelay = 5.0f;

        [SerializeField]
        private float switchDuration = 0.5f;

        private Vector3 _activeLabelPosition = new Vector3(0, 0, 0);
        private Vector3 _backupLabelPosition = new Vector3(0, -40, 0);

        private Queue<string> messageQueue = new Queue<string>();

        /// <summary>
        /// True from the start of a roll until SwitchLabels finishes, so AddRaidTalk queues new
        /// messages instead of writing into a label that is moving.
        /// </summary>
        private bool _rolling;

        public string ActiveLabelText
        {
            set
            {
                if (_activeLabel != null)
                    _activeLabel.text = value;
            }
        }

        public string BackupLabelText
        {
            set
            {
                if (_backupLabel != null)
                    _backupLabel.text = value;
            }
        }

        protected override void Awake()
        {
            this.CorgiWidgetType = UIWidgetType.RaidTalkLine;
            base.Awake();

            _activeLabel = raidTalkLabel0;
            _backupLabel = raidTalkLabel1;

            ResetPosition();
        }

        public void AddRaidTalk(string nickName, string message)
        {
            string raidTalk = CorgiString.Format("{0}: {1}", nickName, message);
                
            Debug.LogWarning(raidTalk);

            // While a tick is scheduled or a roll is running, new messages wait in the queue rather
            // than overwrite the one on screen. Each later tick rolls in one queued message.
            if (IsInvoking("UpdateRaidTalk") || _rolling) {
                this.messageQueue.Enqueue(raidTalk);
            } else {
                if (!this.IsOpen)
                    OpenAlpha(0.5f);

                this.ActiveLabelText = raidTalk;
                // Later AddRaidTalk calls see this pending Invoke through IsInvoking, so the
                // message now shown stays for at least updateDelay seconds.
                Invoke("UpdateRaidTalk", updateDelay);
            }
        }

        private void UpdateRaidTalk()
        {
            if (this.messageQueue.Count == 0)
            {
                CloseAlpha(0.5f);
                return;
            }

            if (!this.IsOpen)
                OpenAlpha(0.5f);

            string raidTalk = this.messageQueue.Dequeue();
            this.BackupLabelText = raidTalk;
            RollLabels();
        }

        private void RollLabels() {
            if (this._activeLabel != null && this._backupLabel != null)
            {
                _rolling = true;
                // The old line moves from 0 to 40 while the new one rises from -40 to 0. Only the
                // second tween's completion triggers SwitchLabels.
                LeanTween.moveLocalY(this._activeLabel.gameObject, 40, switchDuration);
                LeanTween.moveLocalY(this._backupLabel.gameObject, 0, switchDuration).setOnComplete(SwitchLabels);
            }

        }

        private void SwitchLabels()
        {
            Vector3 pos = this.raidTalkLabel0.transform.position;
            // Example: after a roll label0 sits at 40 and label1 at 0, so label1 is lower and
            // becomes active. ResetPosition then sends label0 back to -40, ready for the next
            // message.
            if (pos.y < this.raidTalkLabel1.transform.position.y)
            {
                this._activeLabel = this.raidTalkLabel0;
                this._backupLabel = this.raidTalkLabel1;
            }
            else
            {
                this._activeLabel = this.raidTalkLabel1;
                this._backupLabel = this.raidTalkLabel0;
            }

            ResetPosition();
            _rolling = false;
            // Each completed roll schedules one more tick, so messages keep rolling until the
            // queue empties and UpdateRaidTalk closes the popup.
            Invoke("UpdateRaidTalk", updateDelay);
        }

        private void ResetPosition()
        {
            if (this._activeLabel != null)
                this._activeLabel.transform.localPosition = this._activeLabelPosition;
            if (this._backupLabel != null)
                this._backupLabel.transform.localPosition = this._backupLabelPosition;
        }
    }
}
