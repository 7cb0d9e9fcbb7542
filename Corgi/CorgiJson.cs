/*
 * Wraps reads from JSONObject trees so callers get a plain value or a fixed fallback instead of
 * checking for missing keys and nulls themselves. The IsValid* checks confirm a field exists and
 * has the expected JSON type, and they accept a JSON null. Each Parse* method runs the matching
 * check first, then maps a JSON null to the fallback. Scalar fallbacks are null, false, -1 or 0
 * depending on the method, so a stored value equal to the fallback can't be told apart from an
 * absent one. Array parsers return an empty list for a JSON null, null for a missing or non-array
 * field, and drop elements that fail their own check.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Makes it easier to work with JSON since
/// all the null checking takes up so much space.
/// </summary>
public static class CorgiJson {

    /// <summary>
    /// Returns false for a null json, an absent key, or a field that GetField hands back as a C#
    /// null; a field holding JSON null is a JSONObject of type NULL and so passes.
    /// </summary>
    public static bool IsValid(JSONObject json, string key) {
        if(json == null)
            return false;

        if(!json.HasField(key) || json.GetField(key) == null)
            return false;

        return true;
    }
    /// <summary>
    /// Accepting NULL here lets ParseString pass the check and then map the JSON null to a C# null
    /// on its own.
    /// </summary>
    public static bool IsValidString(JSONObject json, string key) {
        if(IsValid(json, key) && (json.GetField(key).type == JSONObject.Type.STRING || json.GetField(key).type == JSONObject.Type.NULL))
            return true;
        else
            return false;
    }
    /// <summary>
    /// Reads json.type directly, so json must be non-null; the array parsers call it on elements
    /// taken from an existing list.
    /// </summary>
    public static bool IsValidString(JSONObject json) {
        if(json.type == JSONObject.Type.STRING || json.type == JSONObject.Type.NULL)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Declared as an extension, so it can be called as json.IsValidBool(key) as well as
    /// CorgiJson.IsValidBool(json, key).
    /// </summary>
    public static bool IsValidBool(this JSONObject json, string key) {
        if(IsValid(json, key) && (json.GetField(key).type == JSONObject.Type.BOOL || json.GetField(key).type == JSONObject.Type.NULL))
            return true;
        else
            return false;
    }
    public static bool IsValidInt(this JSONObject json, string key) {
        if(IsValid(json, key) && (json.GetField(key).type == JSONObject.Type.NUMBER || json.GetField(key).type == JSONObject.Type.NULL))
            return true;
        else
            return false;
    }
    /// <summary>
    /// The Int, Double and Long checks all accept any NUMBER; nothing here checks for a fraction or
    /// for the value's range.
    /// </summary>
    public static bool IsValidInt(JSONObject json) {
        if(json.type == JSONObject.Type.NUMBER || json.type == JSONObject.Type.NULL)
            return true;
        else
            return false;
    }
    public static bool IsValidDouble(JSONObject json) {
        if(json.type == JSONObject.Type.NUMBER || json.type == JSONObject.Type.NULL)
            return true;
        else
            return false;
    }
    public static bool IsValidDouble(JSONObject json, string key) {
        if(IsValid(json, key) && (json.GetField(key).type == JSONObject.Type.NUMBER || json.GetField(key).type == JSONObject.Type.NULL))
            return true;
        else
            return false;
    }
    public static bool IsValidLong(JSONObject json) {
        if(json.type == JSONObject.Type.NUMBER || json.type == JSONObject.Type.NULL)
            return true;
        else
            return false;
    }
    public static bool IsValidLong(JSONObject json, string key) {
        if(IsValid(json, key) && (json.GetField(key).type == JSONObject.Type.NUMBER || json.GetField(key).type == JSONObject.Type.NULL))
            return true;
        else
            return false;
    }

    /// <summary>
    /// Returns null for a null json, an absent key, a non-string field or a JSON null; {"name":"a"}
    /// with key name gives a.
    /// </summary>
    public static string ParseString(this JSONObject json, string key) {
        if(!IsValidString(json, key))
            return null;

        if(json.GetField(key).type == JSONObject.Type.NULL)
            return null;

        return json.GetField(key).str;
    }
    public static string ParseString(JSONObject json) {
        if(!IsValidString(json))
            return null;

        if(json.type == JSONObject.Type.NULL)
            return null;

        return json.str;
    }
    /// <summary>
    /// Falls back to false, so an absent or null field reads the same as a stored false.
    /// </summary>
    public static bool ParseBool(JSONObject json, string key) {
        if(!IsValidBool(json, key))
            return(false);

        if(json.GetField(key).type == JSONObject.Type.NULL)
            return(false);

        return(json.GetField(key).b);
    }
    /// <summary>
    /// The cast truncates toward zero, so 3.7 gives 3; -1 is the fallback for absent, wrong-typed
    /// or null fields.
    /// </summary>
    public static int ParseInt(this JSONObject json, string key) {
        if(!IsValidInt(json, key))
            return -1;

        if(json.GetField(key).type == JSONObject.Type.NULL)
            return -1;

        return (int) json.GetField(key).n;
    }
    public static int ParseInt(JSONObject json) {
        if(!IsValidInt(json))
            return -1;

        if(json.type == JSONObject.Type.NULL)
            return -1;

        return (int) json.n;
    }
    /// <summary>
    /// The keyless double and long parsers fall back to -1, while their keyed overloads fall back
    /// to 0.
    /// </summary>
    public static double ParseDouble(JSONObject json) {
        if(!IsValidDouble(json))
            return -1;

        if(json.type == JSONObject.Type.NULL)
            return -1;

        return(double) json.n;
    }
    /// <summary>
    /// Keyed fallback is 0: {"x":null} with key x gives 0, as does a missing x.
    /// </summary>
    public static double ParseDouble(JSONObject json, string key) {
        if(!IsValidDouble(json, key))
            return(0);

        if(json.GetField(key).type == JSONObject.Type.NULL)
            return(0);

        return((double) json.GetField(key).n);
    }
    public static long ParseLong(JSONObject json) {
        if(!IsValidLong(json))
            return(-1);

        if(json.type == JSONObject.Type.NULL)
            return(-1);

        return((long) json.n);
    }
    public static long ParseLong(JSONObject json, string key) {
        if(!IsValidLong(json, key))
            return(0);

        if(json.GetField(key).type == JSONObject.Type.NULL)
            return(0);

        return((long) json.GetField(key).n);
    }

    /// <summary>
    /// Returns an empty list when the field holds JSON null and null when it is absent or not an
    /// array, so callers can tell the two apart.
    /// </summary>
    public static List<int> ParseArrayInt(JSONObject json, string key) {
        // This guard handles every non-array case; IsValid is checked again inside to split JSON
        // null from absent or wrongly typed.
        if(!IsValid(json, key) || json.GetField(key).type != JSONObject.Type.ARRAY)
        {
            if (IsValid(json, key) && json.GetField(key).type == JSONObject.Type.NULL)
                return new List<int>();
            else
                return null;
        }

        JSONObject array = json.GetField(key);
        List<int> list = new List<int>();

        foreach(JSONObject item in array.list) {
            if(!IsValidLong(item))
                continue;

            // Items pass IsValidLong, which accepts NULL, so a JSON null element reaches ParseInt
            // and comes back as -1; the check below drops it, and an element whose value really is
            // -1 is dropped too. [1,null,-1,2] gives [1,2].
            long n = ParseInt(item);
            if(n == -1)
                continue;

            list.Add((int) n);
        }

        return list;
    }

    /// <summary>
    /// Reads json.type directly, so json must be non-null.
    /// </summary>
    public static List<int> ParseArrayInt(JSONObject json) {
        if(json.type != JSONObject.Type.ARRAY)
        {
            if (json.type == JSONObject.Type.NULL)
                return new List<int>();
            else
                return null;
        }

        List<int> list = new List<int>();

        foreach(JSONObject item in json.list) {
            if(!IsValidLong(item))
                continue;

            // Unlike the keyed overload, this goes through ParseLong and drops every negative, so
            // [3,-5] gives [3]; kept values are then cast to int.
            long n = ParseLong(item);

            if(n < 0) continue;

            list.Add((int) n);
        }

        return list;
    }

    public static List<long> ParseArrayLong(JSONObject json, string key) {
        if(!IsValid(json, key) || json.GetField(key).type != JSONObject.Type.ARRAY)
        {
            if (IsValid(json, key) && json.GetField(key).type == JSONObject.Type.NULL)
                return new List<long>();
            else
                return null;
        }

        JSONObject array = json.GetField(key);
        List<long> list = new List<long>();

        foreach(JSONObject item in array.list) {
            if(!IsValidLong(item))
                continue;

            long n = ParseLong(item);

            // As with ints, -1 is the null marker here, so a stored -1 is left out; other
            // negatives are kept.
            if(n == -1)
                continue;

            list.Add(n);
        }

        return list;
    }

    public static List<long> ParseArrayLong(JSONObject json) {
        if(json.type != JSONObject.Type.ARRAY)
        {
            if (json.type == JSONObject.Type.NULL)
                return new List<long>();
            else
                return null;
        }

        List<long> list = new List<long>();

        foreach(JSONObject item in json.list) {
            if(!IsValidLong(item))
                continue;

            long n = ParseLong(item);

            // Any negative is skipped, including the -1 that a JSON null element parses to.
            if(n < 0)
                continue;

            list.Add(n);
        }

        return list;
    }

    public static List<float> ParseArrayFloat(JSONObject json, string key) {
        if(!IsValid(json, key) || json.GetField(key).type != JSONObject.Type.ARRAY)
        {
            if (IsValid(json, key) && json.GetField(key).type == JSONObject.Type.NULL)
                return new List<float>();
            else
                return null;
        }

        JSONObject array = json.GetField(key);
        List<float> list = new List<float>();

        foreach(JSONObject item in array.list) {
            if(!IsValidDouble(item))
                continue;

            // The keyless ParseDouble returns -1 for a JSON null, and the value is narrowed to
            // float before the -1 test, so a -1 element is dropped along with null ones.
            float n = (float) ParseDouble(item);

            if(n == -1)
                continue;

            list.Add(n);

        }

        return list;
    }

    public static List<double> ParseArrayDouble(JSONObject json, string key) {
        if(!IsValid(json, key) || json.GetField(key).type != JSONObject.Type.ARRAY)
        {
            if (IsValid(json, key) && json.GetField(key).type == JSONObject.Type.NULL)
                return new List<double>();
            else
                return null;
        }

        JSONObject array = json.GetField(key);
        List<double> list = new List<double>();

        foreach(JSONObject item in array.list) {
            if(!IsValidDouble(item))
                continue;

            // -1 marks a null element here too, so [0.5,null,-1] gives [0.5].
            double n = ParseDouble(item);

            if(n == -1)
                continue;

            list.Add(n);

        }

        return list;
    }

    /// <summary>
    /// Keeps every element that isn't JSON null, whatever its type, so mixed arrays come back
    /// mixed.
    /// </summary>
    public static List<JSONObject> ParseArray(this JSONObject json, string key) {
        if(!IsValid(json, key) || json.GetField(key).type != JSONObject.Type.ARRAY)
        {
            if (IsValid(json, key) && json.GetField(key).type == JSONObject.Type.NULL)
                return new List<JSONObject>();
            else
                return null;
        }

        JSONObject array = json.GetField(key);
        List<JSONObject> list = new List<JSONObject>();

        foreach(JSONObject item in array.list) {
            if(item.type == JSONObject.Type.NULL)
                continue;

            list.Add(item);
        }

        return list;
    }

    public static List<String> ParseArrayString(JSONObject json, string key) {
        if(!IsValid(json, key) || json.GetField(key).type != JSONObject.Type.ARRAY)
        {
            if (IsValid(json, key) && json.GetField(key).type == JSONObject.Type.NULL)
                return new List<string>();
            else
                return null;
        }

        JSONObject array = json.GetField(key);
        List<String> list = new List<String>();

        foreach(JSONObject item in array.list) {
            if(!IsValidString(item))
                continue;

            // Non-string items are skipped by IsValidString; JSON null items get past it but come
            // back null from ParseString and are skipped below. Empty strings are kept.
            string s = ParseString(item);

            if(s == null)
                continue;

            list.Add(s);
        }

        return list;
    }

    public static List<String> ParseArrayString(JSONObject json) {
        if(json.type != JSONObject.Type.ARRAY)
        {
            if (json.type == JSONObject.Type.NULL)
                return new List<string>();
            else
                return null;
        }

        List<String> list = new List<String>();

        // Same element rules as the keyed overload: ["a",null,3] gives ["a"].
        foreach(JSONObject item in json.list) {
            if(!IsValidString(item))
                continue;

            string s = ParseString(item);

            if(s == null)
                continue;

            list.Add(s);
        }

        return list;
    }

    /// <summary>
    /// Returns the field only when it is an OBJECT or an ARRAY; a JSON null, a scalar or an absent
    /// key gives null, unlike the array parsers' empty list for JSON null.
    /// </summary>
    public static JSONObject ParseObject(this JSONObject json, string key) {
        if(!(IsValid(json, key) && (json.GetField(key).type == JSONObject.Type.OBJECT || json.GetField(key).type == JSONObject.Type.ARRAY)))
		{
            return null;
        }

        JSONObject jsonObject = json.GetField(key);
        return jsonObject;
    }
}
