/*
 * Wraps a Unity Ads rewarded video placement and pays out its rewards. Start initializes the
 * service and keeps this object across scene loads, and Update copies readiness into IsVideoLoaded
 * each frame. Callers set the static IsMenuAd and IsDLRewardedVideo flags before calling ShowRVAd.
 * When a video finishes, those flags decide the payout: gold, cash, or the DLCRewardedVideoWatched
 * event.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;


public class RewardedVideoController : MonoBehaviour {

    public bool IsVideoLoaded;
    public int GemToGive = 1;
    public int DoubleGold = 0;
    public static bool IsMenuAd = false;
    public static bool IsDLRewardedVideo = false;
    // Unity Ads Identifier values
    private string zoneId = "rewardedVideo";
    private string androidGameId = "YOUR_UNITY_ADS_GAME_ID";
	private bool enableTestMode = false;
	public Action OnVideoFinished=null;
	ShowOptions options =null;
	/// <summary>
	/// Starting with an empty delegate lets the event be raised without a null check, even when no
	/// one subscribes.
	/// </summary>
	public static event Action DLCRewardedVideoWatched = () => {};
    // Use this for initialization
    void Start () {
        InitUnityAds();
		// The same controller stays alive across scene changes, so screens in later scenes can
		// find it with FindObjectOfType.
		DontDestroyOnLoad (gameObject);
    }

	/// <summary>
	/// Handlers accumulate with +=, so a handler registered twice is held twice.
	/// </summary>
	public void SetAction(Action function){
		OnVideoFinished += function;
	}

    // Update is called once per frame
    void Update ()
	{
		IsVideoLoaded = Advertisement.IsReady (zoneId);
	}



    public bool ShowRVAd()
    {
		// Returning false, rather than showing nothing silently, lets callers log that no ad was
		// available.
		if (!Advertisement.IsReady (zoneId))
			return false;
		// A fresh ShowOptions is built on every show, and each one routes the playback result to
		// HandleShowResult.
		options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show (zoneId, options);
		return true;
    }






    // Initialize the Ads listeners and service.
    void InitUnityAds()
    {
		string appId = androidGameId;

        if (string.IsNullOrEmpty(appId))
        {
        }
        else if (Advertisement.isSupported && !Advertisement.isInitialized) { 
			Advertisement.Initialize(appId, enableTestMode);
		}
    }


    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // The download flag takes precedence, so IsMenuAd is ignored whenever it is set.
                if (!IsDLRewardedVideo)
                {
                    if (IsMenuAd)
                    {
                        ServerPreference.AddGold(GemToGive);

                        GAManager.Instance.LogDesignEvent("RewardedVideo:MainMenu:Displayed");

                    }
                    else
                    {
                        ServerPreference.AddCash(DoubleGold);

                        GAManager.Instance.LogDesignEvent("RewardedVideo:LevelWinFail:Displayed");
                    }

                    // The cash display is refreshed only when a MainMenu exists in the current
                    // scene.
                    if (FindObjectOfType<MainMenu>())
                        FindObjectOfType<MainMenu>().reloadCash();
                }
                else
                {                    
                    DLCRewardedVideoWatched();
                }

                // Clearing the flag after a finished video means the next ad pays a normal reward
                // unless a caller sets the flag again.
                IsDLRewardedVideo = false;

                break;
            // Skipped and failed videos grant nothing.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }


}
