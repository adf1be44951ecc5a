using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Starts the game as the start (play/) does, on a clean engine, and drives it as a player would.
	/// </summary>
	static class GameRun
	{
		public const float Frame = 1f / 30f;

		/// <summary>
		/// A new player's game: clean engine and progress, server reachable, billing unpaid, "Menu" loaded.
		/// </summary>
		public static void Boot()
		{
			Host.Reset();
			GameServer.Reachable = true;
			GoogleIAB.CompletePurchases = false;
			((List<GooglePurchase>)typeof(GoogleIAB).GetField("owned", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			Play.Program.Boot();
		}

		/// <summary>
		/// What a tapped button does: SendMessage to the named object, or to the object carrying that component.
		/// </summary>
		public static void Send(string target, string method, object arg = null)
		{
			GameObject go = Host.Find(target);
			if (go == null)
				go = Host.FindComponent(target).gameObject;
			Assert.True(go.activeInHierarchy, target + " is not active");
			Assert.True(Host.Send(go, method, arg), "nothing on " + target + " received " + method);
		}

		/// <summary>
		/// Sends, then lets a second of frames run so the tap's slides and callbacks settle.
		/// </summary>
		public static void Tap(string target, string method, object arg = null)
		{
			Send(target, method, arg);
			Wait(1f);
		}

		public static void Wait(float seconds)
		{
			Host.Run(seconds, Frame);
		}

		public static T Find<T>() where T : Object
		{
			return Object.FindObjectOfType<T>();
		}

		public static string Text(string name)
		{
			return Host.Find(name).GetComponent<TextMesh>().text;
		}
	}
}
