// Stand-in for Unity's UnityEngine.Object (not Unity's code): Unity's null for destroyed objects,
// Destroy at the end of the frame, DontDestroyOnLoad, Instantiate and FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags;

		static bool IsNull(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a)) return IsNull(b);
			return !IsNull(b) && ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		/// <summary>
		/// A destroyed object compared with Equals(null) gives false here, since null fails the
		/// type test, unlike Unity, where a destroyed object equals null through Equals as well as
		/// through ==.
		/// </summary>
		public override bool Equals(object other) { return other is Object o ? this == o : false; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj, float t = 0f) { Engine.QueueDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Engine.ActiveComponents<Component>())
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return new List<T>(Engine.ActiveComponents<T>()).ToArray(); }
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
