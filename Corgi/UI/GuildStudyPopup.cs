/*
 * Shows the guild study benefits as swipeable pages of six. InitPage rebuilds the pages from the
 * benefit code list, and each page is named after its index. When UICenterOnChild centres a page,
 * OnSlideCallback parses that name back into the current index and updates the dot indicator.
 */
using UnityEngine;


using Corgi.Spec;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class GuildStudyPopup : MonoBehaviour
    {

        #region Property Variable
        public GameObject studyPagePrefab;
        public UIGrid studyPageRoot;
        public UIScrollView studyPageScrollView;

        public CharacterPageIndicator dotIndicator;
        #endregion

        int curIndex;

        #region Event handler
        void Awake()
        {
            curIndex = 1;

            UICenterOnChild slideTargetCenter = studyPageRoot.GetComponent<UICenterOnChild>();
            // Each time a page is centred, the callback is invoked so the indicator can follow the
            // swipe.
            slideTargetCenter.onCenter = OnSlideCallback;
        }

        public void InitPage()
        {
            Clear();
            long[] studyList = GuildManager.Instance.GetSpecGuildBenefitCodes();
            // Rounds up to whole pages of six, so 14 codes give 2 full pages plus 1 for the
            // remaining 2, while 12 codes give exactly 2.
            int pageCount = studyList.Length / 6;
            int remainItem = studyList.Length % 6;
            if (remainItem > 0)
                pageCount++;

            for (int i = 0; i < pageCount; i++)
            {
                GameObject gob = NGUITools.AddChild(studyPageRoot.gameObject, studyPagePrefab);
                GuildStudySubjectPage prefab = gob.GetComponent<GuildStudySubjectPage>();
                // The page index is stored as the object name, because OnSlideCallback recovers
                // the index by parsing this name.
                prefab.name = i.ToString();
                prefab.gameObject.SetActive(true);
                prefab.SetGuildStudyList(i);
            }

            SetIndicator();
            UpdateScroll();
        }

        public void UpdateScroll()
        {
            studyPageRoot.Reposition();
            studyPageScrollView.ResetPosition();
        }

        void OnSlideCallback(GameObject centeredObject)
        {
            string name = centeredObject.name;
            // int.Parse depends on every page being named with its index in InitPage.
            int pageNum = int.Parse(name);

            curIndex = pageNum;
            SetIndicator();
        }

        void SetIndicator()
        {
            if (dotIndicator != null)
            {
                dotIndicator.CurrentPage = curIndex;
                dotIndicator.MaxPage = 3;
            }
        }

        void Clear()
        {
            Transform childObject = null;

            // Same removal loop as in GuildShopList: it ends only when Destroy detaches child 0
            // and childCount reaches zero.
            for (int i = 0; i < studyPageRoot.transform.childCount;)
            {
                childObject = studyPageRoot.transform.GetChild(0);
                if (ReferenceEquals(childObject, null))
                    continue;

                if (ReferenceEquals(childObject.gameObject, null))
                    continue;

                NGUITools.Destroy(childObject.gameObject);
                childObject = null;
            }
        }
        #endregion
    }
}
