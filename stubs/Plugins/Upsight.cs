// Stand-in for the Upsight SDK (plug-in), written for this game's scripts: it only logs.
using System.Collections.Generic;
using UnityEngine;

public static class Upsight
{
	public static void init(string androidAppToken, string androidAppSecret, string gcmProjectNumber)
	{
		Debug.Log("Upsight: init");
	}

	public static void requestAppOpen()
	{
		Debug.Log("Upsight: app open");
	}

	public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> dimensions)
	{
		Debug.Log("Upsight: content request " + placementID);
	}
}
