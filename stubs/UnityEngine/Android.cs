// Stand-in for the Unity engine's Java bridge (AndroidJavaObject/AndroidJavaClass). This player has no Java side:
// every call answers nothing (default values; a blank AndroidJavaObject where one is asked for) and nothing throws.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args) { }

		static T Nothing<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Nothing<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Nothing<T>(); }
		public T Get<T>(string fieldName) { return Nothing<T>(); }
		public T GetStatic<T>(string fieldName) { return Nothing<T>(); }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
