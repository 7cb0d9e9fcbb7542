/*
 * Holds scene names as string constants, so every caller that loads or compares a scene uses the
 * same spelling.
 */
namespace Corgi
{
    public static class CorgiSceneName
    {
        public const string INTRO = "scene0_intro";
        public const string LAUNCHER = "scene0_launcher";
        public const string LOGIN = "scene0_login";
        public const string MAIN = "scene0_main";
        public const string PATCH = "scene0_patch";
        public const string COMBAT = "scene3_combat";
        /// <summary>
        /// LOADING and BLANK lack the numbered prefix that the other scene names carry.
        /// </summary>
        public const string LOADING = "scene_loading_plain";
        public const string BLANK = "scene_blank";
    }
}
