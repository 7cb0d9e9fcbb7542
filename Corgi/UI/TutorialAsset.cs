/*
 * Base for tutorial steps shown inside a popup. Init marks the step started and records which
 * popup type owns it, SetDone marks it finished, and NextTutorial asks the owning popup manager to
 * advance.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialAsset : MonoBehaviour
    {
        protected bool _init = false;
        protected bool _done = false;
        protected TutorialPopupType _tutorialPopupType;
        
        protected virtual void Awake()
        {
        }

        public virtual void Init(TutorialPopupType tutorialPopupType)
        {
            _init = true;
            _done = false;
            _tutorialPopupType = tutorialPopupType;
        }

        public virtual void SetDone()
        {
            _done = true;
        }

        protected void NextTutorial()
        {
            TutorialPopupManager tutorialPopupManager = null;

            // Only the sequential and instant types are mapped; any other type leaves the manager
            // null, so nothing advances.
            switch (_tutorialPopupType)
            {
                case TutorialPopupType.Sequencial:
                    tutorialPopupManager = Singleton<GamePhaseManager>.Instance.GetTutorialPopup();
                    break;
                case TutorialPopupType.Instant:
                    tutorialPopupManager = Singleton<GamePhaseManager>.Instance.GetInstantTutorialPopup();
                    break;
            }

            if(tutorialPopupManager != null)
            {
                tutorialPopupManager.NextTutorial();
            }
        }
    }
}
