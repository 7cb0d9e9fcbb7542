/*
 * Plays an item-drop effect at a monster's position. One instance of the prefab is spawned through
 * the MemoryManager at the monster's position. After half a second it is tweened for half a second
 * so its goal transform lands on targetObject, and it is freed two seconds after showing. Only one
 * instance exists at a time: a new call cancels the pending hide and tween of the previous one and
 * frees it first.
 */
using UnityEngine;
using System.Collections;

namespace Corgi.UI
{
    public class MonsterItemDropEffect : MonoBehaviour
    {
        public GameObject systemEffectPrefab;
        public Transform targetObject;
       
        private GameObject _effectGO;
        
        public void ShowEffect(int itemCount, Vector3 monsterPosition)
        {
            if(null == systemEffectPrefab)
            {
                return;
            }
            
            // Cancelling the scheduled hide and the running tween first keeps either from acting
            // on an object that has already been freed.
            if (null != _effectGO)
            {
                CancelInvoke("HideEffect");
                LeanTween.cancel(_effectGO);
                HideEffect();
            }
            
            _effectGO = Singleton<MemoryManager>.Instance.New(systemEffectPrefab) as GameObject;
            if (null == _effectGO)
            {
                return;
            }
            
            _effectGO.transform.position = monsterPosition;
            
            AcquireItemEffect itemEffect = _effectGO.GetComponent<AcquireItemEffect>();
            if (null != itemEffect)
            {
                Transform goal = itemEffect.goalTrans;
                if (null != goal)
                {
                    // Offset that moves the effect's goal point onto the target, e.g. target at
                    // (5,0,0) and goal at (1,0,0) shift the whole effect by (4,0,0).
                    Vector3 gap = targetObject.position - goal.position;
                    LeanTween.move(_effectGO, _effectGO.transform.position + gap, 0.5f)
                        .setDelay(0.5f)
                        .setEase(LeanTweenType.easeOutCirc)
                        ;
                }
                // The hide is scheduled only when the prefab has an AcquireItemEffect; otherwise
                // the instance remains until the next ShowEffect call frees it.
                StartCoroutine(ShowEffectCoroutine(itemEffect, itemCount));
                Invoke("HideEffect", 2f);
            }
        }
        
        IEnumerator ShowEffectCoroutine(AcquireItemEffect itemEffect, int itemCount)
        {
            // Waits one frame before activating the effect and setting its item count.
            yield return 0;
            itemEffect.gameObject.SetActive(true);
            itemEffect.SetItemTrackEffectCount(itemCount);
            
            yield return 0;
        }
        
        public void HideEffect()
        {
            if(null != _effectGO)
            {
                _effectGO.FreeObject();
            }
            // Cleared after freeing so a later ShowEffect does not free the same object twice.
            _effectGO = null;
        }
    }
}
