/*
 * A tutorial command that reads a dungeon group id from its spec's first parameter and hands
 * itself to the popup manager for the given popup type, which can read the id through
 * DungeonGroupId.
 */
using System;

namespace Corgi.UI
{
    public class TutorialSelectDungeonGroup : TutorialCommand
    {
        private int _dungeonGroupId = -1;

        public TutorialSelectDungeonGroup() { }

        public int DungeonGroupId {
            get {
                return _dungeonGroupId;
            }
        }

        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (!result) {
                return false;
            }

            // An empty param0 fails the load and leaves the id at -1; a non-numeric one makes
            // Int32.Parse throw.
            if (String.IsNullOrEmpty(_spec.param0)) {
                return false;
            }
            else {
                _dungeonGroupId = Int32.Parse(_spec.param0);
            }
            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager tutorialPopupManager = TutorialManager.Instance.GetTutorialPopupManager(popupType);
            if (tutorialPopupManager != null) {
                tutorialPopupManager.ExecuteSelectDungeonGroup (this);
            }
        }
    }
}
