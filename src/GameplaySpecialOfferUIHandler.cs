using UnityEngine;

/// <summary>
/// The special-offer widget and the try-gun offer on the gameplay result screen.
/// </summary>
public class GameplaySpecialOfferUIHandler : MonoBehaviour
{
	public GameObject offerWidget;
	public TextMesh gunNameText, originalPriceText, discountedPriceText, discountText;
	public GameObject tryGunPanel;

	/// <summary>
	/// Fills the widget from the running offer and shows it only while a gun is on offer.
	/// </summary>
	public void UpdateSpecialOfferUI()
	{
		SmartDiscountManager.DiscountedGunData offer = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject;
		gunNameText.text = offer.GunName;
		originalPriceText.text = offer.OriginalPrice.ToString();
		discountedPriceText.text = offer.DiscountedPrice.ToString();
		discountText.text = offer.DiscountPercentage + "%";
		offerWidget.SetActive(SingeltonBase<SmartDiscountManager>.Instance.GunFound != 0);
	}

	public void ShowTryGunOffer()
	{
		tryGunPanel.SetActive(true);
	}
}
