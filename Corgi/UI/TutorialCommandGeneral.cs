/*
 * Three tutorial commands read nothing beyond what base.Load reads. Two of them move the game
 * phase to the epilogue while Season2 is active. The third calls StartPrologueS2 on the instant
 * tutorial popup manager.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
	public class TutorialOpenEpilogue : TutorialCommand
	{
		public override bool Load(long code)
		{
			// Success depends only on the base load, since no spec parameters are parsed here.
			if (base.Load(code) == false)
				return false;


			return true;
		}


		public override void Execute(TutorialPopupType popupType)
		{
			// Switches to the epilogue only in Season2, exactly as TutorialOpenEpilogueS2 does.
			if (Singleton<GamePhaseManager>.Instance.ActiveSeasonType == SeasonType.Season2)
				Singleton<GamePhaseManager>.Instance.GamePhase = EGamePhase.Epilogue;
		}
	}
	public class TutorialOpenEpilogueS2 : TutorialCommand
	{
		public override bool Load(long code)
		{
			if (base.Load(code) == false)
				return false;


			return true;
		}


		public override void Execute(TutorialPopupType popupType)
		{
			// In any other season the call does nothing, and the phase stays as it was.
			if (Singleton<GamePhaseManager>.Instance.ActiveSeasonType == SeasonType.Season2)
				Singleton<GamePhaseManager>.Instance.GamePhase = EGamePhase.Epilogue;
		}
	}

	public class TutorialOpenPrologueS2 : TutorialCommand
	{
		public override bool Load(long code)
		{
			if (base.Load(code) == false)
				return false;


			return true;
		}


		public override void Execute(TutorialPopupType popupType)
		{
			// Always uses the CONTENTS popup manager, whatever popupType is passed in.
			TutorialPopupManager myManager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(TutorialPopupType.Instant);
			// When no manager can be fetched, the command does nothing and raises no error.
			if (myManager != null)
				myManager.StartPrologueS2();
		}
	}
}
