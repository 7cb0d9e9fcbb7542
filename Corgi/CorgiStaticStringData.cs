/*
 * Holds the game's localized strings as a singleton. Storage and most lookups are passed on to a
 * CorgiStaticStringDataOrig instance that the constructor creates. Sheets come in by deserializing
 * a List<SpecLangInfo> from a file or stream, or through AddString, ReplaceString and SaveString
 * with JSON objects. Some lookups take no explicit language; when the loaded data has no entry,
 * they fall back to the raw JSON sheet in CorgiStaticData.Instance._DataJsonBuffer under
 * "lang_{type}_{Lang}". They scan that sheet's list for a matching "k" key, add that single entry
 * and query again. The system, label and guild wrappers sit on top of these lookups.
 */
using System;
using System.Collections.Generic;
using Corgi;
using System.IO;
using Corgi.Spec;

public class CorgiStaticStringData : Singleton<CorgiStaticStringData> {
    private CorgiStaticStringDataOrig _data = null;
    private CorgiSpecSerializer _Serializer = new CorgiSpecSerializer();

    public CorgiStaticStringData() {
        _data = new CorgiStaticStringDataOrig();
    }
    /// <summary>
    /// LangType for this string
    /// </summary>
    /// <value>The lang.</value>
    public LangType Lang {
        get { return _data.Lang; }
        set { _data.Lang = value; }
    }
    /// <summary>
    /// Gives the lower-case name of the current language enum, so LangType.ko yields "ko".
    /// </summary>
    public string LangTypeString {
        get {
            return _data.Lang.ToString().ToLower();
        }
    }
    public bool IsLoaded() {
        return _data.IsLoaded();
    }
    public CorgiStaticStringDataOrig GetOrig() {
        return _data;
    }
    public void RemoveString(string name) {
        _data.Remove(name);
    }
    public void ReplaceString(string name, JSONObject obj) {
        _data.ReplaceString(name, obj);
    }
    public void AddString(string name, int revision, JSONObject obj) {
        _data.AddString(name, revision, obj);
    }
    public bool SaveString(string name, int revision, JSONObject jsonObj) {
        return _data.SaveString(name, revision, jsonObj);
    }
    public void Save(JSONObject jsonObj) {
        _data.Save(jsonObj);
    }

    public string[] GetKeys(LangStringType type) {
        return _data.GetKeys(type);
    }
    public void Serialize(string path) {
        _data.Serialize(path);
    }
    public void Deserialize(string path, string name) {
        // Joins folder and file name with '/' and hands the open stream to the stream overload,
        // which receives the file name as the sheet name.
        string fullFile = path + "/" + name;

        using (Stream file = File.Open(fullFile, FileMode.Open)) {
            Deserialize(file, name);
            file.Close();
        }
    }
    public void Deserialize(Stream stream, string name) {
        try {
            // The list is read whole and registered under name. If an IOException is thrown while
            // reading, Add is never reached, nothing is stored and the exception does not reach
            // the caller.
            _data.Add(name, (List<SpecLangInfo>)_Serializer.Deserialize(stream, null, typeof(List<SpecLangInfo>)));
        } catch (IOException) {
        }
    }
    public string getDescPromoteStat(CharacterType charType, CharacterGrade charGrade) {
        // Grade_0 has no promotion text, so an empty string is returned without any lookup.
        if (charGrade == CharacterGrade.Grade_0) {
            return string.Empty;
        }

        // The character type is the code and the grade is the index inside the promoteStat
        // category of characterInfo.
        string descPromoteStat = GetString(LangStringType.characterInfo, "promoteStat", (long)charType, (int)charGrade);
        if (descPromoteStat == null) {
            // A missing entry returns the method's own name instead of null, so the missing text
            // still shows up as a visible string.
            return "getDescPromoteStat";
        }

        return descPromoteStat;
    }
    /// <summary>
    /// 동일로직 존재 GameDataString.GetSystemString
    /// </summary>
    public string GetSystemString(string key) {
        // The lookup result is returned unchanged; null means the key is in neither the loaded
        // data nor the buffered JSON sheet.
        string value = GetString(LangStringType.system, key);

        if (value != null) {
            return value;
        }

        return null;
    }
    /// <summary>
    /// 동일로직 존재  GameDataString.GetLabelString
    /// </summary>
    public string GetLabelString(string key) {

        // Adds the labelString_ prefix here, so key "title" is looked up as "labelString_title".
        // GameDataString.GetLabelString expects callers to include the prefix themselves.
        string newKey = "labelString_" + key;
        string value = GetString(LangStringType.labelString, newKey);

        if (value != null) {
            return value;
        }

        return null;
    }

    public string GetGuildSystemString(string key) {
        string value = GetString(LangStringType.guildSystem, key);

        if (value != null) {
            return value;
        }

        return null;
    }

    public string GetRandomString(LangStringType type) {
        // A null key array means the type has no loaded entries, and an empty string is returned
        // instead of null.
        string[] keys = _data.GetKeys(type);
        if (keys == null) {
            return string.Empty;
        }

        // A random index into keys picks the entry. The value comes straight from the loaded data,
        // without the JSON buffer fallback.
        int intKey = CorgiRandom.Range(0, keys.Length);
        string outputStr = _data.GetString(type, keys[intKey]);
        return outputStr;
    }

    public string[] GetAllString(LangStringType type) {
        List<string> outputStrList = new List<string>();

        string[] keys = _data.GetKeys(type);
        if (keys == null) {
            return outputStrList.ToArray();
        }

        // Values follow the order given by GetKeys. A null value is added as it is, so the array
        // length always equals the key count.
        foreach (string key in keys) {
            string outputStr = _data.GetString(type, key);
            
            outputStrList.Add(outputStr);
        }

        return outputStrList.ToArray();
    }

    /// <summary>
    /// Retrieves the string of specific  LangType
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="type">LangType.</param>
    /// <param name="key">Key.</param>
    public string GetString(LangStringType type, string key) {
        string value = _data.GetString(type, key);

        if (value == null) {
            // The buffer name is "lang_" + table type + "_" + current language, the name of the
            // lang sheet. For example, LangStringType.system with LangType.ko gives "lang_system_ko".
            string buffKey = "lang_" + type.ToString() + "_" + Lang.ToString();
            // The buffer holds raw JSON sheets. Only the entry whose "k" field equals key is
            // copied into the loaded data, and the lookup is then repeated there.
            Dictionary<string, JSONObject> dataBuffer = CorgiStaticData.Instance._DataJsonBuffer;
            if (dataBuffer.ContainsKey(buffKey)) {
                foreach (JSONObject tempObj in dataBuffer[buffKey].list) {
                    var tempKey = CorgiJson.ParseString(tempObj, "k");
                    if (tempKey == key) {
                        AddString(buffKey, 0, tempObj);
                        return _data.GetString(type, key);
                    }
                }
            }

            // Both an absent sheet and a sheet without the key end here with null.
            return null;
        }
        return value;
    }

    /// <summary>
    /// Retrieves the string of specific language
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="lang">Lang.</param>
    /// <param name="type">Type.</param>
    /// <param name="key">Key.</param>
    public string GetString(LangType lang, LangStringType type, string key) {
        // Lookups with an explicit language skip the JSON buffer fallback, which only covers the
        // current Lang.
        return _data.GetString(lang, type, key);
    }

    /// <summary>
    /// Retrieves the string.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="type">LangType.</param>
    /// <param name="category">Category.</param>
    /// <param name="code">Code.</param>
    /// <param name="index">Index.</param>
    public string GetString(LangStringType type, string category, long code, int index = -1) {
		string value = _data.GetString(type, category, code, index);

        if( value == null ) {
            string buffKey = "lang_" + type.ToString() + "_" + Lang.ToString();
            Dictionary<string, JSONObject> dataBuffer = CorgiStaticData.Instance._DataJsonBuffer;
            if (dataBuffer.ContainsKey(buffKey)) {
                foreach (JSONObject tempObj in dataBuffer[buffKey].list) {
                    var key = CorgiJson.ParseString(tempObj, "k");

                    // Each buffered key is split on '_': part 1 is the category, part 2 the code
                    // and part 3, when present, the index. For example "x_name_5_0" gives category
                    // "name", code 5 and index 0. A category that itself contains '_' would not
                    // line up with these positions.
                    string[] allKeys = key.Split('_');
                    string tempCategory = allKeys[1];
                    int tempCode = int.Parse(allKeys[2]);
                    // The index is parsed only when one was requested and the category already
                    // matches; otherwise it stays -1. A request with index -1 therefore matches on
                    // category and code alone, whatever the fourth part holds.
                    int tempIndex = -1;
                    if (index >= 0 && tempCategory == category) {
                        if (allKeys.Length > 3) {
                            tempIndex = int.Parse(allKeys[3]);
                        }                        
                    }

                    if (tempCode == code && tempCategory == category && tempIndex == index) {
                        AddString(buffKey, 0, tempObj);
                        return _data.GetString(type, category, code, index);
                    }
                }

                // When the sheet exists but holds no match, null is returned here. When the sheet
                // is absent, the null from the first lookup falls through to the final return.
                return null;
            }
            
        }
		return value;
    }

    /// <summary>
    /// Retrieves the string.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="lang">Lang.</param>
    /// <param name="type">Type.</param>
    /// <param name="category">Category.</param>
    /// <param name="code">Code.</param>
    public string GetString(LangType lang, LangStringType type, string category, long code) {
        return _data.GetString(lang, type, category, code);
    }

    /// <summary>
    /// Uses the same buffer fallback and key parsing as the category overload of GetString, but
    /// returns the SpecLangInfo entry itself.
    /// </summary>
    public SpecLangInfo GetSpec(LangStringType type, string category, long code, int index = -1) {
        SpecLangInfo spec = _data.GetSpec(type, category, code, index);
        if (spec == null) {
            string buffKey = "lang_" + type.ToString() + "_" + Lang.ToString();
            Dictionary<string, JSONObject> dataBuffer = CorgiStaticData.Instance._DataJsonBuffer;
            if (dataBuffer.ContainsKey(buffKey)) {
                foreach (JSONObject tempObj in dataBuffer[buffKey].list) {
                    var key = CorgiJson.ParseString(tempObj, "k");

                    string[] allKeys = key.Split('_');
                    string tempCategory = allKeys[1];
                    long tempCode = int.Parse(allKeys[2]);
                    int tempIndex = -1;
                    // The fourth key part is read only when an index was requested, the category
                    // matches and the key has more than three parts.
                    if (index >= 0 && tempCategory == category && allKeys.Length > 3) {
                        tempIndex = int.Parse(allKeys[3]);
                    }

                    if (tempCode == code && tempCategory == category && tempIndex == index) {
                        AddString(buffKey, 0, tempObj);
                        return _data.GetSpec(type, category, code, index);
                    }
                }

                return null;
            }
        } return spec;
    }
}
