/*
 * A tutorial command that loads the text and presentation of one tutorial message from its spec
 * and hands itself to the popup manager for the given popup type, which reads the loaded values
 * through the properties. Once the base load succeeds, Load always returns true: each missing
 * parameter falls back to a default or leaves its field null rather than failing.
 */
using System;

namespace Corgi.UI
{
    public class TutorialShowMessage : TutorialCommand
    {
        private string _message;
        private string _characterName;
        private string _characterSpriteName;
        private TutorialMessagePosition _messagePosition;
        private TutorialEventType _eventType;
        private string _methodName;
        private string _voice;

        public TutorialShowMessage() { }

        public string Message {
            get {
                return _message;
            }
        }

        public string Voice {
            get {
                return _voice;
            }
        }

        public string CharacterName {
            get {
                return _characterName;
            }
        }

        public string CharacterSpriteName {
            get {
                return _characterSpriteName;
            }
        }

        public TutorialMessagePosition MessagePosition {
            get {
                return _messagePosition;
            }
        }

        public TutorialEventType EventType {
            get {
                return _eventType;
            }
        }

        public string EventMethodName {
            get {
                return _methodName;
            }
        }

        public override bool Load(long code)
        {
            bool result = base.Load(code);
            if (!result) {
                return false;
            }

            // The message text comes from the tutorial string table, looked up by this command's
            // code under the param0 key. The value of param0 only decides whether that lookup
            // happens; when param0 is empty, a fixed fallback text is used instead.
            if (!String.IsNullOrEmpty(_spec.param0)) {
                if (code < 100000) {
                    _message = CorgiStaticStringData.Instance.GetString(LangStringType.tutorialInfo, "param0", code);
                } else {
                    _message = CorgiStaticStringData.Instance.GetString(LangStringType.tutorialInfo, "param0", code);
                }
            }
            else {
                _message = "An invalid tutorial message";
            }

            if (!String.IsNullOrEmpty(_spec.param1)) {
                _messagePosition = (TutorialMessagePosition)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(TutorialMessagePosition), _spec.param1);
            }
            else {
                _messagePosition = TutorialMessagePosition.Bottom;
            }

            if (!String.IsNullOrEmpty(_spec.param2)) {
                // param2 is a key passed to GameDataString, not the displayed name itself.
                _characterName = GameDataString.GetString(_spec.param2);
            }
            else {
                _characterName = null;
            }

            // The sprite name is taken unchecked, so it may be null or empty.
            _characterSpriteName = _spec.param3;

            // The method name in param5 is read only when param4 names an event type; otherwise
            // both fields keep their defaults.
            if (!String.IsNullOrEmpty(_spec.param4)) {
                _eventType = (TutorialEventType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(TutorialEventType), _spec.param4);
                _methodName = _spec.param5;
            }

            if (!String.IsNullOrEmpty(_spec.voice)) {
                _voice = _spec.voice;
            }

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager tutorialPopupManager = TutorialManager.Instance.GetTutorialPopupManager(popupType);
            if (tutorialPopupManager != null) {
                tutorialPopupManager.ExecuteShowMessage (this);
            }
        }
    }
}
