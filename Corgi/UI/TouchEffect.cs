/*
 * Plays a click effect at the pointer position. Awake registers this object as NGUI's generic
 * event handler, so it receives OnClick for UI clicks, and makes one hidden effect instance from
 * the prefab, parented under itself on the same layer. Each accepted click moves that single
 * instance to the pointer, shows it again and schedules it to hide after two seconds.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class TouchEffect : MonoSingleton<TouchEffect>
    {
        [SerializeField] private GameObject m_prefabEffect;
        private GameObject m_goEffect;

        // 로비에서만 동작
        [SerializeField] private bool m_onlyInLobby = true;

        private void Awake()
        {
            UICamera.genericEventHandler = gameObject;

            // 이펙트 초기화
            if (null != m_prefabEffect)
            {
                m_goEffect = Instantiate(m_prefabEffect);
                if(m_goEffect != null)
                {
                    m_goEffect.transform.parent = this.transform;
                    m_goEffect.SetActive(false);

                    CorgiLayer ownerLayer = CorgiArtTools.GetLayer(this.gameObject);
                    CorgiArtTools.SetLayer(m_goEffect, ownerLayer, true);

                    _cam = NGUITools.FindCameraForLayer(m_goEffect.layer);
                }
            }
        }

        private void OnClick()
        {
            // Only the combat phase is excluded, so with the flag on the effect still plays in
            // every other phase. After that, only clicks on a hovered object that has a Collider
            // get through.
            if (m_onlyInLobby && Singleton<GamePhaseManager>.Instance.GamePhase == EGamePhase.Combat)
            {
                return;
            }

            if (null == UICamera.hoveredObject)
            {
                return;
            }

            if (null != UICamera.hoveredObject.GetComponent<Collider>())
            {
                Execute();
            }
        }

        [ContextMenu("Execute")]
        public void Execute()
        {
            // CancelInvoke drops any hide still pending from an earlier click, so the new effect
            // gets its full two seconds.
            if (gameObject.activeInHierarchy)
            {
                CancelInvoke("HideTouchEffect");
                ShowTouchEffect();
            }
        }

        Camera _cam;

        private void ShowTouchEffect()
        {
            if (null ==  m_goEffect)
            {
                return;
            }

            m_goEffect.SetActive(false);

            // If Awake found no camera, the search is repeated here; with no camera for the
            // effect's layer, the click shows nothing.
            if (null == _cam)
            {
                _cam = NGUITools.FindCameraForLayer(m_goEffect.layer);
                if (null == _cam)
                {
                    return;
                }
            }

            // Converts the pointer's screen position to viewport space and then to world space on
            // that camera.
            Vector3 worldPosition = _cam.ViewportToWorldPoint(_cam.ScreenToViewportPoint(Input.mousePosition));

            m_goEffect.transform.localScale = Vector3.one;
            m_goEffect.transform.position = worldPosition;
            m_goEffect.SetActive(true);

            Invoke("HideTouchEffect", 2f);
        }


        private void HideTouchEffect()
        {
            if (null != m_goEffect)
            {
                m_goEffect.SetActive(false);
            }
        }
    }
}
