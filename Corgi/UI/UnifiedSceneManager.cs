/*
 * Keeps several scene objects in one scene and shows only the one that matches the current game
 * phase. Awake hides them all. Start attaches begin and end handlers to the phase manager, begins
 * the current phase and removes the loading UI. On each phase begin, the phase is mapped to a
 * scene level, the object at that index is activated and the call is forwarded to its
 * SceneManager. End and ready calls go to whichever object is current.
 */
using UnityEngine;

namespace Corgi.UI
{
    public sealed class UnifiedSceneManager : SceneManager
    {
        [SerializeField]
        private SceneObject[] _sceneObjects;

        // Current scene object
        private SceneObject _currentSceneObject;

        /// <summary>
        /// Removes the handlers that Start attached, then clears the array slots and the current
        /// object.
        /// </summary>
        private void OnDestroy()
        {
            if (_gamePhaseManager != null)
            {
                _gamePhaseManager.DeleteBeginPhaseHandler(OnBeginPhase);
                _gamePhaseManager.DeleteEndPhaseHandler(OnEndPhase);
            }

            if (_sceneObjects != null)
            {
                for (int i = 0; i < _sceneObjects.Length; i++)
                {
                    _sceneObjects[i] = null;
                }
            }
            _currentSceneObject = null;
        }

        protected override void Awake()
        {
            base.Awake();

            _sceneManagerType = SceneManagerType.Unified;

            // Every object starts inactive, and BeginPhase activates the one for the phase.
            foreach(SceneObject obj in _sceneObjects)
            {
                if(obj != null)
                    obj.gameObject.SetActive(false);
            }
        }

        protected override void Start()
        {
            base.Start();

            if (_gamePhaseManager != null)
            {
                _gamePhaseManager.SetBeginPhaseHandler(OnBeginPhase);
                _gamePhaseManager.SetEndPhaseHandler(OnEndPhase);

                // Begins the phase already in effect at startup, then removes the loading UI.
                BeginPhase(_gamePhaseManager.GamePhase);
                _gamePhaseManager.DestoryLoadingUI();
            }
        }
        
        protected override void OnBeginPhase()
        {
            BeginPhase(_gamePhaseManager.GamePhase);
        }

        protected override void OnEndPhase()
        {
            // Requests a garbage collection with zero delay when leaving a phase, before the child
            // manager ends it.
            GamePhaseManager.Instance.ReserveGCCollect(0.0f);

            EndPhase(_gamePhaseManager.GamePhase);
        }
        
        private void SetSceneObject(EGamePhase gamePhase)
        {
            // For example, level 2 with four objects activates _sceneObjects[2] and hides the
            // previous object; a negative or out-of-range level hides the current object and
            // leaves none active.
            int sceneLevel = GamePhaseManager.GetSceneLevel(gamePhase);
            if ((sceneLevel >= 0) && (sceneLevel < _sceneObjects.Length))
            {
                // Switches only on change, so beginning the same level again does not turn the
                // object off and back on.
                if (_currentSceneObject != _sceneObjects[sceneLevel])
                {
                    if (_currentSceneObject != null)
                    {
                        _currentSceneObject.gameObject.SetActive(false);
                    }

                    // A null slot becomes current and leaves nothing visible.
                    _currentSceneObject = _sceneObjects[sceneLevel];

                    if (_currentSceneObject != null)
                    {
                        _currentSceneObject.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (_currentSceneObject != null)
                {
                    _currentSceneObject.gameObject.SetActive(false);
                }
                _currentSceneObject = null;
            }
        }

        /// <summary>
        /// Switches objects before forwarding, so the newly active child receives BeginPhase; base
        /// is not called, so no popup checks start here.
        /// </summary>
        public override void BeginPhase(EGamePhase gamePhase)
        {
            SetSceneObject(gamePhase);

            if (GetCurrentSceneManager() != null)
            {
                GetCurrentSceneManager().BeginPhase(gamePhase);
            }
        }

        /// <summary>
        /// Ends the phase on the current object without switching; the next BeginPhase does the
        /// switch.
        /// </summary>
        public override void EndPhase(EGamePhase gamePhase)
        {
            if (GetCurrentSceneManager() != null)
            {
                GetCurrentSceneManager().EndPhase(gamePhase);
            }
        }

        /// <summary>
        /// Null when no object is active or the active object has no SceneManager assigned.
        /// </summary>
        public SceneManager GetCurrentSceneManager()
        {
            if (_currentSceneObject != null)
            {
                return _currentSceneObject.SceneManager;
            }
            return null;
        }

        public override void OnReadyToStart()
        {
            if (GetCurrentSceneManager() != null)
            {
                GetCurrentSceneManager().OnReadyToStart();
            }
        }
    }
}
