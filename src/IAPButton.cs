/*
 * A shop button for one product. It listens to StoreManager from Start until OnDestroy, and a
 * click asks StoreManager to buy _iapId. A success for that id adds the pack's coins to the save,
 * saves at once, and shows the success message in the parent ShopPanel; a failure shows the fail
 * message.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// A shop button for one product; _iapId names the coin key and the coins, e.g. "UmbraCoin.4500".
/// </summary>
public class IAPButton : MonoBehaviour, StoreManagerListener
{
	public string _iapId;

	void Start ()
	{
		StoreManager.Instance.AddListener (this);
	}

	void OnDestroy ()
	{
		StoreManager.Instance.RemoveListener (this);
	}

	public void OnClick ()
	{
		StoreManager.Instance.Purchase (_iapId);
	}

	public void OnPurchaseSuccessInternal (Product p)
	{
		if (p.definition.id == _iapId)
		{
			string[] coinPack = _iapId.Split ('.');
			PlayerPrefs.SetInt (coinPack [0], PlayerPrefs.GetInt (coinPack [0]) + int.Parse (coinPack [1]));
			PlayerPrefs.Save ();
			// "$$$" becomes the amount, e.g. 4500.
			GetComponentInParent<ShopPanel> ()._popupText.text = GameValue.buySuccessMessage.Replace ("$$$", coinPack [1]);
		}
	}

	public void OnPurchaseFailedInternal (Product p)
	{
		if (p.definition.id == _iapId)
		{
			GetComponentInParent<ShopPanel> ()._popupText.text = GameValue.buyFailMessage;
		}
	}
}
