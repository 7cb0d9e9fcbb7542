/*
 * Writes a turn number onto a banner and shifts its text left as the number gains digits, so wider
 * numbers stay placed.
 */
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 关卡副本回合开始banner 控制
    /// </summary>
    public class TurnBanner : AnimationBanner
    {

        [SerializeField]
        private Transform turnTextTrans = null;

        [SerializeField]
        private UILabel turnLabel = null;

        public int TurnLabel
        {
            set
            {
                if (turnLabel != null) {
                    turnLabel.text = value.ToString();
                }

                if (turnTextTrans != null) {
                    // The offset depends on the digit count: 7 stays at 0, 42 moves to -8, and 100
                    // or more moves to -15. Either target is skipped if unassigned.
                    if (value < 10)
                        turnTextTrans.SetLocalPositionX(0);
                    else if (value < 100)
                        turnTextTrans.SetLocalPositionX(-8);
                    else
                        turnTextTrans.SetLocalPositionX(-15);
                }
            
            }
        }
    }
}
