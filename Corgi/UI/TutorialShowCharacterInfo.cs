/*
 * Parses a character code from param0 and, when the current scene manager is a character scene
 * manager, asks it to show that character's info; in any other scene nothing happens.
 */
using System;

namespace Corgi.UI
{
    public class TutorialShowCharacterInfo : TutorialCommand
    {
        private int _characterCode;

        public TutorialShowCharacterInfo() { }

        public int CharacterCode {
            get {
                return _characterCode;
            }
        }

        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (!result) {
                return false;
            }

            // Any parse exception, including one for an empty or null param0, is turned into a
            // failed load.
            try {
                _characterCode = Int32.Parse(_spec.param0);
            }
            catch (Exception) {
                return false;
            }
            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            CharacterSceneManager characterSceneManager = GamePhaseManager.Instance.GetSceneManager() as CharacterSceneManager;
            if (characterSceneManager != null) {
                characterSceneManager.ShowCharacterInfo (_characterCode);
            }
        }
    }
}
