/*
 * Sets the combat scene manager's hold flag; in any scene whose manager is not a combat scene
 * manager, nothing happens.
 */
namespace Corgi.UI
{
    public class TutorialHoldCombat : TutorialCommand
    {
        public TutorialHoldCombat() { }

        public override void Execute(TutorialPopupType popupType)
        {
            CombatSceneManager combatSceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;
            if (combatSceneManager != null) {
                combatSceneManager.IsHoldCombat = true;
            }
        }
    }
}
