/*
 * Shows one dungeon group's label and progress and keeps its code for callers; both setters ignore
 * an unassigned widget.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class DungeonGroupRT : MonoBehaviour
    {
        [SerializeField] UILabel m_label = null;
        [SerializeField] UIProgressBar m_progress = null;
        private long m_dungeonGroupCode;
        public long dungeonGroupCode { get { return m_dungeonGroupCode; } set { m_dungeonGroupCode = value; } }
        public string label
        {
            set
            {
                if (null != m_label)
                {
                    m_label.text = value;
                }
            }
        }
        /// <summary>
        /// The bar shows the inverse: 0.25 displays 0.75, and zero or below hides it.
        /// </summary>
        public float progress
        {
            set
            {
                if (null != m_progress)
                {
                    m_progress.gameObject.SetActive(value > 0);
                    m_progress.value = 1 - value;
                }
            }
        }
    }
}
