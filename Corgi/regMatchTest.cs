/*
 * On Start, logs whether each test name matches a leading-character-range pattern. Matching
 * ignores case, so "^[a-c]" against "spiderqueen" is false and "^[n-z]" is true.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class regMatchTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        TestRegExpMatch( "spiderqueen", "^[a-c]");
        TestRegExpMatch( "spiderqueen", "^[n-z]");
        TestRegExpMatch( "atrox", "^[a-m]");
        TestRegExpMatch( "atrox", "^[b-m]");
        TestRegExpMatch( "atrox", "^[d-m]");
	}
	
    public static bool IsRegExpMatch( string str, string pattern)
    {
        // The pattern is matched anywhere in the string unless it is anchored, as these tests do
        // with ^.
        if( Regex.IsMatch( str, pattern, RegexOptions.IgnoreCase))
            return true;
        return false;
    }
    
    void TestRegExpMatch( string str, string pattern)
    {
        Debug.LogWarning( "TextRegExpMatch : " + str + " / " + pattern + " / match? : " + IsRegExpMatch(str, pattern) );
    }
}
