using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace Corgi.Tests
{
	/// <summary>
	/// A first start for each test: a new engine, a new run folder, and every game singleton
	/// (Singleton&lt;T&gt; and MonoSingleton&lt;T&gt;) forgotten, as a new player process would have them.
	/// </summary>
	public static class TestWorld
	{
		/// <summary>The repository's folder (wherever the tests were built), e.g. for its data/spec.</summary>
		public static readonly string RepoRoot = Path.GetFullPath(typeof(TestWorld).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value);

		public static string Fresh(string name)
		{
			EngineLoop.Reset();
			EngineLoop.RunDirectory = Path.Combine(Path.GetTempPath(), "corgi-" + name + "-" + Guid.NewGuid().ToString("N"));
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
	}
}
