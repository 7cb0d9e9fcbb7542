/*
 * Gives each subclass type one shared instance: the first object to wake claims it, stays across
 * scene loads and gets Init once, while later duplicates destroy their own GameObject.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T m_Instance;
	private static bool _isInitialized;

	public static T instance
	{
		get
		{
			// Falls back to a scene search when no object has woken yet; if none exists, it logs a
			// warning and returns null.
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(T)) as T;

				if (m_Instance == null)
				{
					Debug.LogWarning("No instance of " + typeof(T).ToString());
				}
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// 임시 인스턴스 여부.
	/// </summary>
	public static bool isTemporaryInstance { get; private set; }

	#region Unity Event

	void Awake()
	{
		if (m_Instance == null)
			m_Instance = this as T;
		else if (m_Instance != this)
		{
			DestroyImmediate(this.gameObject);
			return;
		}

		if (!_isInitialized)
		{
			DontDestroyOnLoad(this.gameObject);
			_isInitialized = true;

			Init();
		}
	}

	public virtual void Init(){}

	void OnApplicationQuit()
	{
		m_Instance = null;
	}
	#endregion
}
