/*
 * Shared tint colors given as RGB fractions. Each is a mutable static field, so assigning a new
 * value changes it for every caller.
 */
using UnityEngine;

namespace Corgi.Art
{
    public class CorgiColorInst
    {
        // colors
        public static Color COLOR_WHITE = new Color(1f, 1f, 1f);
        public static Color COLOR_GREEN = new Color(0.443137255f, 0.7137254902f, 0.152941176f);
        public static Color COLOR_SCARLET = new Color(0.850980392f, 0.305882353f, 0.203921569f);
        public static Color COLOR_BALLOON_TARGET = new Color(1f, 0.9333333f, 0.470588235f);

        /// <summary>
        /// This is Unity's built-in red with full alpha.
        /// </summary>
        public static Color COLOR_MONSTER_DEAD = Color.red;
        public static Color COLOR_MONSTER_HIT = new Color(0.75294118f, 0.447058824f, 0.447058824f, 1);
    }
}
