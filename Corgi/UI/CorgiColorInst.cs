/*
 * Shared UI and monster tint colors.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class CorgiColorInst
    {
        public static Color COLOR_WHITE = new Color (1f, 1f, 1f);
        /// <summary>
        /// Components are 8-bit values divided by 255 into Unity's 0–1 range; for example, 113/255
        /// ≈ 0.443.
        /// </summary>
        public static Color COLOR_GREEN = new Color (113f / 255f, 182f / 255f, 39f / 255f);
        public static Color COLOR_SCARLET = new Color (217f / 255f, 78f / 255f, 52f / 255f);
        public static Color COLOR_BALLOON_TARGET = new Color (1f, 238f / 255f, 120f / 255f);
        public static Color COLOR_MONSTER_DEAD = Color.red;
        public static Color COLOR_MONSTER_HIT = new Color (192f / 255f, 114f / 255f, 114f / 255f, 1f);
    }
}
