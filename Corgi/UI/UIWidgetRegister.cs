/*
 * Registers this component with the game-phase manager in Awake so it can later be fetched by
 * widget type through GetWidget. The type can be set once while it is still Undefined; a later,
 * different value is refused and logged.
 */
using UnityEngine;


namespace Corgi.UI
{
    public class UIWidgetRegister : MonoBehaviour, ICorgiRegistableWidget
    {
		[SerializeField]
		protected UIWidgetType _uiWidgetType;

        public void OnPreLoadComplete()
        {
        }

		public UIWidgetType CorgiWidgetType
		{
			get{ return _uiWidgetType; }
            set
            {
                if( UIWidgetType.Undefined == _uiWidgetType )
                    _uiWidgetType   = value;
                else if( _uiWidgetType != value )
                    Debug.LogError( CorgiString.Format( "Try to overwrite form {0} to {1}", _uiWidgetType, value ) );
            }
		}

        /// <summary>
        /// Subclasses can set CorgiWidgetType before calling base.Awake so the type is already in
        /// place when registration runs.
        /// </summary>
        protected virtual void Awake()
        {
            Singleton<GamePhaseManager>.Instance.RegisterWidget( this );
        }

        public static UIWidgetRegister GetWidget(UIWidgetType type)
        {
            // The as cast gives null when the registered widget is not a UIWidgetRegister.
            UIWidgetRegister widgetRegister = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(type) as UIWidgetRegister;
            return widgetRegister;
        }
    }
}
