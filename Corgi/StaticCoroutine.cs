using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is no MonoBehaviour (singletons, helpers), on one hidden object
/// kept across scene loads. EndCoroutine stops the last coroutine started from the named method.
/// </summary>
public class StaticCoroutine : MonoBehaviour
{
	private static StaticCoroutine ms_instance;
	private readonly Dictionary<string, Coroutine> m_running = new Dictionary<string, Coroutine>();

	private static StaticCoroutine Instance
	{
		get
		{
			if (ms_instance == null)
			{
				GameObject go = new GameObject("StaticCoroutine");
				DontDestroyOnLoad(go);
				ms_instance = go.AddComponent<StaticCoroutine>();
			}
			return ms_instance;
		}
	}

	public static Coroutine DoCoroutine(IEnumerator routine)
	{
		Coroutine coroutine = Instance.StartCoroutine(routine);
		Instance.m_running[MethodName(routine)] = coroutine;
		return coroutine;
	}

	public static void EndCoroutine(string methodName)
	{
		Coroutine coroutine;
		if (Instance.m_running.TryGetValue(methodName, out coroutine))
		{
			Instance.m_running.Remove(methodName);
			if (coroutine != null)
				Instance.StopCoroutine(coroutine);
		}
	}

	/// <summary>
	/// An iterator method's enumerator type is named "&lt;Method&gt;d__N".
	/// </summary>
	private static string MethodName(IEnumerator routine)
	{
		string typeName = routine.GetType().Name;
		int end = typeName.IndexOf('>');
		return (typeName.StartsWith("<") && end > 1) ? typeName.Substring(1, end - 1) : typeName;
	}

	private void OnDestroy()
	{
		if (ms_instance == this)
			ms_instance = null;
	}
}
