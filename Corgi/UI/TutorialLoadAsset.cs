/*
 * Tutorial step that asks the popup manager to load an asset. Load reads the asset path from
 * param0, its TutorialAssetType from param1 and an optional anchor tag from param2. Execute passes
 * the command to ExecuteLoadAsset when a manager exists for the popup type.
 */
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 리소스를 특정 에셋 트랜스폼에 생성. ex) LoadAssetName_AssetType_AnchorTagName
    /// </summary>
    public class TutorialLoadAsset : TutorialCommand
    {
        protected TutorialAssetType _assetType;
        protected string _assetName; // load path                
        protected GameObject _asset;
        protected string _anchorTagName;

        public TutorialLoadAsset()
        {
        }

        /// <summary>
        /// 로드할 리소스의 정보
        /// </summary>
        public TutorialAssetType AssetType
        {
            get { return _assetType; }
        }

        /// <summary>
        /// 로드할 리소스의 경로
        /// </summary>
        public string AssetName
        {
            get { return _assetName; }
        }

        /// <summary>
        /// 로드한 리소스를 AnchorTag에 붙여넣음. param2는 optional
        /// </summary>
        public string AnchorTagName
        {
            get { return _anchorTagName; }
        }

        /// <summary>
        /// param0 and param1 are required and fail Load when empty. param2 is optional, so
        /// AnchorTagName stays null when it is missing.
        /// </summary>
        public override bool Load(long code)
        {
            bool spec = base.Load(code);
            if (!spec)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(_spec.param0))
            {
                _assetName = _spec.param0;
            }
            else
            {
                return false;
            }

            if (!string.IsNullOrEmpty(_spec.param1))
            {
                // Turning the text into an enum value is left entirely to
                // CorgiSpecHelper.ParseEnum; Load itself only checks that the text is non-empty.
                _assetType = (TutorialAssetType)Corgi.Spec.CorgiSpecHelper.ParseEnum(typeof(TutorialAssetType), _spec.param1);
            }
            else
            {
                return false;
            }

            if(!string.IsNullOrEmpty(_spec.param2))
            {
                _anchorTagName = _spec.param2;
            }

            return true;
        }

        /// <summary>
        /// TutorialUnloadAsset overrides this Execute but keeps Load, so both share the same
        /// parameter rules.
        /// </summary>
        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager manager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if(manager != null)
            {
                manager.ExecuteLoadAsset(this);
            }
        }
    }
}
