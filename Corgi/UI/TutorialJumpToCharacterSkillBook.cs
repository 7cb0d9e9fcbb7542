/*
 * Tutorial command that reads a character code from param0 and asks the popup manager for the
 * given popup type to jump to that character's skill book.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
	public class TutorialJumpToCharacterSkillBook : TutorialCommand
	{
		protected int _characterCode = -1;

		public override bool Load(long code)
		{
			bool result = base.Load(code);

			if (result == false)
				return false;


			// An empty param0 keeps _characterCode at -1 and the load still succeeds; a
			// non-integer value asserts and fails the load.
			if (!string.IsNullOrEmpty(_spec.param0))
			{
				try
				{
					_characterCode = int.Parse(_spec.param0);
				}
				catch
				{
					DebugUtils.Assert(false);
					return false;
				}
			}

			return true;
		}


		public override void Execute(TutorialPopupType popupType)
		{
			TutorialPopupManager myManager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
			if (myManager != null)
			{
				myManager.ExecuteJumpToCharacterSkillBook(_characterCode);
			}
		}

	}
}
