/*
 * String helpers that don't throw on bad format strings and that shorten text for display. Format
 * catches any exception from String.Format; ToTitleUpper and ToTitleLower build on it, and
 * Truncate cuts to a length, then calls Shorten to add an ellipsis.
 */
using System;
using System.Collections.Generic;

namespace Corgi {
    public static class CorgiString {
        /// <summary>
        /// Any exception returns a marker with the format and argument count: Format("{1}", "a")
        /// gives FormatError : &lt;{1}&gt; &lt;1&gt;, and a null or empty format shows as null.
        /// </summary>
        public static string Format(string format, params object[] args) {
            try {
                return String.Format(format, args);
            } catch (Exception) {
                int argsLength = (args == null) ? 0 : args.Length;
                string formatLocal = String.IsNullOrEmpty(format) ? "null" : format;
                return String.Format("FormatError : <{0}> <{1}>", formatLocal, argsLength);
            }
        }

        /// <summary>
        /// Changes only the first character, using the current culture's casing; null or empty
        /// input returns null.
        /// </summary>
        public static string ToTitleUpper(string text) {
            if (!String.IsNullOrEmpty(text)) { return Format("{0}{1}", text.Substring(0, 1).ToUpper(), text.Substring(1)); } return null;
        }

        public static string ToTitleLower(string text) {
            if (!String.IsNullOrEmpty(text)) { return Format("{0}{1}", text.Substring(0, 1).ToLower(), text.Substring(1)); } return null;
        }

         public static string Truncate(string str, int cutOff) {
            // Needs cutOff >= 3; a string that fits in cutOff comes back as it is. Shorten then
            // swaps the last three characters for "...": "HelloWorld!!" with 10 gives "HelloWo...".
            if (str.Length <= cutOff) { return str; }
            string s = str.Substring(0, cutOff);
            string n = Corgi.CorgiString.Shorten(s, "...");
            return n;
        }

        public static string Trim(string text) {
            if (text == null) {
                return text;
            }
            return text.Trim();
        }

        public static string Shorten(string origString, string endString) {
            if (String.IsNullOrEmpty(origString)) {
                return null;
            }

            int stringLength = origString.Length;
            int indexOfBrace = (origString.LastIndexOf("["));
            string returnString = null;
            // When a "[" starts within the last 12 characters, everything from it is cut before
            // endString is added, so "Sword [Rare]" gives "Sword ...". Otherwise as many trailing
            // characters as endString has are replaced, and an endString longer than origString
            // makes Remove throw.
            if (indexOfBrace >= 0 && stringLength - indexOfBrace <= 12) {
                returnString = origString.Remove(indexOfBrace);
            } else {
                int endStringLength = (!String.IsNullOrEmpty(endString)) ? endString.Length : 0;
                returnString = origString.Remove(stringLength - endStringLength, endStringLength);
            }
            returnString += endString;
            return returnString;
        }
    }
}
