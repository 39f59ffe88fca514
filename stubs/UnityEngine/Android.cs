// Stand-in for Unity's Android Java bridge (not Unity's code): a device with no other app installed
// and nothing that answers a link, so every call gives an empty object, an empty string or zero.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args) { }

		static T Empty<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}

		public T Call<T>(string methodName, params object[] args) { return Empty<T>(); }
		public T CallStatic<T>(string methodName, params object[] args) { return Empty<T>(); }
		public T Get<T>(string fieldName) { return Empty<T>(); }
		public T GetStatic<T>(string fieldName) { return Empty<T>(); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
