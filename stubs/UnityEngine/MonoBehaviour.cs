// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Unity messages (Awake, Start, Update, ...) are found on the scripts by reflection, never declared here.
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;   // Awake was sent
		internal bool live;     // OnEnable was sent and OnDisable not since
		internal bool started;  // Start was sent

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName); }

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine }

		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Wait wait;
		internal float until;
		internal Coroutine waitFor;
		internal int yieldFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
