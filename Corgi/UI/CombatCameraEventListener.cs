/*
 * Passes dungeon-entry animation callbacks on to the current scene manager, but only when
 * _triggerEvent is set and that manager is a CombatSceneManager; otherwise each call does nothing.
 * The manager is looked up on every call rather than cached.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class CombatCameraEventListener : MonoBehaviour
	{
		[SerializeField]
		private bool _triggerEvent = false;

		public void OnEnterDungeonAnimationStart()
		{
			CombatSceneManager combatManger = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
			if (combatManger != null && _triggerEvent)
			{
				combatManger.OnEnterDungeonAnimationStart();
			}
		}

		public void OnEnterDungeonAnimationFinish()
		{
			CombatSceneManager combatManger = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
			if (combatManger != null && _triggerEvent)
			{
				combatManger.OnEnterDungeonAnimationFinish();
			}
		}
		
		public void OnNextStageAnimationStart()
		{
		}

		public void OnNextStageAnimationFinish()
		{
		}

	}
}
