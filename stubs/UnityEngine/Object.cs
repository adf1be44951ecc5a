// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game")]
[assembly: InternalsVisibleTo("Play")]
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
	public enum HideFlags
	{
		HideAndDontSave = 61
	}

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public string name
		{
			get { Component c = this as Component; return c is null ? objectName : (c.gameObject is null ? "" : c.gameObject.name); }
			internal set { Component c = this as Component; if (c is null) objectName = value; else if (c.gameObject is not null) c.gameObject.name = value; }
		}

		// Kept but never acted on: hideFlags hide nothing here.
		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return o is null || o.destroyed; }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static bool operator ==(Object x, Object y)
		{
			if (x is null) return IsNull(y);
			if (y is null) return IsNull(x);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (other is not null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go is null && target is Component) go = ((Component)target).gameObject;
			if (go is null) return;
			Transform t = go.transform;
			while (t.parentTransform is not null) t = t.parentTransform;
			t.gameObject.dontDestroy = true;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return (T)Engine.FindObject(typeof(T)); }

		public static Object FindObjectOfType(System.Type type) { return Engine.FindObject(type); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in Engine.FindObjects(typeof(T))) found.Add((T)o);
			return found.ToArray();
		}

		internal Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			copy.objectName = objectName + "(Clone)";
			return copy;
		}
	}
}
