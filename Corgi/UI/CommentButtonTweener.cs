using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// comment 전용 버튼 tweener.
    /// </summary>
    public class CommentButtonTweener : ButtonTweener
    {
        /// <summary>
        /// Adds nothing to ButtonTweener, so the default pulse values apply unchanged.
        /// </summary>
        private void Awake()
        {
        }
    }
}
