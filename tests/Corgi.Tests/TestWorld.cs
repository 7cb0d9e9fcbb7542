using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using UnityEngine.StandIn;

namespace Corgi.Tests
{
	/// <summary>
	/// A first start for each test, as a new player process would have it: a new engine, a new run folder (also the
	/// working directory, as the host makes it), every game singleton (Singleton&lt;T&gt; and MonoSingleton&lt;T&gt;)
	/// forgotten, the static fields of the game and of the stand-ins at the values they had when the test assembly
	/// was loaded (before any test ran), and the process environment as it was then.
	/// </summary>
	public static class TestWorld
	{
		/// <summary>The repository's folder (wherever the tests were built), e.g. for its data/spec.</summary>
		public static readonly string RepoRoot = Path.GetFullPath(typeof(TestWorld).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value);

		/// <summary>A static field and how to give it back its first value.</summary>
		private sealed class Saved
		{
			public FieldInfo Field;
			public object Value;
			public Action<Saved> Restore;
		}

		private static List<Saved> s_statics;
		private static IDictionary s_environment;
		private static readonly List<string> s_runs = new List<string>();

		/// <summary>Runs when the test assembly loads, before any test: what a new process has.</summary>
		[ModuleInitializer]
		internal static void SaveFirstState()
		{
			s_environment = Environment.GetEnvironmentVariables();
			// The tests' run folders go when the test process ends.
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => s_runs.ForEach(dir => { try { Directory.Delete(dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { } });
			s_statics = new List<Saved>();
			foreach (Assembly assembly in new[] { typeof(CorgiStaticData).Assembly, typeof(EngineLoop).Assembly })
				foreach (Type type in assembly.GetTypes())
				{
					// Generic types: the singletons are forgotten below; compiler-made types hold caches of lambdas.
					if (type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute), false))
						continue;
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.IsLiteral || Kept(field))
							continue;
						Saved saved = Save(field);
						if (saved != null)
							s_statics.Add(saved);
					}
				}
		}

		/// <summary>The stand-in engine's own bookkeeping (EngineLoop.Reset clears it) and what holds no test's state.</summary>
		private static bool Kept(FieldInfo field)
		{
			string ns = field.DeclaringType.Namespace ?? "";
			if (field.IsInitOnly && ns.StartsWith("UnityEngine"))
				return true;
			// Instance ids stay unique through the run: dead objects of earlier tests never share one with new ones.
			return field.DeclaringType == typeof(UnityEngine.Object) && field.Name == "s_nextId";
		}

		private static Saved Save(FieldInfo field)
		{
			object value = field.GetValue(null);
			if (!field.IsInitOnly)
			{
				if (value is ICollection collection && !(value is Array) && Copyable(value.GetType()))
					// A fresh collection of the first content: later tests never share the one an earlier test filled.
					return new Saved { Field = field, Value = Copy(collection), Restore = s => s.Field.SetValue(null, Copy((ICollection)s.Value)) };
				if (value is Array array)
					return new Saved { Field = field, Value = array.Clone(), Restore = s => s.Field.SetValue(null, ((Array)s.Value).Clone()) };
				return new Saved { Field = field, Value = value, Restore = s => s.Field.SetValue(null, s.Value) };
			}
			// A read-only collection that starts empty is emptied again (a cache filled at load keeps its content).
			if (value is ICollection readOnly && readOnly.Count == 0 && !(value is Array))
			{
				MethodInfo clear = value.GetType().GetMethod("Clear", Type.EmptyTypes);
				if (clear != null)
					return new Saved { Field = field, Value = value, Restore = s => clear.Invoke(s.Value, null) };
			}
			return null;
		}

		private static bool Copyable(Type type)
		{
			return type.GetConstructor(Type.EmptyTypes) != null && (typeof(IDictionary).IsAssignableFrom(type) || typeof(IList).IsAssignableFrom(type) || AddOf(type) != null);
		}

		private static MethodInfo AddOf(Type type)
		{
			return type.GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1);
		}

		private static object Copy(ICollection source)
		{
			object copy = Activator.CreateInstance(source.GetType());
			if (copy is IDictionary dictionary)
				foreach (DictionaryEntry entry in (IDictionary)source)
					dictionary.Add(entry.Key, entry.Value);
			else if (copy is IList list)
				foreach (object item in source)
					list.Add(item);
			else
			{
				MethodInfo add = AddOf(copy.GetType());
				foreach (object item in source)
					add.Invoke(copy, new[] { item });
			}
			return copy;
		}

		/// <summary>The repository's data set (data/spec) into the client, as the game's spec load does, with the
		/// skill target factory that CorgiInitObject sets up at the start.</summary>
		public static void LoadRepoSpec()
		{
			if (Corgi.GameLogic.SkillTargetCompFactory._skillTargetMap.Count == 0)
				Corgi.GameLogic.SkillTargetCompFactory.Init();
			foreach (string file in Directory.GetFiles(Path.Combine(RepoRoot, "data", "spec"), "*.json"))
			{
				string name = Path.GetFileNameWithoutExtension(file);
				JSONObject json = new JSONObject(File.ReadAllText(file));
				if (name.StartsWith("lang_"))
					CorgiStaticStringData.Instance.SaveString(name, 0, json);
				else
					CorgiStaticData.Instance.GetOrig().SaveSpec(name, 0, json);
			}
			CorgiStaticData.Instance.FinishProcessNew(new List<DataStatus>());
		}

		/// <summary>A table of the repository's data set (data/spec; none: an empty one) as JSON text, with design rows
		/// put in as the table would hold them: each row is the table's row of code like (none: an empty row) with the
		/// given fields, and takes the place of a row of its code.</summary>
		public static string RepoTableWith(string table, long like, string rows)
		{
			string file = Path.Combine(RepoRoot, "data", "spec", table + ".json");
			JsonArray json = (JsonArray)JsonNode.Parse(File.Exists(file) ? File.ReadAllText(file) : "[]");
			foreach (JsonObject fields in JsonNode.Parse(rows).AsArray())
			{
				JsonObject row = like > 0 ? (JsonObject)json.First(r => (long)r["code"] == like).DeepClone() : new JsonObject();
				foreach (var field in fields)
					row[field.Key] = field.Value.DeepClone();
				foreach (JsonNode old in json.Where(r => (long)r["code"] == (long)row["code"]).ToList())
					json.Remove(old);
				json.Add(row);
			}
			return json.ToJsonString();
		}

		public static string Fresh(string name)
		{
			foreach (Saved saved in s_statics)
				saved.Restore(saved);
			RestoreEnvironment();
			EngineLoop.Reset();
			EngineLoop.RunDirectory = Path.Combine(Path.GetTempPath(), "corgi-" + name + "-" + Guid.NewGuid().ToString("N"));
			// The host runs the game in its run folder: what the game writes to relative paths lands there.
			Directory.CreateDirectory(EngineLoop.RunDirectory);
			s_runs.Add(EngineLoop.RunDirectory);
			Directory.SetCurrentDirectory(EngineLoop.RunDirectory);
			foreach (Type type in typeof(CorgiStaticData).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			{
				for (Type b = type.BaseType; b != null; b = b.BaseType)
				{
					if (!b.IsGenericType)
						continue;
					Type open = b.GetGenericTypeDefinition();
					if (open == typeof(Singleton<>) || open == typeof(MonoSingleton<>))
						foreach (FieldInfo field in b.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
							if (!field.IsLiteral && !field.IsInitOnly)
								field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			return EngineLoop.RunDirectory;
		}

		/// <summary>Variables a test (or the game, e.g. CorgiInitObject) set go; changed ones get their first value.</summary>
		private static void RestoreEnvironment()
		{
			foreach (DictionaryEntry entry in Environment.GetEnvironmentVariables())
				if (!s_environment.Contains(entry.Key))
					Environment.SetEnvironmentVariable((string)entry.Key, null);
			foreach (DictionaryEntry entry in s_environment)
				if (Environment.GetEnvironmentVariable((string)entry.Key) != (string)entry.Value)
					Environment.SetEnvironmentVariable((string)entry.Key, (string)entry.Value);
		}
	}
}
