using System;
using System.Reflection;
using UnityEngine;

namespace Play
{
	/// <summary>
	/// What the scene builders share: blank placeholder objects, panels that slide between a shown
	/// and a hidden position, texts, buttons, and inspector fields filled by name.
	/// </summary>
	static class Make
	{
		// AnimateTweenUsingPositionArray index 0 shows a panel, index 1 hides it.
		public static readonly Vector3 Shown = Vector3.zero;
		public static readonly Vector3 Hidden = new Vector3(0f, 2000f, 0f);

		public static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			if (!active)
				go.SetActive(false);
			return go;
		}

		public static GameObject Obj(string name, GameObject parent, Vector3 localPosition, bool active = true)
		{
			GameObject go = Obj(name, parent, active);
			go.transform.localPosition = localPosition;
			return go;
		}

		public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
		{
			return Obj(name, parent, active).AddComponent<T>();
		}

		/// <summary>
		/// A panel starts at its hidden position; the scripts move it in.
		/// </summary>
		public static AnimateTweenUsingPositionArray Panel(string name, GameObject parent, bool active = true)
		{
			AnimateTweenUsingPositionArray panel = Add<AnimateTweenUsingPositionArray>(name, parent, active);
			panel.positions = new Vector3[] { Shown, Hidden };
			panel.time = 0.25f;
			panel.transform.localPosition = Hidden;
			return panel;
		}

		public static TextMesh Text(string name, GameObject parent, string text = "", bool active = true)
		{
			TextMesh mesh = Add<TextMesh>(name, parent, active);
			mesh.text = text;
			return mesh;
		}

		/// <summary>
		/// A tappable button: a sprite with a box to hit.
		/// </summary>
		public static GameObject Button(string name, GameObject parent, bool active = true)
		{
			GameObject go = Obj(name, parent, active);
			go.AddComponent<tk2dSprite>();
			go.AddComponent<BoxCollider>();
			return go;
		}

		public static T[] Many<T>(int count, Func<int, T> make)
		{
			T[] items = new T[count];
			for (int i = 0; i < count; i++)
				items[i] = make(i);
			return items;
		}

		/// <summary>
		/// Creates one child of parent per named field of owner, of the kind the field's type asks
		/// for, and assigns it. A spec "-name" makes the object start inactive; "name=text" gives a
		/// TextMesh its text.
		/// </summary>
		public static void Fill(Component owner, GameObject parent, params string[] specs)
		{
			foreach (string spec in specs)
			{
				string field = spec;
				string text = "";
				bool active = true;
				if (field.StartsWith("-"))
				{
					active = false;
					field = field.Substring(1);
				}
				int eq = field.IndexOf('=');
				if (eq >= 0)
				{
					text = field.Substring(eq + 1);
					field = field.Substring(0, eq);
				}
				FieldInfo info = owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (info == null)
					throw new MissingFieldException(owner.GetType().Name, field);
				info.SetValue(owner, Create(info.FieldType, field, parent, text, active));
			}
		}

		static object Create(Type type, string name, GameObject parent, string text, bool active)
		{
			if (type == typeof(GameObject))
				return Obj(name, parent, active);
			if (type == typeof(Transform))
				return Obj(name, parent, active).transform;
			if (type == typeof(AnimateTweenUsingPositionArray))
				return Panel(name, parent, active);
			if (type == typeof(TextMesh))
				return Text(name, parent, text, active);
			if (type == typeof(BoxCollider))
				return Button(name, parent, active).GetComponent<BoxCollider>();
			if (typeof(Component).IsAssignableFrom(type))
				return Obj(name, parent, active).AddComponent(type);
			throw new ArgumentException("no placeholder for a field of type " + type.Name);
		}
	}
}
