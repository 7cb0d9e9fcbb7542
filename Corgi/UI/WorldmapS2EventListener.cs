/*
 * Turns a tap on the world-map view into a dungeon-button click. On press, a physics raycast
 * through m_camera at the first touch records the DungeonGroupButtonS2 it hits. On release over
 * that same button, OnClickDungeonGroupButton is sent up the hierarchy. Touches are ignored during
 * combat and while any popup is on top.
 */
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 뭅 이벤트 리스너
    /// </summary>
    public class WorldmapS2EventListener : MonoBehaviour
    {
        [SerializeField]
        private Camera m_camera = null;                                 // 뭅 이벤트를 처리할 카메라
        /// <summary>
        /// Button under the finger when the touch began. It is null when the press hit nothing or
        /// an object without the component, and it is cleared after every release.
        /// </summary>
        private DungeonGroupButtonS2 m_pickUI = null;                   // 눌린 던전 버튼

        void Update()
        {
            if (GamePhaseManager.Instance.GamePhase == EGamePhase.Combat)
                return;

            // 팝업으로 가려졌다면
            PopupBase topPop = PopupBase.GetTopDepthPopupBase();
            if (null != topPop)
                return;

            // 터치가 없다면
            if (Input.touchCount == 0)
                return;
            // Only the first touch is tracked. A new press restarts the pick even if an earlier
            // press never got its release.
            Touch touch = Input.GetTouch(0);

            // 터치 상태
            bool isPressDown = (touch.phase == TouchPhase.Began ? true : false);
            bool isPressUp = (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled);
            Vector3 touchPos = touch.position;

            if (isPressDown)
            {
                m_pickUI = null;

                Ray ray = m_camera.ScreenPointToRay(touchPos);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    m_pickUI = hit.collider.gameObject.GetComponent<DungeonGroupButtonS2>();
                }
            }
            else if (isPressUp && null != m_pickUI)
            {
                Ray ray = m_camera.ScreenPointToRay(touchPos);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    DungeonGroupButtonS2 ui = hit.collider.gameObject.GetComponent<DungeonGroupButtonS2>();
                    // A click needs the press and the release on the same button, so a touch that
                    // ends over another button or empty space does nothing.
                    if (null != ui && ui == m_pickUI)
                        OnClickDungeonGroup(m_pickUI);
                }

                m_pickUI = null;
            }
        }

        /// <summary>
        /// 던전 버튼을 클릭했다면...
        /// </summary>
        /// <param name="ui"></param>
        void OnClickDungeonGroup(DungeonGroupButtonS2 ui)
        {
            Debug.Log("Hit : " + ui.name);
            // SendMessageUpwards calls OnClickDungeonGroupButton with the button on this object
            // and on each parent that defines it.
            this.SendMessageUpwards("OnClickDungeonGroupButton", ui);
        }
    }
}
