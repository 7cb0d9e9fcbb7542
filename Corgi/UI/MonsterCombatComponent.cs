/*
 * Holds the pieces that make up one monster on the combat screen (its model, its Monster UI, its
 * tap button and a touch indicator) and drives them together. Setting IsEnabled, Position or
 * TouchPosition stores the value and then pushes it to whichever pieces are assigned. Their
 * getters return the stored value, not one read back from the objects. Set and Clear swap the
 * references without touching the objects' state, so after a swap the properties must be set again
 * to apply them. ExpandMonsterButton switches the button's collider and sprite between two fixed
 * sizes.
 */
using UnityEngine;

namespace Corgi.UI
{
    [System.Serializable]
    public class MonsterCombatComponent
    {
        [SerializeField]
        private GameObject _monsterModel;
        
        [SerializeField]
        private Monster _monsterUI;
        
        [SerializeField]
        private UIButtonIDEx _monsterButton;
        
        [SerializeField]
        private UnitTouchIndicator _touchIndicator;
        
        /// <summary>
        /// Last value given to IsEnabled; false until set, whatever the objects' actual active
        /// state is.
        /// </summary>
        private bool _isEnabled;
        
        private Vector3 _position = Vector3.zero;
        private Vector3 _touchPosition = Vector3.zero;
        
        /// <summary>
        /// Box collider size when expanded; its x and y also become the button sprite's width and
        /// height.
        /// </summary>
        private Vector3 _expandedButtonSize = new Vector3(300f, 400f, 1f);
        /// <summary>
        /// Size used when not expanded, or when the monster is dead.
        /// </summary>
        private Vector3 _normalButtonSize = new Vector3(130, 300, 1f);
        
        /// <summary>
        /// Leaves all references to the serialized fields or a later Set call.
        /// </summary>
        public MonsterCombatComponent()
        {
        }
        
        public MonsterCombatComponent(
            GameObject monsterModel, 
            Monster monsterUI, 
            UIButtonIDEx monsterButton, 
            UnitTouchIndicator touchIndicator
            )
        {
            Set(monsterModel, monsterUI, monsterButton, touchIndicator);
        }
        
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                // Stored before applying, so the getter reports the requested state even when some
                // targets are null.
                _isEnabled = value;
                SetEnable(value);
            }
        }
        
        public Vector3 Position
        {
            get
            {
                return _position;
            }
            set
            {
                // The model is moved to this position, then the Monster UI is told to update; the
                // value itself is not passed to it.
                _position = value;
                SetPosition(value);
            }
        }
        
        public Vector3 TouchPosition
        {
            get
            {
                return _touchPosition;
            }
            set
            {
                _touchPosition = value;
                // Applied as the offset of the model's UIFollowerOffset, if the model has one.
                SetTouchPosition(value);
            }
        }
        
        public int Brightness
        {
            // Write-only: forwarded to the Monster UI, and dropped if none is assigned.
            set
            {
                if(null != _monsterUI)
                {
                    _monsterUI.FormationBrightness = value;
                }
            }
        }
            
        public int FormationScale
        {
            // Write-only, like Brightness, and dropped when no Monster UI is assigned.
            set
            {
                if(null != _monsterUI)
                {
                    _monsterUI.FormationScale = value;
                }
            }
        }
        
        public GameObject monsterModel
        {
            get
            {
                return _monsterModel;
            }
            set
            {
                _monsterModel = value;
            }
        }
        
        public Monster monsterUI
        {
            get
            {
                return _monsterUI;
            }
            set
            {
                _monsterUI = value;
            }
        }
        
        public UIButtonIDEx monsterButton
        {
            get
            {
                return _monsterButton;
            }
            set
            {
                _monsterButton = value;
            }
        }
        
        public UnitTouchIndicator touchIndicator
        {
            // Read-only here; only Set and Clear change this reference.
            get
            {
                return _touchIndicator;
            }
        }
        
        public void Set(
            GameObject monsterModel, 
            Monster monsterUI, 
            UIButtonIDEx monsterButton, 
            UnitTouchIndicator touchIndicator
            )
        {
            _monsterModel     = monsterModel;
            _monsterUI        = monsterUI;
            _monsterButton    = monsterButton;
            _touchIndicator   = touchIndicator;
        }
        
        public void Clear()
        {
            // Drops the references only; the objects keep their active state and position.
            _monsterModel     = null;
            _monsterUI        = null;
            _monsterButton    = null;
            _touchIndicator   = null;
        }
        
        public void ExpandMonsterButton(bool expand)
        {
            if(null == _monsterButton || null == _monsterUI)
            {
                return;
            }
            
            // A dead monster always gets the normal size, e.g. expand true on a dead monster still
            // gives 130 by 300.
            expand = expand && _monsterUI.IsAlive();
            // GetComponent<Collider> can return any collider type; the as cast gives null for a
            // non-box collider, which skips all resizing, sprite included.
            BoxCollider boxCollider = _monsterButton.GetComponent<Collider>() as BoxCollider;
            UISprite buttonSprite = _monsterButton.GetComponentInChildren<UISprite>();
            if (null != boxCollider)
            {
                Vector3 buttonSize = expand ? _expandedButtonSize : _normalButtonSize;
                boxCollider.size = buttonSize;
                if(null != buttonSprite)
                {
                    // The cast truncates, but both fixed sizes are whole numbers, so 300x400 or
                    // 130x300 carry over exactly.
                    buttonSprite.width = (int)buttonSize.x;
                    buttonSprite.height = (int)buttonSize.y;
                }
            }
        }
        
        /// <summary>
        /// Also turns the touch indicator on or off along with the model and button.
        /// </summary>
        private void SetEnable(bool enable)
        {
            if (null != monsterModel)
            {
                monsterModel.SetActive(enable);
            }
            if (null != monsterButton)
            {
                monsterButton.gameObject.SetActive(enable);
            }
            if (null != _touchIndicator)
            {
                _touchIndicator.gameObject.SetActive(enable);
            }
        }
        
        private void SetPosition(Vector3 pos)
        {
            if (null != _monsterModel)
            {
                _monsterModel.transform.position = pos;
            }
            if (null != _monsterUI)
            {
                _monsterUI.SetPosition();
            }
        }
        
        private void SetTouchPosition(Vector3 touchPos)
        {
            if (null != _monsterModel)
            {
                UIFollowerOffset monster_uifollowOffset = _monsterModel.GetComponent<UIFollowerOffset>();
                if (null != monster_uifollowOffset)
                {
                    monster_uifollowOffset.Offset = touchPos;
                }
            }
        }
    }
}
