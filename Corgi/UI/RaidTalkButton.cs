using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// The raid chat button in combat, with a badge counting the messages not read yet.
    /// </summary>
    public class RaidTalkButton : MonoBehaviour
    {
        [SerializeField]
        private GameObject badge;
        [SerializeField]
        private UILabel labelQuantity;

        private int _messageQuantity;

        /// <summary>
        /// The badge shows while the count is above zero.
        /// </summary>
        public int MessageQuantity
        {
            get { return _messageQuantity; }
            set
            {
                _messageQuantity = Mathf.Max(0, value);

                if (badge != null)
                    badge.SetActive(_messageQuantity > 0);

                if (labelQuantity != null)
                    labelQuantity.text = _messageQuantity.ToString();
            }
        }

        void Awake()
        {
            MessageQuantity = 0;
        }
    }
}
