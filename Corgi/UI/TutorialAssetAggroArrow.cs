/*
 * Places one tutorial arrow at the aggro meter of a monster's aggro target and turns it to face
 * that monster's touch indicator. It returns false when either end cannot be found, which makes
 * the caller hide the arrow. With no combat scene manager it returns true without moving the
 * arrow.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialAssetAggroArrow : MonoBehaviour
    {
        public bool Set(Corgi.GameLogic.Monster monster)
        {
            // The rotation is reset first because Rotate below adds to the current rotation.
            this.transform.rotation = Quaternion.identity;

            CombatSceneManager CSM = Singleton<GamePhaseManager>.Instance.GetSceneManager<CombatSceneManager>();
            if (CSM != null)
            {
                // Touch indicators are indexed by the monster's unit index minus 4, so unit index
                // 4 maps to indicator 0.
                if (CSM.GetMonsterTouchIndicator(monster.UnitIndex - 4) == null)
                {
                    return false;
                }
                Transform touchIndicatorTransform = CSM.GetMonsterTouchIndicator(monster.UnitIndex - 4).transform;

                IUnit aggroTargetUnit = monster.AggroTarget;

                TutorialObjectTag tutorialObjectTag = TutorialObjectTag.GetTutorialObject("CHARACTER_AGGRO_METER" + aggroTargetUnit.UnitIndex);
                if (tutorialObjectTag == null)
                {
                    return false;
                }
                Transform aggroMeterTransform = tutorialObjectTag.transform;
                if (aggroMeterTransform == null || touchIndicatorTransform == null)
                {
                    return false;
                }
                this.transform.position = aggroMeterTransform.transform.position;

                Vector3 direction = touchIndicatorTransform.position - aggroMeterTransform.position;
                // Atan2 gives the direction's angle in the XY plane, converted to degrees. A
                // direction of (0, 1) gives 90, turning the arrow's local +X toward the indicator.
                float angle = Mathf.Atan2(direction.y, direction.x) * 180 / Mathf.PI;
                this.transform.Rotate(Vector3.forward, angle, Space.World);
            }

            return true;
        }
    }
}
