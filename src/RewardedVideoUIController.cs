using UnityEngine;
using UnityEngine.UI;

public class RewardedVideoUIController : MonoBehaviour {

    public TextMesh RewardedVideoTitleText;
    public Text ShowAdButtonText;
    public RewardedVideoController controller;
    int CoinsPerAd = 1000;
    Text CoinsText;
    // Use this for initialization
    void Start () {
		controller = FindObjectOfType<RewardedVideoController>();
        if (controller)
        {
            // Registers this screen's callback on the shared controller kept across scenes.
            controller.SetAction(OnVideoFinishedSuccessfully);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // The button's parts are hidden rather than this object, so that Update keeps running and
        // shows them again once a video loads.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(controller && controller.IsVideoLoaded);
        }

        if (ShowAdButtonText)
        {
            // With CoinsPerAd at 1000 this shows "1000 COINS".
            ShowAdButtonText.text = CoinsPerAd + " COINS";
        }


    }
    public void OnShowRewardedAdPressed()
    {        
        // Set before showing so the reward goes to gold rather than cash.
        RewardedVideoController.IsMenuAd = true;
        if (!controller.ShowRVAd())
        {
            GAManager.Instance.LogDesignEvent("RewardedVideo:MainMenu:AdNotAvailable");
        }
        else
        {
            GAManager.Instance.LogDesignEvent("RewardedVideo:MainMenu:Shown");
        }
    }
    public void OnShowRewardedAdPressed1()
    {
        // Set to false so the reward goes to cash.
        RewardedVideoController.IsMenuAd = false;
        if (!controller.ShowRVAd())
        {
            GAManager.Instance.LogDesignEvent("RewardedVideo:LevelWinFail:AdNotAvailable");
        }
        else
        {
            GAManager.Instance.LogDesignEvent("RewardedVideo:LevelWinFail:Shown");

        }
    }

    void ShowMessage()
    {
        RewardedVideoTitleText.gameObject.SetActive(true);
        RewardedVideoTitleText.text = "VIDEO AD NOT AVAILABLE";
        // Invoked by name, so renaming HideMessage breaks this. The message shows for one second.
        this.Invoke("HideMessage", 1.0f);

    }


    void HideMessage()
    {
        RewardedVideoTitleText.gameObject.SetActive(false);
    }

	public void OnVideoFinishedSuccessfully(){
	}

    void OnDestroy()
    {
        // The shared controller outlives this screen, so the callback registered in Start is removed.
        if (controller)
        {
            controller.OnVideoFinished -= OnVideoFinishedSuccessfully;
        }
    }


}
