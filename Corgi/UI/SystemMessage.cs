/*
 * Banner that slides a text message down into view and back up. A message arrives through
 * Broadcast, through ShowMessage, or through SetMessage followed by Show. Show opens the popup if
 * needed, cancels running tweens and lays out the label. It then tweens the object to
 * showPositionY and, after a delay, back to hidePositionY. Text up to 10 percent wider than the
 * 620 base width is shrunk to fit, and wider text scrolls left instead.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class SystemMessage : PopupBase
    {
        private const float MESSAGE_BASE_WIDTH = 620f;

        public UILabel MessageLabel;
        public UISprite MessageIcon;
        [SerializeField]
        private Transform MessageGroup;

        private string _message;

        [SerializeField]
        private float showPositionY = 640f;
        [SerializeField]
        private float hidePositionY = 740f;
        private float _messageMaxWidth = MESSAGE_BASE_WIDTH;

        private float _showHideDuration = 0.3f;
        private float _rollingStartDelay = 1.0f;
        private float _rollingSpeed = 100.0f;

        public SystemMessage()
        {
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.SystemMessage;

            base.Awake();
            // Starts by tweening to hidePositionY, so the banner begins out of its shown position.
            Hide();
        }

        public void Broadcast(BroadcastMessage broadcastMessage)
        {
            if (broadcastMessage == null)
            {
                return;
            }

            ShowMessage(broadcastMessage.Text, broadcastMessage.Duration);
        }

        public void SetMessage(string messageText)
        {
            _message = messageText;
        }

        public void ShowMessage(string messageText, float duration)
        {
            _message = messageText;
            Show(duration);
        }

        public void Show(float duration)
        {
            if (IsOpen == false)
            {
                Open();
            }

            // Cancelling first lets a new message replace one still showing, so the old hide tween
            // cannot pull it up midway.
            LeanTween.cancel(gameObject);
            if (MessageLabel != null)
            {
                // Short text stays for duration seconds after its 0.3 second slide-in, and then
                // the hide tween starts.
                float totalDuration = duration + _showHideDuration;

                if (MessageGroup != null)
                {
                    MessageGroup.SetLocalPositionX(0);
                }

                // The label is first resized freely so its width gives the natural width of the
                // text.
                MessageLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
                MessageLabel.text = _message;

                // For example, a natural width of 650 is within 682 (620 times 1.1) and is shrunk
                // into 620, while a width of 900 scrolls.
                if (MessageLabel.width <= _messageMaxWidth * 1.1f)
                {
                    MessageLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
                    MessageLabel.width = (int)_messageMaxWidth;
                }
                else if (MessageGroup != null)
                {
                    // The scroll covers the overflow at 100 units per second. A width of 900 moves
                    // 280 units in 2.8 seconds, starting after 1.3 seconds (slide-in plus start
                    // delay).
                    float distanceToMove = MessageLabel.width - _messageMaxWidth;
                    float durationToMove = distanceToMove / _rollingSpeed;
                    LeanTween.cancel(MessageGroup.gameObject);
                    LeanTween.moveLocalX(MessageGroup.gameObject, -distanceToMove, durationToMove).setDelay(_rollingStartDelay + _showHideDuration);

                    // Here the caller's duration is ignored. The hide starts after 2.8 + 0.3 + 2 =
                    // 5.1 seconds, one second after the scroll ends at 4.1.
                    totalDuration = durationToMove + _showHideDuration + _rollingStartDelay * 2;
                }

                LeanTween.moveLocalY(gameObject, showPositionY, _showHideDuration);
                LeanTween.moveLocalY(gameObject, hidePositionY, _showHideDuration).setDelay(totalDuration);
            }
        }

        public void Hide()
        {
            HideMessage(_showHideDuration);
        }

        private void HideMessage(float duration)
        {
            LeanTween.moveLocalY(gameObject, hidePositionY, duration);
        }
    }
}
