namespace Corgi.UI
{
    /// <summary>
    /// 비활성화 카메라를 활성화 시킴. ex) Enable_CameraName
    /// </summary>
    public class TutorialEnableCamera : TutorialDisableCamera
    {
        public TutorialEnableCamera()
        {
        }

        /// <summary>
        /// Load comes from TutorialDisableCamera, so param0 must name the camera.
        /// </summary>
        public override void Execute(TutorialPopupType popupType)
        {
            Singleton<CameraManager>.Instance.EnableCamera(CameraName);
        }
    }
}
