/*
 * Serializable holder for one character's combat UI references: the character view, its button and
 * its touch indicator. Set or the constructor assigns all three together, and Clear drops them
 * together.
 */
using UnityEngine;

namespace Corgi.UI
{
    [System.Serializable]
    public class CharacterCombatComponent
    {
        [SerializeField]
        private Character                       _characterUI;

        [SerializeField]
        private UIButtonIDEx                    _characteButton;

        [SerializeField]
        private UnitTouchIndicator              _touchIndicator;

		public CharacterCombatComponent()
		{
		}

        public CharacterCombatComponent(Character characterUI, UIButtonIDEx characteButton, UnitTouchIndicator touchIndicator)
        {
            Set(characterUI, characteButton, touchIndicator);
        }

        public Character characterUI
        {
            get { return _characterUI; }
            set { _characterUI = value; }
        }

        public UIButtonIDEx characteButton
        {
            get { return _characteButton; }
            set { _characteButton = value; }
        }

        /// <summary>
        /// Read-only, so the indicator can be replaced only through Set or the constructor.
        /// </summary>
        public UnitTouchIndicator touchIndicator
        {
            get { return _touchIndicator; }
        }

        public void Set(Character characterUI, UIButtonIDEx characteButton, UnitTouchIndicator touchIndicator)
        {
            _characterUI            = characterUI;
            _characteButton         = characteButton;
            _touchIndicator         = touchIndicator;
        }

        public void Clear()
        {
            _characterUI            = null;
            _characteButton         = null;
            _touchIndicator         = null;
        }

        /// <summary>
        /// Shows or hides only the button's GameObject and leaves the character view and touch
        /// indicator unchanged. A missing button makes this a no-op.
        /// </summary>
        public void SetEnable(bool enable)
        {
            if(_characteButton != null)
            {
                _characteButton.gameObject.SetActive(enable);                
            }
        }
    }
}
