// Stand-in for Unity's GameObject (not Unity's code): components, activation, and the component
// searches that walk the transform tree and skip inactive objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool isAsset;
		internal bool persistent;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			Engine.all.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool IsLive { get { return !destroyed && !transform.root.gameObject.isAsset; } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			if (!value)
			{
				if (activeInHierarchy && IsLive) Engine.Deactivate(this);
				activeSelfField = false;
			}
			else
			{
				activeSelfField = true;
				if (activeInHierarchy && IsLive) Engine.Activate(this);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (!type.IsInstanceOfType(transform)) Engine.ReplaceTransform(this, (Transform)Activator.CreateInstance(type, true));
				return transform;
			}
			if (type.Namespace == "UnityEngine.UI" || type == typeof(Canvas)) AddComponent(typeof(RectTransform));
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb && IsLive && activeInHierarchy) Engine.Awaken(mb);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed) found.Add(t);
			foreach (Transform child in go.transform.children)
				if (includeInactive || child.gameObject.activeSelfField) Collect(child.gameObject, includeInactive, found);
		}

		/// <summary>
		/// Inactive parents are searched too, unlike Unity, whose GetComponentInParent without
		/// includeInactive only returns components on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}
}
