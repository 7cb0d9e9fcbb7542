namespace Corgi.UI
{
    /// <summary>
    /// 배경 노출 행동. ex) ShowBG
    /// </summary>
    public class TutorialShowBG : TutorialCommand
    {
        /// <summary>
        /// Adds no behavior; Load and Execute are whatever TutorialCommand provides.
        /// </summary>
        public TutorialShowBG()
        {
        }
    }
}
