// Stand-in for the JSONObject asset (a JSON value tree with parser and printer), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ProtoBuf;

/// <summary>
/// One JSON value: an object (keys + list side by side), an array (list), a string, a number (double), a bool or null.
/// Also a protobuf contract (the spec data keeps JSON cells in it): fields 1-6 are type, list, keys, str, n, b.
/// </summary>
[Serializable, ProtoContract]
public class JSONObject
{
	/// <summary>Wire numbers are the declared values: OBJECT 0, ARRAY 1, STRING 2, NUMBER 3, BOOL 4, NULL 5.</summary>
	public enum Type { OBJECT, ARRAY, STRING, NUMBER, BOOL, NULL }

	// No initializer: a new value is an (empty) OBJECT, as the spec serializer expects of an object read back without
	// field 1 (OBJECT, wire 0, is never written). AddField and Add treat an empty OBJECT as they treat NULL.
	[ProtoMember(1)] public Type type;
	// Never null (callers walk keys/list of any value); empty lists write nothing to protobuf.
	[ProtoMember(2)] public List<JSONObject> list = new List<JSONObject>();
	[ProtoMember(3)] public List<string> keys = new List<string>();
	[ProtoMember(4)] public string str;
	[ProtoMember(5)] public double n;
	[ProtoMember(6)] public bool b;

	// The exact integer a number was made from (long ids and timestamps beyond a double's 53 bits); used only while
	// it still equals n.
	long exact;
	bool hasExact;

	/// <summary>A new, empty array each time.</summary>
	public static JSONObject arr { get { return new JSONObject(Type.ARRAY); } }

	/// <summary>An empty value: an OBJECT with no fields until AddField or Add gives it its shape.</summary>
	public JSONObject() { }

	public JSONObject(Type t)
	{
		type = t;
	}

	public JSONObject(int i) { SetNumber(i); }

	/// <summary>Parses JSON text; text that is not JSON (or null) gives a NULL value.</summary>
	public JSONObject(string text)
	{
		type = Type.NULL;
		if (string.IsNullOrEmpty(text))
			return;
		try
		{
			int pos = 0;
			JSONObject parsed = new Parser(text).ParseDocument(ref pos);
			CopyFrom(parsed);
		}
		catch (FormatException)
		{
			type = Type.NULL;
		}
	}

	static JSONObject StringValue(string s)
	{
		if (s == null)
			return new JSONObject(Type.NULL);
		JSONObject o = new JSONObject(Type.STRING);
		o.str = s;
		return o;
	}

	static JSONObject NumberValue(long v)
	{
		JSONObject o = new JSONObject();
		o.SetNumber(v);
		return o;
	}

	static JSONObject NumberValue(double v)
	{
		JSONObject o = new JSONObject(Type.NUMBER);
		o.n = v;
		return o;
	}

	static JSONObject BoolValue(bool v)
	{
		JSONObject o = new JSONObject(Type.BOOL);
		o.b = v;
		return o;
	}

	void SetNumber(long v)
	{
		type = Type.NUMBER;
		n = v;
		exact = v;
		hasExact = true;
	}

	void CopyFrom(JSONObject o)
	{
		type = o.type;
		list = o.list;
		keys = o.keys;
		str = o.str;
		n = o.n;
		b = o.b;
		exact = o.exact;
		hasExact = o.hasExact;
	}

	// ---- building ----

	void MakeObject()
	{
		if (type != Type.OBJECT)
		{
			type = Type.OBJECT;
			if (list == null)
				list = new List<JSONObject>();
			if (keys == null)
				keys = new List<string>();
			// Elements an array held before get their index as key.
			while (keys.Count < list.Count)
				keys.Add(keys.Count.ToString(CultureInfo.InvariantCulture));
		}
		if (list == null)
			list = new List<JSONObject>();
		if (keys == null)
			keys = new List<string>();
	}

	void MakeArray()
	{
		if (type == Type.NULL || (type == Type.OBJECT && (keys == null || keys.Count == 0) && (list == null || list.Count == 0)))
			type = Type.ARRAY;
		if (list == null)
			list = new List<JSONObject>();
	}

	/// <summary>Appends an element (a NULL or empty value becomes an array).</summary>
	public void Add(JSONObject obj)
	{
		MakeArray();
		list.Add(obj ?? new JSONObject(Type.NULL));
		if (type == Type.OBJECT)
			(keys ?? (keys = new List<string>())).Add((list.Count - 1).ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>Appends a string element to an array (a NULL or empty value becomes an array).</summary>
	public void AddField(string value) { Add(StringValue(value)); }
	/// <summary>Appends a number element to an array (a NULL or empty value becomes an array).</summary>
	public void AddField(long value) { Add(NumberValue(value)); }

	/// <summary>Adds a key to an object (a NULL value becomes an object).</summary>
	public void AddField(string name, JSONObject obj)
	{
		MakeObject();
		keys.Add(name);
		list.Add(obj ?? new JSONObject(Type.NULL));
	}

	public void AddField(string name, string value) { AddField(name, StringValue(value)); }
	public void AddField(string name, int value) { AddField(name, NumberValue((long)value)); }
	public void AddField(string name, long value) { AddField(name, NumberValue(value)); }
	public void AddField(string name, bool value) { AddField(name, BoolValue(value)); }
	/// <summary>A float is kept as the decimal it prints as (0.1f stays 0.1).</summary>
	public void AddField(string name, float value)
	{
		AddField(name, NumberValue(double.Parse(value.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)));
	}
	public void AddField(string name, double value) { AddField(name, NumberValue(value)); }

	/// <summary>Replaces the value under name, or adds it.</summary>
	public void SetField(string name, JSONObject obj)
	{
		int index = keys == null ? -1 : keys.IndexOf(name);
		if (index >= 0 && list != null && index < list.Count)
			list[index] = obj ?? new JSONObject(Type.NULL);
		else
			AddField(name, obj);
	}

	/// <summary>Drops all children and the scalar value; the type stays.</summary>
	public void Clear()
	{
		if (list != null)
			list.Clear();
		if (keys != null)
			keys.Clear();
		str = null;
		n = 0;
		b = false;
		hasExact = false;
	}

	// ---- reading ----

	public bool HasField(string name)
	{
		return keys != null && list != null && keys.IndexOf(name) >= 0;
	}

	/// <summary>The value under name, or null when there is none.</summary>
	public JSONObject GetField(string name)
	{
		if (keys == null || list == null)
			return null;
		int index = keys.IndexOf(name);
		if (index < 0 || index >= list.Count)
			return null;
		return list[index];
	}

	/// <summary>Number of elements (array) or fields (object).</summary>
	public int Count { get { return list == null ? 0 : list.Count; } }

	public JSONObject this[string name] { get { return GetField(name); } }

	public JSONObject this[int index]
	{
		get
		{
			if (list == null || index < 0 || index >= list.Count)
				return null;
			return list[index];
		}
	}

	// ---- printing ----

	/// <summary>Compact JSON on one line.</summary>
	public string print()
	{
		StringBuilder sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	public override string ToString() { return print(); }

	/// <summary>
	/// The text a request parameter is signed with: a string as it is (no quotes or escapes), a number or bool as in
	/// JSON, null as "null", an object or array as its compact JSON.
	/// </summary>
	public string ToAuthString()
	{
		switch (type)
		{
			case Type.STRING: return str ?? string.Empty;
			case Type.NUMBER: return NumberText();
			case Type.BOOL: return b ? "true" : "false";
			case Type.NULL: return "null";
			default: return print();
		}
	}

	/// <summary>As ToAuthString(); depth is the nesting level of the value, which does not change its text.</summary>
	public string ToAuthString(int depth) { return ToAuthString(); }

	void Print(StringBuilder sb)
	{
		switch (type)
		{
			case Type.OBJECT:
				sb.Append('{');
				int count = list == null || keys == null ? 0 : Math.Min(list.Count, keys.Count);
				for (int i = 0; i < count; i++)
				{
					if (i > 0)
						sb.Append(',');
					Quote(sb, keys[i]);
					sb.Append(':');
					if (list[i] == null) sb.Append("null"); else list[i].Print(sb);
				}
				sb.Append('}');
				break;
			case Type.ARRAY:
				sb.Append('[');
				if (list != null)
				{
					for (int i = 0; i < list.Count; i++)
					{
						if (i > 0)
							sb.Append(',');
						if (list[i] == null) sb.Append("null"); else list[i].Print(sb);
					}
				}
				sb.Append(']');
				break;
			case Type.STRING:
				if (str == null) sb.Append("null"); else Quote(sb, str);
				break;
			case Type.NUMBER:
				sb.Append(NumberText());
				break;
			case Type.BOOL:
				sb.Append(b ? "true" : "false");
				break;
			default:
				sb.Append("null");
				break;
		}
	}

	/// <summary>Round-trips: integers print without a fraction, other values in their shortest exact form.</summary>
	string NumberText()
	{
		if (hasExact && (double)exact == n)
			return exact.ToString(CultureInfo.InvariantCulture);
		if (double.IsNaN(n) || double.IsInfinity(n))
			return "null";
		if (Math.Floor(n) == n && Math.Abs(n) < 9.2e18)
			return ((long)n).ToString(CultureInfo.InvariantCulture);
		return n.ToString("R", CultureInfo.InvariantCulture);
	}

	static void Quote(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ')
						sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
					else
						sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}

	// ---- parsing ----

	sealed class Parser
	{
		readonly string s;

		public Parser(string text) { s = text; }

		public JSONObject ParseDocument(ref int pos)
		{
			JSONObject v = ParseValue(ref pos);
			SkipSpace(ref pos);
			if (pos != s.Length)
				throw new FormatException("text after the JSON value at " + pos);
			return v;
		}

		void SkipSpace(ref int pos)
		{
			while (pos < s.Length && char.IsWhiteSpace(s[pos]))
				pos++;
		}

		char Peek(int pos)
		{
			if (pos >= s.Length)
				throw new FormatException("unexpected end of JSON");
			return s[pos];
		}

		JSONObject ParseValue(ref int pos)
		{
			SkipSpace(ref pos);
			char c = Peek(pos);
			switch (c)
			{
				case '{': return ParseObject(ref pos);
				case '[': return ParseArray(ref pos);
				case '"': return StringValue(ParseString(ref pos));
				case 't': Literal(ref pos, "true"); return BoolValue(true);
				case 'f': Literal(ref pos, "false"); return BoolValue(false);
				case 'n': Literal(ref pos, "null"); return new JSONObject(Type.NULL);
				default:
					if (c == '-' || (c >= '0' && c <= '9'))
						return ParseNumber(ref pos);
					throw new FormatException("unexpected '" + c + "' at " + pos);
			}
		}

		void Literal(ref int pos, string word)
		{
			if (string.CompareOrdinal(s, pos, word, 0, word.Length) != 0)
				throw new FormatException("bad literal at " + pos);
			pos += word.Length;
		}

		JSONObject ParseObject(ref int pos)
		{
			JSONObject o = new JSONObject(Type.OBJECT);
			pos++;
			SkipSpace(ref pos);
			if (Peek(pos) == '}')
			{
				pos++;
				return o;
			}
			while (true)
			{
				SkipSpace(ref pos);
				if (Peek(pos) != '"')
					throw new FormatException("expected a key at " + pos);
				string key = ParseString(ref pos);
				SkipSpace(ref pos);
				if (Peek(pos) != ':')
					throw new FormatException("expected ':' at " + pos);
				pos++;
				o.keys.Add(key);
				o.list.Add(ParseValue(ref pos));
				SkipSpace(ref pos);
				char c = Peek(pos++);
				if (c == '}')
					return o;
				if (c != ',')
					throw new FormatException("expected ',' or '}' at " + (pos - 1));
			}
		}

		JSONObject ParseArray(ref int pos)
		{
			JSONObject a = new JSONObject(Type.ARRAY);
			pos++;
			SkipSpace(ref pos);
			if (Peek(pos) == ']')
			{
				pos++;
				return a;
			}
			while (true)
			{
				a.list.Add(ParseValue(ref pos));
				SkipSpace(ref pos);
				char c = Peek(pos++);
				if (c == ']')
					return a;
				if (c != ',')
					throw new FormatException("expected ',' or ']' at " + (pos - 1));
			}
		}

		string ParseString(ref int pos)
		{
			pos++;
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				char c = Peek(pos++);
				if (c == '"')
					return sb.ToString();
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				char e = Peek(pos++);
				switch (e)
				{
					case '"': sb.Append('"'); break;
					case '\\': sb.Append('\\'); break;
					case '/': sb.Append('/'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						if (pos + 4 > s.Length)
							throw new FormatException("short \\u escape at " + pos);
						sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						pos += 4;
						break;
					default:
						throw new FormatException("bad escape at " + (pos - 1));
				}
			}
		}

		JSONObject ParseNumber(ref int pos)
		{
			int start = pos;
			bool integer = true;
			if (s[pos] == '-')
				pos++;
			while (pos < s.Length)
			{
				char c = s[pos];
				if (c >= '0' && c <= '9')
					pos++;
				else if (c == '.' || c == 'e' || c == 'E' || c == '+' || c == '-')
				{
					integer = false;
					pos++;
				}
				else
					break;
			}
			string text = s.Substring(start, pos - start);
			long l;
			if (integer && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
				return NumberValue(l);
			double d;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				throw new FormatException("bad number '" + text + "' at " + start);
			return NumberValue(d);
		}
	}
}
