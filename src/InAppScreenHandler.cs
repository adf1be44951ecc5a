/*
 * Drives the store screen. It shows the cash panel or the coin panel according to
 * Constants.CashSelected, slides the screen in, and refreshes both currency labels whenever
 * InAppHandler reports a purchase. Offer buttons start gold-pack purchases through InAppHandler
 * and log a store event, and closing the screen hides it and shows the banner ad again.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour 
{
	public TextMesh coinCurrency;
	public TextMesh cashCurrency;
	public GameObject CoinsPanel;
	public GameObject CashPanel;

	// Use this for initialization
	void Start () 
	{
		// Calling initialize here does nothing more if InAppHandler already ran it, because of its
		// static guard.
		InAppHandler.initialize();
		reloadCash();
	}


	void OnEnable()
	{
		Debug.Log (Constants.CashSelected);
		if (Constants.CashSelected) {
			CashPanel.SetActive(true);
			CoinsPanel.SetActive(false);
		} else {
			CoinsPanel.SetActive(true);
			CashPanel.SetActive(false);
		}
		LeanTween.moveLocalY(this.gameObject, 20, 1f).setEase(LeanTweenType.easeInBack);
		// These subscriptions are removed in OnDisable, so the labels refresh only while the
		// screen is active.
		InAppHandler.AdStatusRecieved += AdStatus;
		InAppHandler.CashPurchased += updateCash;
	}

	void OnDisable()
	{
		InAppHandler.AdStatusRecieved -= AdStatus;
		InAppHandler.CashPurchased -= updateCash;
	}

	void updateCash(int amount)
	{
		print ("Coins bought" +amount);
		reloadCash();
	}

	void reloadCash()
	{
		coinCurrency.text = string.Empty + Constants.getPlayerCoins();
		cashCurrency.text = string.Empty + Constants.getPlayerCash();
	}

	void AdStatus(bool status)
	{
		print ("Ad Status = " + status);
		// Only a true status is saved and hides the banner; false leaves the ad settings as they
		// are.
		if (status) {
			PreferenceManager.AdsRemoved = true;
			AdManager.hideAdmob();
		}
	}

	void Offer1Selected()
	{
		InAppHandler.Purchase_Cash1 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level"+PreferenceManager.getLevelNumber()+":Store:Coins25");
	}

	void Offer2Selected()
	{
		InAppHandler.Purchase_Cash2 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level"+PreferenceManager.getLevelNumber()+":Store:Coins75");
	}

	void Offer3Selected()
	{
		InAppHandler.Purchase_Cash3 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level"+PreferenceManager.getLevelNumber()+":Store:Coins150");
	}

	void Offer4Selected()
	{
		InAppHandler.Purchase_Cash4 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level"+PreferenceManager.getLevelNumber()+":Store:Coins275");
	}

	void Offer5Selected()
	{
		InAppHandler.Purchase_Cash5 ();
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level"+PreferenceManager.getLevelNumber()+":Store:Cash50000");
	}

	public void OnClosePressed()
	{
		LeanTween.moveLocalY(this.gameObject, 500, 1f).setEase(LeanTweenType.easeSpring);
		// Deactivating the screen runs OnDisable, which detaches it from InAppHandler's events.
		this.gameObject.SetActive (false);
		AdManager.showAdmob ();
	}
}
