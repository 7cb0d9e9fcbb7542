/*
 * Tutorial command that reads a dungeon code from param0 and asks the popup manager for the given
 * popup type to move to that dungeon.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
	public class TutorialMoveToNextDungeon : TutorialCommand
	{
		#region Fields
		protected int _dungeonCode = -1;
		#endregion
		

		public override bool Load(long code)
		{
			bool result = base.Load(code);

			if (result == false)
			{
				return false;
			}


			// 던전 정보
			if (!string.IsNullOrEmpty(_spec.param0))
			{
				try
				{
					_dungeonCode = int.Parse(_spec.param0);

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
				myManager.ExecuteMoveToNextDungeon(_dungeonCode);
		}
	}
}
