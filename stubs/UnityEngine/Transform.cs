// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }

		public Quaternion localRotation { get { return lr; } set { lr = value; } }

		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTransform is null ? lp : parentTransform.TransformPoint(lp); }
			set { lp = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? lr : Quaternion.Mul(parentTransform.rotation, lr); }
			set { lr = parentTransform is null ? value : Quaternion.Mul(Quaternion.Inverse(parentTransform.rotation), value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return Quaternion.Mul(rotation, Vector3.forward); } }

		// Setting the parent keeps the world position, rotation and (as far as it can) scale, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (ReferenceEquals(value, parentTransform)) return;
				for (Transform t = value; t is not null; t = t.parentTransform)
				{
					if (ReferenceEquals(t, this))
					{
						Debug.LogError("Cannot make a transform a child of itself or of its own child.");
						return;
					}
				}
				Vector3 wp = position, wsc = lossyScale;
				Quaternion wr = rotation;
				Engine.ChangeHierarchy(go, delegate
				{
					if (parentTransform is not null) parentTransform.children.Remove(this);
					parentTransform = value;
					if (value is not null) value.children.Add(this);
				});
				position = wp;
				rotation = wr;
				ls = value is null ? wsc : Vector3.Divide(wsc, value.lossyScale);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		// A direct child by name; "a/b" walks a path of names.
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.go.name == part) { next = c; break; }
				}
				if (next is null) return null;
				t = next;
			}
			return t;
		}

		public void Rotate(Vector3 axis, float angle) { lr = Quaternion.Mul(lr, Quaternion.AngleAxis(angle, axis)); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { lr = Quaternion.Mul(lr, Quaternion.Euler(xAngle, yAngle, zAngle)); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude < 1e-6f) return;
			rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal Vector3 lossyScale { get { return parentTransform is null ? ls : Vector3.Scale(parentTransform.lossyScale, ls); } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + Quaternion.Mul(lr, Vector3.Scale(ls, p));
			return parentTransform is null ? v : parentTransform.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentTransform is null ? p : parentTransform.InverseTransformPoint(p);
			return Vector3.Divide(Quaternion.Mul(Quaternion.Inverse(lr), v - lp), ls);
		}

		internal Vector3 InverseTransformVector(Vector3 d)
		{
			Vector3 v = parentTransform is null ? d : parentTransform.InverseTransformVector(d);
			return Vector3.Divide(Quaternion.Mul(Quaternion.Inverse(lr), v), ls);
		}
	}
}
