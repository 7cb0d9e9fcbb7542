using UnityEngine;
using Corgi.GameLogic;
using System.Collections;

namespace Corgi.UI
{
    /// <summary>
    /// ResourcePool에 의해 에셋관리되는 Atlas
    /// </summary>
    public class UIAtlasAsset
    {
        // atlas 참조
        UIAtlas m_Atlas;
        // atlas 로드 완료 여부
        bool m_isLoaded = false;
        /// <summary>
        /// 에러가 발생했음
        /// </summary>
        bool m_hasError = false;
        /// <summary>
        /// SetIcon 보장
        /// </summary>
        bool m_guaranteedSetIcon = false;
        /// <summary>
        /// Combat DisposeWhenCombatEnter
        /// </summary>
        bool m_disposeWhenCombatEnter = false;
        /// <summary>
        /// Combat DisposeWhenCombatExit
        /// </summary>
        bool m_disposeWhenCombatExit = false;
        /// <summary>
        /// Load된 정보
        /// ResourcePool.Dispose를 위해 필요
        /// </summary>
        string m_fullPath = null;

        /// <summary>
        /// Atlas 레퍼런스
        /// </summary>
        public UIAtlas Atlas { get { return m_Atlas; } }

        public bool HasError { get { return m_hasError; } }

        /// <summary>
        /// 사용 가능한가
        /// </summary>
        public bool CanUse { get { return (m_hasError == false && m_isLoaded == true); } }

        /// <summary>
        /// SetIcon함수를 통해 SetSprite 보장
        /// </summary>
        public bool GuaranteedSetIcon { get { return m_guaranteedSetIcon; } }
        /// <summary>
        /// Combat_Enter 시 Dispose 할지 결정
        /// </summary>
        public bool DisposeWhenCombatEnter { get { return m_disposeWhenCombatEnter; } }
        /// <summary>
        /// Combat_Exit 시 Dispose 할지 결정
        /// </summary>
        public bool DisposeWhenCombatExit { get { return m_disposeWhenCombatExit; } }

        /// <summary>
        /// 사용하지 않는다고 알려주기
        /// </summary>
        public void Dispose()
        {
            // With nothing loaded, or after an earlier Dispose, this returns without calling
            // ResourcePool again.
            if (m_Atlas == null)
                return;

            // Released under the same path CrtLoad built. Clear then resets the flags but keeps
            // m_fullPath.
            ResourcePool.instance.Dispose(m_fullPath, false);
            Clear();
        }

        /// <summary>
        /// 정보 Clear
        /// </summary>
        void Clear()
        {
            m_Atlas = null;

            m_isLoaded = false;
            m_hasError = false;

            m_guaranteedSetIcon = false;

            m_disposeWhenCombatEnter = false;
            m_disposeWhenCombatExit = false;
        }

        /// <summary>
        /// 로드
        /// </summary>
        /// <param name="path">경로</param>
        /// <param name="atlasName">Atlas 이름</param>
        public IEnumerator CrtLoad(string path, string atlasName)
        {
            // Reset first so that CanUse stays false for the whole load.
            m_hasError = false;
            m_isLoaded = false;

            // path must end with its separator. For example, "UI/" + "Common" gives
            // "UI/Common.prefab".
            m_fullPath = path + atlasName + ".prefab";

            // 1 . 캐시 확인
            IResourcesStack cStack = ResourcePool.instance.GetResourcesStack(m_fullPath);
            // Yields one frame at a time until the stack finishes. A null stack skips the wait and
            // counts as an error.
            while (cStack != null && cStack.IsDone == false)
            {
                yield return 0;
            }

            if (cStack == null || cStack.HasError)
            {
                m_hasError = true;
                yield break;
            }

            GameObject go = cStack.GetResource<GameObject>();

            m_Atlas = go.GetComponent<UIAtlas>();

            m_isLoaded = true;
        }

        /// <summary>
        /// Atlas Match 시 정보 전달
        /// </summary>
        public void SetAtlasAssetInfo(bool disposeWhenCombatEnter, bool disposeWhenCombatExit, bool guaranteedSetIcon)
        {
            // The dispose and guarantee flags are set by the caller after matching. CrtLoad leaves
            // them alone, but Dispose resets all three to false.
            m_disposeWhenCombatEnter = disposeWhenCombatEnter;
            m_disposeWhenCombatExit = disposeWhenCombatExit;
            m_guaranteedSetIcon = guaranteedSetIcon;
        }

        /// <summary>
        /// 로그에 사용할 사이즈 반환
        /// </summary>
        public string GetTextureSizeInfo()
        {
            return "unknown size";
        }
    }
}
