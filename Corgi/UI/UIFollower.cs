using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Keeps this UI widget over a world object: the target's viewport point on the game camera is
    /// placed at the same viewport point of the UI camera.
    /// </summary>
    public class UIFollower : MonoBehaviour
    {
        public GameObject Target { get; set; }
        public Camera TargetCam { get; set; }
        public Camera UICam { get; set; }

        void LateUpdate()
        {
            if (Target == null || TargetCam == null || UICam == null)
                return;

            Vector3 viewportPos = TargetCam.WorldToViewportPoint(Target.transform.position);
            Vector3 uiPos = UICam.ViewportToWorldPoint(viewportPos);
            uiPos.z = transform.position.z;
            transform.position = uiPos;
        }
    }
}
