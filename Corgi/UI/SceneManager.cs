/*
 * Base component for a scene's UI controller, which hooks the screen into the global
 * GamePhaseManager singleton. Awake caches that singleton. Start then registers the component
 * under its type unless the type is None, hides the shared dialog and calls ShowCover(false).
 * Subclasses must set _sceneManagerType in their own Awake, after base.Awake, so that Start
 * registers them correctly. When a phase begins or ends, the component forwards it to the global
 * navigation bar, which starts or stops its order-based popup checks for that phase.
 */
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
    public class SceneManager : MonoBehaviour
    {
        /// <summary>
        /// Derived classes assign this in Awake; if it stays None, Start skips registration with
        /// the phase manager.
        /// </summary>
        protected SceneManagerType _sceneManagerType = SceneManagerType.None;
        /// <summary>
        /// Cached in Awake; while it is null, GamePhase reports Unknown instead of throwing.
        /// </summary>
        protected GamePhaseManager _gamePhaseManager;

        protected GameObject _longKeyEffectPrefab;
        protected GameObject _longKeyEffectGO;

        public SceneManagerType SceneManagerType
        {
            get { return _sceneManagerType; }
        }

        public EGamePhase GamePhase
        {
            get
            {
                if (_gamePhaseManager != null)
                {
                    return _gamePhaseManager.GamePhase;
                }
                return EGamePhase.Unknown;
            }
        }

        /// <summary>
        /// Runs before Start, so a derived Awake that calls base first can use _gamePhaseManager
        /// and set the type before Start registers it.
        /// </summary>
        protected virtual void Awake()
        {
            _gamePhaseManager = GamePhaseManager.Instance;
        }

        protected virtual void Start()
        {
            if (SceneManagerType.None != _sceneManagerType)
            {
                GamePhaseManager.Instance.RegisterSceneManager(_sceneManagerType, this);
            }

            // Each GetDialogUI call asks the GamePhaseManager singleton again, and the dialog is
            // hidden only if one exists.
            if (null != GetDialogUI())
            {
                GetDialogUI().HideDialog();
            }

            ShowCover(false);
        }

        /// <summary>
        /// These hooks take no argument and read the phase at the moment they are called, so they
        /// fit the handler slots UnifiedSceneManager registers.
        /// </summary>
        protected virtual void OnBeginPhase()
        {
            BeginPhase(GamePhase);
        }

        protected virtual void OnEndPhase()
        {
            EndPhase(GamePhase);
        }

        public GlobalNavigationManager GetGNB()
        {
            return GamePhaseManager.Instance.GetGNB();
        }

        public Dialog GetDialogUI()
        {
            return GamePhaseManager.Instance.GetDialogUI();
        }

        /// <summary>
        /// Returns null when nothing is registered for SystemMessage, and also when the registered
        /// widget is another type, because 'as' yields null.
        /// </summary>
        public SystemMessage GetSystemMessageUI()
        {
            ICorgiRegistableWidget widget = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.SystemMessage);
            if (null != widget)
            {
                return widget as SystemMessage;
            }
            return null;
        }

        public void ShowCover(bool visible)
        {
        }

        /// <summary>
        /// Starts popup checks for this phase on the navigation bar, if there is one; EndPhase
        /// stops the checks for the same phase.
        /// </summary>
        public virtual void BeginPhase(EGamePhase gamePhase)
        {
            if (GetGNB() != null)
            {
                GetGNB().StartCheckingOrderBasedPopup(gamePhase);
            }
        }

        public virtual void EndPhase(EGamePhase gamePhase)
        {
            if (GetGNB() != null)
            {
                GetGNB().StopCheckingOrderBasedPopup(gamePhase);
            }
        }

        /// <summary>
        /// Empty hook; UnifiedSceneManager overrides it to forward the call to the active scene
        /// object's manager.
        /// </summary>
        public virtual void OnReadyToStart()
        {

        }
    }
}
