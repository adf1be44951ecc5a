// Stand-in for the Unity engine, written for this game's scripts.

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback { get; set; }
	}

	// Initialize makes it initialized and ready; Show plays nothing and reports Finished on a later frame.
	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

		public static bool IsReady(string placementId) { return isInitialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			if (options == null || options.resultCallback == null) return;
			System.Action<ShowResult> callback = options.resultCallback;
			Engine.Post(delegate { callback(ShowResult.Finished); });
		}

		internal static void Reset() { isInitialized = false; }
	}
}
