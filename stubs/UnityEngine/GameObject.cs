// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform transformComponent;
		internal bool active = true;
		internal bool dontDestroy;
		// An asset (a loaded bundle's prefab) lives outside the scenes: no lifecycle, not found by searches.
		internal readonly bool isAsset;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transformComponent = new Transform();
			transformComponent.go = this;
			components.Add(transformComponent);
			if (!asset) Engine.Register(this);
		}

		public Transform transform { get { return transformComponent; } }

		public GameObject gameObject { get { return this; } }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = transformComponent; t is not null; t = t.parentTransform)
					if (!t.go.active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			Engine.ChangeHierarchy(this, delegate { active = value; });
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(System.Type componentType) { return Engine.AddComponent(this, componentType); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return default(T);
		}

		// Self, then active descendants depth first.
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found is not null) return found;
			foreach (Transform child in transformComponent.children)
			{
				if (!child.go.activeInHierarchy) continue;
				found = child.go.GetComponentInChildren<T>();
				if (found is not null) return found;
			}
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			if (!activeInHierarchy) return default(T);
			for (Transform t = transformComponent; t is not null; t = t.parentTransform)
			{
				T found = t.go.GetComponent<T>();
				if (found is not null) return found;
			}
			return default(T);
		}

		/// <summary>
		/// Any tag string is accepted and one matching no object gives null here; Unity throws for
		/// a tag not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		internal void SendMessage(string methodName) { Engine.SendMessage(this, methodName, Engine.NoArg); }
	}
}
