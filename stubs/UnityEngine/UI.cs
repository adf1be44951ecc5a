// Stand-in for the Unity engine, written for this game's scripts.

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite { get; set; }
	}

	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
	}
}
