/*
 * Turns on a random subset of the track effect objects and clears them again when the animation
 * ends. It also forwards an acquired-item call to the combat scene manager when that is the
 * current scene manager. SetItemTrackEffectCount always clears first, so each call starts with
 * every effect off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class AcquireItemEffect : MonoBehaviour
    {
        public Transform goalTrans;
        public GameObject[] itemTrackEffects;

        public void SetItemTrackEffectCount(int count)
        {
            ClearItemTrackEffects();

            // Clamps the request to the array size. For example, 5 with 3 effects activates 3, and
            // zero or a negative count activates none.
            count = Mathf.Min(count, itemTrackEffects.Length);

            List<int> randomIndexList = new List<int>();

            for (int i = 0; i < itemTrackEffects.Length; ++i)
            {
                randomIndexList.Add(i);
            }

            while (count-- > 0)
            {
                int randomIndex = UnityEngine.Random.Range(0, randomIndexList.Count - 1);
                int i = randomIndexList[randomIndex];

                GameObject effects = itemTrackEffects[i];

                if (effects.activeSelf == false)
                {
                    effects.SetActive(true);
                    // Removing the picked index keeps later picks from choosing the same effect
                    // again.
                    randomIndexList.RemoveAt(randomIndex);
                }
            }
        }

        public void ClearItemTrackEffects()
        {
            if (itemTrackEffects == null)
            {
                return;
            }

            for (int i = 0; i < itemTrackEffects.Length; ++i)
            {
                GameObject effects = itemTrackEffects[i];

                if (effects != null)
                {
                    effects.SetActive(false);
                }
            }
        }   
        
        public void OnAcquireItem()
        {
            // Does nothing when the current scene manager is not a CombatSceneManager.
            CombatSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CombatSceneManager;

            if (sceneManager != null)
            {
                sceneManager.OnAcquireItem();
            }
        }

        public void OnAnimationFinish()
        {
            ClearItemTrackEffects();
        }
    }
}
