/*
 * Tutorial command that jumps the main tutorial to the chapter number given in param0. If the jump
 * succeeds, it moves the sequential tutorial popup on.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
	public class TutorialJumpChapterTo : TutorialCommand
	{
		protected int _targetTutorialChapter = -1;

		public override bool Load(long code)
		{
			if (base.Load(code) == false)
				return false;


			return int.TryParse(_spec.param0, out _targetTutorialChapter);
		}


		public override void Execute(TutorialPopupType popupType)
		{
			// JumpChapterTo refuses the current chapter and any chapter without spec entries, and
			// in that case the popup is left alone.
			if (Singleton<TutorialManager>.Instance.JumpChapterTo(_targetTutorialChapter))
			{
				TutorialPopupManager tutorialManager = Singleton<GamePhaseManager>.Instance.GetTutorialPopup();
				if (tutorialManager != null)
					tutorialManager.NextTutorial();
			}
		}
	}
}
