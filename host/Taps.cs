using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
	/// <summary>
	/// A person's input on standard input, a line a frame (see README, Start): tap, type, key, look
	/// and wait. A tap calls the handler that the scene wires to the button, on the shown object
	/// holding the script (active, and not in a closed popup, whose panel is faded out); each act
	/// is logged as the --play person's are. A line that can't be done is said in one line and the
	/// run goes on; the end of the input ends nothing.
	/// </summary>
	public class Taps
	{
		private readonly ConcurrentQueue<string> m_lines = new ConcurrentQueue<string>();
		private float m_nextAt = 0f;

		public Taps()
		{
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null)
					m_lines.Enqueue(line);
			});
			reader.IsBackground = true;
			reader.Start();
		}

		/// <summary>Once a frame: takes the next line, unless a wait runs.</summary>
		public void Update()
		{
			string line;
			if (Time.realtimeSinceStartup < m_nextAt || !m_lines.TryDequeue(out line))
				return;
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return;
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (words[0])
				{
					case "tap": Tap(line, words); break;
					case "type": Type(line, words); break;
					case "key": Key(words); break;
					case "look": Look(words); break;
					case "wait": Wait(words); break;
					default: Say("can't do \"" + line + "\": the lines are tap, type, key, look and wait"); break;
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		private void Tap(string line, string[] words)
		{
			if (words.Length < 2 || words[1].IndexOf('.') < 0) { Say("tap TYPE.METHOD [ARG ...]"); return; }
			Component target = Target(words[1]);
			if (target == null)
				return;
			// A disabled button's collider takes no touch (as UICamera.SimulateClick).
			if (target.GetComponents<UIButton>().Any(button => !button.isEnabled)) { Say("the button of " + words[1] + " is disabled"); return; }
			string name = words[1].Substring(words[1].IndexOf('.') + 1);
			string[] args = words.Skip(2).ToArray();
			MethodInfo method = null;
			for (System.Type t = target.GetType(); method == null && t != null; t = t.BaseType)
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length < args.Length)
					.FirstOrDefault(m => Fits(m.GetParameters(), args.Length));
			if (method == null) { Say("no method " + name + " with " + args.Length + " argument(s) on " + target.GetType().Name); return; }
			ParameterInfo[] parameters = method.GetParameters();
			if (args.Length > parameters.Length)
				args = args.Take(parameters.Length - 1).Concat(new[] { Regex.Match(line, @"^(\S+\s+){" + (parameters.Length + 1) + @"}(.*)$").Groups[2].Value }).ToArray();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				if (i >= args.Length) { values[i] = parameters[i].DefaultValue; continue; }
				System.Type pt = parameters[i].ParameterType;
				try
				{
					values[i] = pt.IsEnum ? Enum.Parse(pt, args[i], true) : Convert.ChangeType(args[i], pt, System.Globalization.CultureInfo.InvariantCulture);
				}
				catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
				{
					Say("\"" + args[i] + "\" is no " + pt.Name + " (" + parameters[i].Name + " of " + name + ")");
					return;
				}
			}
			Act("taps " + words[1] + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
			method.Invoke(target, values);
		}

		/// <summary>
		/// The words given fill the parameters, the optional ones may stay out; where a method takes
		/// fewer parameters than the words given, its last string parameter takes the rest of the line.
		/// A line's words become numbers, strings, bools and enums: an overload taking an object is passed over.
		/// </summary>
		private static bool Fits(ParameterInfo[] parameters, int given)
		{
			if (given > parameters.Length && (parameters.Length == 0 || parameters[parameters.Length - 1].ParameterType != typeof(string)))
				return false;
			return parameters.Skip(given).All(p => p.IsOptional)
				&& parameters.Take(given).All(p => p.ParameterType.IsPrimitive || p.ParameterType.IsEnum || p.ParameterType == typeof(string));
		}

		private void Type(string line, string[] words)
		{
			if (words.Length < 2 || words[1].IndexOf('.') < 0) { Say("type TYPE.FIELD TEXT"); return; }
			Component target = Target(words[1]);
			if (target == null)
				return;
			string name = words[1].Substring(words[1].IndexOf('.') + 1);
			object held = null;
			for (System.Type t = target.GetType(); held == null && t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				PropertyInfo property = field == null ? t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) : null;
				held = field != null ? field.GetValue(target) : property != null ? property.GetValue(target) : null;
			}
			UIInput input = held as UIInput;
			if (input == null) { Say(target.GetType().Name + " holds no input " + name); return; }
			int at = line.IndexOf(words[1], StringComparison.Ordinal) + words[1].Length;
			string text = line.Substring(at).Trim();
			Act("types \"" + text + "\" into " + words[1]);
			input.value = text;
		}

		private void Key(string[] words)
		{
			KeyCode key;
			if (words.Length < 2 || !Enum.TryParse(words[1], true, out key)) { Say("no key " + (words.Length < 2 ? "named" : words[1])); return; }
			Act("presses " + key);
			EngineLoop.PressKey(key);
		}

		private void Look(string[] words)
		{
			if (words.Length < 2) { Say("look TYPE"); return; }
			System.Type type = ScriptType(words[1]);
			if (type == null)
				return;
			Component[] held = Holders(type);
			Console.WriteLine("[host] look " + words[1] + ": " + held.Length + " shown");
			for (int i = 0; i < held.Length; i++)
			{
				Console.WriteLine("[host]   #" + (i + 1) + " " + PathOf(held[i].transform));
				foreach (UILabel label in held[i].GetComponentsInChildren<UILabel>())
					if (!string.IsNullOrEmpty(label.text) && Shown(label))
						Console.WriteLine("[host]     " + label.name + ": " + label.text.Replace("\n", " / "));
			}
		}

		private void Wait(string[] words)
		{
			float seconds;
			if (words.Length < 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) { Say("wait SECONDS"); return; }
			m_nextAt = Time.realtimeSinceStartup + seconds;
		}

		/// <summary>The shown object named by TYPE or TYPE#N (before the dot), said when there is none.</summary>
		private static Component Target(string word)
		{
			string typeName = word.Substring(0, word.IndexOf('.'));
			int n = 1;
			int hash = typeName.IndexOf('#');
			if (hash >= 0)
			{
				if (!int.TryParse(typeName.Substring(hash + 1), out n) || n < 1) { Say("no number in " + typeName); return null; }
				typeName = typeName.Substring(0, hash);
			}
			System.Type type = ScriptType(typeName);
			if (type == null)
				return null;
			Component[] held = Holders(type);
			if (held.Length < n) { Say(held.Length == 0 ? "no object shown holds " + typeName : "only " + held.Length + " objects shown hold " + typeName); return null; }
			return held[n - 1];
		}

		/// <summary>The shown objects holding the script, in the order the scenes made them.</summary>
		private static Component[] Holders(System.Type type)
		{
			return UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().Where(Shown).ToArray();
		}

		/// <summary>Active, and under no faded-out panel (NGUI shows nothing that a panel of alpha 0 holds: a closed popup).</summary>
		private static bool Shown(Component c)
		{
			if (!c.gameObject.activeInHierarchy)
				return false;
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponents<UIPanel>().Any(panel => panel.alpha <= 0f))
					return false;
			return true;
		}

		/// <summary>A script of the game or the stand-ins by its short class name.</summary>
		private static System.Type ScriptType(string name)
		{
			System.Type type = new[] { typeof(Corgi.CorgiInitObject).Assembly, typeof(UILabel).Assembly }
				.SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && (t.Name == name || t.FullName == name));
			if (type == null)
				Say("no script " + name);
			return type;
		}

		private static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		private static void Say(string what)
		{
			Console.WriteLine("[host] " + what);
		}

		private void Act(string what)
		{
			Console.WriteLine("[host] person " + what);
		}
	}
}
