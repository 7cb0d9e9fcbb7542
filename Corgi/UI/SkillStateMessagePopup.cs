/*
 * Pops up a short localized message about why a skill or relic cannot be used, then closes itself
 * after showDuration seconds. Each Show method looks up a string by key, puts it on the label and
 * opens the dialog. Open cancels any pending close, so a message shown while another is up gets a
 * fresh timer. That timer starts only once the open completes.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class SkillStateMessagePopup : DialogBase
    {
        [SerializeField]
        protected UILabel stateMessageLabel;
        
        [SerializeField]
		protected float showDuration = 1.0f;
       
        private void SetMessage(string messageText)
        {
            if(null != stateMessageLabel)
            {
                stateMessageLabel.text = messageText;
            }
        }
        
        public override void Open()
        {
            // Without this, a close scheduled for the previous message could shut the new one
            // early.
            CancelInvoke("Close");
			
            base.Open();
        }
        
        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();
            // The timer starts when opening finishes, not when Open is called.
            Invoke("Close", showDuration);
        }
        
        public void ShowPassiveSkillMessage()
        {
            string messageText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, "tryUsePassive");
			SetMessage(messageText);
            Open();
        }
        
        public void ShowLackOfPowerMessage()
        {
            string messageText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, "lackofPower");
			SetMessage(messageText);
            Open();
        }
        
        public void ShowCoolDownMessage()
        {
            string messageText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, "cooltimeRemain");
			SetMessage(messageText);
            Open();
        }
        
		public void ShowAreadyRelicUsedThisTurn()
		{
			string messageText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, "alreadyRelicUsedTurn");
			// A fixed placeholder text is used when the lookup returns null or empty, so the label
			// is not left blank.
			if(string.IsNullOrEmpty(messageText))
			{
				messageText = "$areadyRelicUsedTurn";
			}
			SetMessage(messageText);
			Open();
		}

		public void ShowLackOfRelicUseCount()
		{
			string messageText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, "lackofRelicUseCount");
			// Same placeholder fallback as the relic-turn message.
			if(string.IsNullOrEmpty(messageText))
			{
				messageText = "$lackofRelicUseCount";
			}
			SetMessage(messageText);
			Open();
		}

		public void ShowBlankSkillMessage(ActionActivateType activeType, bool isLocked)
		{
			// Only the two active slots show anything; other types return without opening.
			if(activeType == ActionActivateType.Active1 || activeType == ActionActivateType.Active2)
			{
				string messageText = null;
				if(isLocked)
				{
					// The key is built from the enum name, e.g. Active1 gives blankSkillActive1.
					string key = CorgiString.Format("blankSkill{0}", activeType);
					messageText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, key);
				}
				else
				{
					messageText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, "blankSkillUnlocked");
				}
				SetMessage(messageText);
				Open();
			}
		}
    }
}
