/*
 * Plays an upgrade sequence as a coroutine that the caller must start. It sets the character model
 * and triggers its click reaction, then shows two pooled effects one second apart and returns both
 * to their pools a second later.
 */
using UnityEngine;
using System.Collections;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class CharacterUpgradeEffectController : MonoBehaviour
    {
        private const string increaseEffectPath = "Prefabs/effect_grade_increase_act";
        private const string whiteOutEffectPath = "Prefabs/effect_grade_increase_BGwhite";

        [SerializeField]
        private CharacterModelController characterModelCtrl;

        public IEnumerator CrtShowEffect(string characterModel)
        {
            if (characterModelCtrl != null && characterModel != null)
                characterModelCtrl.ModelName = characterModel;

            yield return new WaitForSeconds(0.5f);

            if (characterModelCtrl != null)
                characterModelCtrl.OnClickCharacterModel();

            yield return new WaitForSeconds(2.5f);

            // The first effect loads about 3 seconds after start (0.5 s plus 2.5 s). If either
            // resource stack is unavailable, the coroutine ends at that point.
            IResourcesStack resStack0 = ResourcePool.instance.GetResourcesStack(increaseEffectPath, ResourcePool.eLoadType.E_SYNC_LOAD);
            if (resStack0 == null)
            {
                yield break;
            }
            while (!resStack0.IsDone)
                yield return 0;

            GameObject increaseEffectGO = resStack0.Alloc();

            yield return new WaitForSeconds(1f);

            IResourcesStack resStack1 = ResourcePool.instance.GetResourcesStack(whiteOutEffectPath, ResourcePool.eLoadType.E_SYNC_LOAD);
            if (resStack1 == null)
            {
                yield break;
            }
            while (!resStack1.IsDone)
                yield return 0;

            GameObject whiteOutEffectGO = resStack1.Alloc();

            yield return new WaitForSeconds(1f);

            // Each object goes back to the same stack that allocated it.
            if (resStack0 != null) resStack0.Release(increaseEffectGO);
            if (resStack1 != null) resStack1.Release(whiteOutEffectGO);
        }
    }
}
