/*
 * Clears the hold flag that TutorialHoldCombat sets, but only when the current scene manager is a
 * combat scene manager.
 */
namespace Corgi.UI
{
    public class TutorialResumeCombat : TutorialCommand
    {
        public TutorialResumeCombat() { }

        public override void Execute(TutorialPopupType popupType)
        {
            CombatSceneManager combatSceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
            if (combatSceneManager != null) {
                combatSceneManager.IsHoldCombat = false;
            }
        }
    }
}
