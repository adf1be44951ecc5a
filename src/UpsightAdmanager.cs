/*
 * Keeps one Upsight session alive across scene loads. Start initialises it with the Android token
 * and secret and reports an app open, which is repeated on every resume from pause;
 * SendContentRequest asks for a placement's content.
 */
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
	public string androidAppToken;

	public string androidAppSecret;

	public string iosAppSecret;

	public string iosAppToken;

	private void Start()
	{
		Object.DontDestroyOnLoad(gameObject);
		Upsight.init(androidAppToken, androidAppSecret, null);
		Upsight.requestAppOpen();
	}

	public void SendContentRequest(string placement)
	{
		Upsight.sendContentRequest(placement, true, true, null);
		Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : " + placement);
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			Upsight.requestAppOpen();
		}
	}

	private void Update()
	{
	}
}
