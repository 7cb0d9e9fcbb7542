/*
 * Tutorial step that disables a camera by name through CameraManager. Load requires param0 to be a
 * non-empty camera name, and Execute does not use the popup type it is given.
 */
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 특정 카메라를 비활성화 시킴. ex) Disable_CameraName
    /// </summary>
    public class TutorialDisableCamera : TutorialCommand
    {
        private string _cameraName;

        public TutorialDisableCamera()
        {
        }

        /// <summary>
        /// 카메라 이름
        /// </summary>
        public string CameraName
        {
            get { return _cameraName; }
        }

        public override bool Load(long code)
        {
            bool spec = base.Load(code);
            if (!spec)
            {
                return false;
            }

            // An empty param0 makes Load fail, so a loaded instance always has a camera name;
            // TutorialEnableCamera inherits this check.
            if (!string.IsNullOrEmpty(_spec.param0))
            {
                _cameraName = _spec.param0;
            }
            else
            {
                return false;
            }

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            Singleton<CameraManager>.Instance.DisableCamera(CameraName);
        }
    }
}
