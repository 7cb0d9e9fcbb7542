/*
 * Tutorial command that acts only while the main tutorial is in a force-progressing chapter: it
 * has the combat scene manager run its tutorial dungeon continue, then advances and stops the
 * instant popup. The popupType argument is not used.
 */
namespace Corgi.UI
{
    public class TCDungeonContinue : TutorialCommand
    {
        public override void Execute(TutorialPopupType popupType)
        {
            if (Singleton<TutorialManager>.Instance.IsForceProgressing)
            {
                // The combat scene step runs before the instant popup is advanced and stopped;
                // either step is skipped quietly when its manager is missing.
                CombatSceneManager combatSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager<CombatSceneManager>();
                if (combatSceneManager != null)
                    combatSceneManager.ExecuteTutorialDungeonContinue();

                // 긴급 팝업 끄기
                TutorialPopupManager tutorialPopupManager = Singleton<GamePhaseManager>.Instance.GetInstantTutorialPopup();
                if (tutorialPopupManager != null)
                    tutorialPopupManager.NextTutorialAndStop();
            }

            return;
        }
    }
}
