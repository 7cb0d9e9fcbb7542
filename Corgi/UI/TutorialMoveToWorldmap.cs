/*
 * Tutorial command that acts only when the current scene manager is a NewWorldmapSceneManager.
 * Season1 closes dugeonListPanel, and any other season exits the dungeon group on
 * dugeonListPanelS2.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialMoveToWorldmap : TutorialCommand
    {

        public override void Execute(TutorialPopupType popupType)
        {
            NewWorldmapSceneManager sceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as NewWorldmapSceneManager;
            if (sceneManager != null)
            {
                if (Singleton<GamePhaseManager>.Instance.ActiveSeasonType == SeasonType.Season1)
                    sceneManager.dugeonListPanel.Close();
                else
                    sceneManager.dugeonListPanelS2.ExitDungeonGroup();

            }
        }

    }
}
