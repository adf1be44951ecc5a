using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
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
			FreshStatics();
			Play.Program.Boot();
		}

		// The game assembly's static fields (the game's classes, its plug-in and server stand-ins) as the
		// process starts, so that each test begins as a new process would.
		static readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();

		[ModuleInitializer]
		internal static void TakeStatics()
		{
			foreach (Type type in typeof(Constants).Assembly.GetTypes())
			{
				if (type.ContainsGenericParameters || type.IsDefined(typeof(CompilerGeneratedAttribute), false))
					continue;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsLiteral && !field.IsInitOnly)
						statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
			}
		}

		static void FreshStatics()
		{
			foreach (KeyValuePair<FieldInfo, object> field in statics)
				field.Key.SetValue(null, field.Value);
			((List<GooglePurchase>)typeof(GoogleIAB).GetField("owned", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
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

		public static T Find<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		public static string Text(string name)
		{
			return Host.Find(name).GetComponent<TextMesh>().text;
		}
	}
}
