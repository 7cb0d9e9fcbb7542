/*
 * Release counterpart of TutorialLoadAsset that keeps the same Load and parameter rules but passes
 * itself to the popup manager's ExecuteUnloadAsset. It does nothing when no manager is found.
 */
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 리소스를 해제시킴. ex) UnloadAssetName_AssetType
    /// </summary>
    public class TutorialUnloadAsset : TutorialLoadAsset
    {
        public TutorialUnloadAsset()
        {
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager manager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if (manager != null)
            {
                manager.ExecuteUnloadAsset(this);
            }
        }
    }
}
