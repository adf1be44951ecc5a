using UnityEngine;

/// <summary>
/// The gun store. gunMoveCounter is the 0-based index of the gun shown or targeted; gun numbers in
/// PreferenceManager are 1-based.
/// </summary>
public class NewStoreScript : MonoBehaviour
{
	/// <summary>
	/// Raised when the store's Play button closes it, so gameplay can resume.
	/// </summary>
	public static event System.Action OnStorePlayPressed;

	public int gunMoveCounter;
	public int DiscountedPrice;
	public GameObject[] gunModels;

	/// <summary>
	/// Buys gun gunMoveCounter for DiscountedPrice coins. The caller has already checked the
	/// balance.
	/// </summary>
	public void OnBuyGun()
	{
		Constants.decrementPlayerCoins(DiscountedPrice);
		// Stored under PreferenceManager's reserved lock-status key, per 0-based gun index:
		// 0 means unlocked.
		PlayerPrefs.SetInt("GunLocked" + gunMoveCounter, 0);
		// In the menu, the shown balances follow the coins spent.
		MainMenu menu = FindObjectOfType<MainMenu>();
		if (menu != null)
		{
			menu.reloadCash();
		}
	}

	public void OnSelectGun()
	{
		PreferenceManager.setSelectedGun(gunMoveCounter + 1);
	}

	/// <summary>
	/// Shows gun gunNumber (1-based, as PreferenceManager.getSelectedGun returns it) and only that
	/// model.
	/// </summary>
	public void ChangeGun(int gunNumber)
	{
		gunMoveCounter = gunNumber - 1;
		for (int i = 0; i < gunModels.Length; i++)
		{
			gunModels[i].SetActive(i == gunMoveCounter);
		}
	}

	/// <summary>
	/// true opens the in-app screen on the coins panel; false closes it.
	/// </summary>
	public void ShowInAppPanel(bool show)
	{
		if (show)
		{
			FindObjectOfType<IAPScreenManager>().onDirectCoins();
		}
		else
		{
			FindObjectOfType<IAPScreenManager>().onBACK();
		}
	}

	public void ToGunShop()
	{
		FindObjectOfType<MainMenu>().OnStoreButtonPressed();
	}

	void OnPlayPressed()
	{
		gameObject.SetActive(false);
		if (OnStorePlayPressed != null)
		{
			OnStorePlayPressed();
		}
	}
}
