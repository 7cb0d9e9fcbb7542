/*
 * Shows a row of step dots for a multi-step mission, using separate sprite names for
 * not-yet-reached, current and past steps. Only as many dots as the mission has steps stay
 * visible.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class GuildMissionNavi : MonoBehaviour
    {
        private string YET = "mission_navi_dot_yet";
        private string NOW = "mission_navi_dot_now";
        private string PAST = "mission_navi_dot_past";

        public UISprite[] DotList = new UISprite[7];

        public void Init(int MaxNum)
        {
            for (int i = 0; i < DotList.Length; ++i)
            {
                if (i < MaxNum)
                {
                    DotList[i].gameObject.SetActive(true);
                    DotList[i].spriteName = YET;
                }
                else
                {
                    DotList[i].gameObject.SetActive(false);
                }
            }

            // The first dot is marked current after the loop, so a fresh mission shows step 1 as
            // active.
            DotList[0].spriteName = NOW;
        }

        public void SetDotList(long MaxNum, long CurIndex)
        {
            for (int i = 0; i < DotList.Length; ++i)
            {
                if (i < MaxNum)
                {
                    DotList[i].gameObject.SetActive(true);

                    // CurIndex is 1-based. With MaxNum 4 and CurIndex 2, dot 0 is past, dot 1 is
                    // current, dots 2 and 3 are not yet reached, and dots 4 to 6 are hidden.
                    if (i < CurIndex - 1)
                        DotList[i].spriteName = PAST;
                    else if (i == CurIndex - 1)
                        DotList[i].spriteName = NOW;
                    else
                        DotList[i].spriteName = YET;
                }
                else
                {
                    DotList[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
