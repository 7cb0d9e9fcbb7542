/*
 * Shows the player's story progress in one label: it takes the code of the next dungeon to play
 * and looks up its chapter title record. If a chapter is found, it shows that chapter's
 * description string, and if not, it shows the "StoryClear" text.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    /// <summary>
    /// 던전 진행상황 UI
    /// </summary>
    public class DungeonprogressPopup : MonoBehaviour
    {
        [SerializeField] private UILabel m_lbProgress;

        public void SetInfo()
        {
            if (null == Singleton<Player>.Instance)
            {
                return;
            }

            long dungeonCode = Singleton<Player>.Instance.GetNextPlayLastDungeonCode();

            SpecChapterTitleInfo specChapterTitle = CorgiLogicHelper.FindSpecChapterTitleInfo(dungeonCode);
            string progressText = GameDataString.GetString("StoryClear");
            if (null != specChapterTitle)
            {
                progressText = Singleton<CorgiStaticStringData>.Instance.GetString(
                    LangStringType.chapterTitleInfo, "chapterTitleInfo_desc_" + specChapterTitle.code);
            }

            // A null or empty string leaves the label's current text in place, as does a missing
            // label.
            if (!string.IsNullOrEmpty(progressText) && null != m_lbProgress)
            {
                m_lbProgress.text = progressText;
            }
        }
    }
}
