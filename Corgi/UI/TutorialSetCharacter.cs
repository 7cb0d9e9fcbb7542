/*
 * A tutorial command that loads a character position, a character command, a character type and a
 * face sprite name from four optional spec parameters, then hands itself to the popup manager for
 * the given popup type, which reads them through the properties. Load succeeds whenever the base
 * load does; a parameter left empty keeps its field at the default, the enum's zero value or null.
 */
using Corgi.Spec;
using System;

namespace Corgi.UI
{
    public class TutorialSetCharacter : TutorialCommand
    {
        private TutorialCharacterPosition _characterPosition;
        private string _characterType;
        private TutorialCharacterCommand _tutorialCharacterCommand;
        private string _faceSpriteName;

        public TutorialSetCharacter() { }

        public TutorialCharacterPosition CharacterPosition {
            get {
                return _characterPosition;
            }
        }

        public TutorialCharacterCommand CharacterCommand {
            get {
                return _tutorialCharacterCommand;
            }
        }

        public string CharacterType {
            get {
                return _characterType;
            }
        }

        public string FaceSpriteName {
            get {
                return _faceSpriteName;
            }
        }

        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (!result) {
                return false;
            }

            if (!String.IsNullOrEmpty(_spec.param0)) {
                // The two enum fields are converted through CorgiSpecHelper.ParseEnum, param0 for
                // the position and param1 for the character command.
                _characterPosition = (TutorialCharacterPosition)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(TutorialCharacterPosition), _spec.param0);
            }

            if (!String.IsNullOrEmpty(_spec.param1)) {
                _tutorialCharacterCommand = (TutorialCharacterCommand)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(TutorialCharacterCommand), _spec.param1);
            }

            // The character type and face sprite name are copied as text without any lookup.
            if (!String.IsNullOrEmpty(_spec.param2)) {
                _characterType = _spec.param2;
            }

            if (!String.IsNullOrEmpty(_spec.param3)) {
                _faceSpriteName = _spec.param3;
            }

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager tutorialPopupManager = TutorialManager.Instance.GetTutorialPopupManager(popupType);
            if (tutorialPopupManager != null) {
                tutorialPopupManager.ExecuteSetCharacter (this);
            }
        }
    }
}
