/*
 * Wraps text in a bracketed six-digit hex color tag followed by the closing tag "[-]", so callers
 * can build colored markup strings from the named tag constants below.
 */
namespace Corgi
{
    public static class CorgiColor
    {
        public static string GetColoredText(string bbcColor, string text)
        {
            // The three placeholders receive the opening tag, the text and the closing tag, in
            // that order, so the text sits between the chosen color and BBC_COLOR_END.
            return CorgiString.Format("{0}{1}{2}", new object[] { bbcColor, text, BBC_COLOR_END });
        }

        /// <summary>
        /// These tags are public static but not readonly, so any code can reassign them;
        /// GetColoredText reads BBC_COLOR_END each time it is called.
        /// </summary>
        public static string BBC_COLOR_WHITE = "[FFFFFF]";
        public static string BBC_COLOR_LIGHT_GREY = "[999999]";
        public static string BBC_COLOR_SEMI_LIGHT_GREY = "[777777]";
        public static string BBC_COLOR_GREY = "[666666]";
        public static string BBC_COLOR_BLACK = "[000000]";
        public static string BBC_COLOR_MUSTARD = "[F1D35D]";
        public static string BBC_COLOR_GREEN = "[71B627]";
        public static string BBC_COLOR_LIGHT_GREEN = "[80d02a]";
        public static string BBC_COLOR_BLUE = "[3c80e2]";
        public static string BBC_COLOR_LIGHT_BLUE = "[4c85be]";
        public static string BBC_COLOR_SCARLET = "[D94E34]";
        public static string BBC_COLOR_PURPLE = "[E973ff]";
        public static string BBC_COLOR_ORANGE = "[F26C28]";
        public static string BBC_COLOR_ALMOST_WHITE = "[EAEAEA]";
        public static string BBC_COLOR_RED = "[D94F35]";
        public static string BBC_COLOR_LIGHT_RED = "[ff524e]";
        public static string BBC_COLOR_LIGHT_PURPLE = "[de70fe]";
        public static string BBC_COLOR_YELLOW = "[f0d35b]";
        public static string BBC_COLOR_CYAN = "[40dff2]";
        public static string BBC_COLOR_GOLD_GACHA_COUNT = "[c5b58b]";
        public static string BBC_COLOR_DAMAGE_PERCENT = "[F48D6F]";
        public static string BBC_COLOR_END = "[-]";
    }
}
