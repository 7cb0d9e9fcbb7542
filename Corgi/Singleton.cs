/// <summary>
/// Plain (non-MonoBehaviour) singleton base: the instance is made on first use and dropped by Destory().
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T m_Instance;

	public static T Instance
	{
		get
		{
			if (m_Instance == null)
				m_Instance = new T();
			return m_Instance;
		}
	}

	public static void Destory()
	{
		m_Instance = null;
	}
}
