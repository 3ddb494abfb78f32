/*
 * Drives a scrolling shop strip of purchase buttons. Each frame it picks a button index from the
 * buttons' x distance to the parent's position. When that index changes, it refreshes the
 * description, the price popup and the page indicator. Unless a drag is in progress, it eases the
 * strip toward that button. Prices come from StoreManager and appear only after the store has
 * initialized.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

public class ShopPanel : MonoBehaviour
{
	public MainMenuController _mainMenuController;
	public Text _itemDesc;
	public Text _itemLongDesc;
	public Text _popupText;
	public PageIndicator _pageIndicator;

	RectTransform _rectTransform;
	RectTransform _parentRectTransform;
	IAPButton[] _buttons;
	Vector2 _initialPosition;
	Vector2 _initialAnchoredPosition;
	bool _isDragging = false;
	int _closestButonIndex = 0;
	int _lastClosetButtonIndex;

	void Start()
	{
		_rectTransform = GetComponent<RectTransform>();
		_parentRectTransform = transform.parent.gameObject.GetComponent<RectTransform>();

		// The order follows the child hierarchy, and it is the index that UpdateText and the page
		// indicator use.
		_buttons = GetComponentsInChildren<IAPButton>();
		_initialPosition = transform.parent.position;
		_initialAnchoredPosition = _parentRectTransform.anchoredPosition;

		UpdateText(0);

		if (_pageIndicator != null)
		{
			_pageIndicator.SetFocus(0);
		}
	}

	void Update()
	{
		_closestButonIndex = 0;
		float closestDist = float.MaxValue;

		for (var i = 0; i < _buttons.Length; ++i)
		{
			float dist = Mathf.Abs(transform.parent.position.x - _buttons[i].transform.position.x);
			if (dist < closestDist)
			{
				_closestButonIndex = i;
			}

			closestDist = dist;
		}

		// _lastClosetButtonIndex starts at 0, which matches UpdateText(0) in Start, so the first
		// frame refreshes only if a different index was picked.
		if (_lastClosetButtonIndex != _closestButonIndex)
		{
			_lastClosetButtonIndex = _closestButonIndex;
			UpdateText(_lastClosetButtonIndex);

			if (_pageIndicator != null)
			{
				_pageIndicator.SetFocus(_lastClosetButtonIndex);
			}
		}

		if (!_isDragging)
		{
			LerpToPosition();
		}
	}

	void LerpToPosition()
	{
		float targetPosition = _parentRectTransform.anchoredPosition.x - _buttons[_closestButonIndex].GetComponent<RectTransform>().anchoredPosition.x;
		// With t = deltaTime * 10 the strip covers a share of the remaining gap each frame, about
		// 0.17 of it at 60 fps; Mathf.Lerp clamps t, so at 10 fps or slower it jumps straight to
		// the target.
		float lerpPosition = Mathf.Lerp(_rectTransform.anchoredPosition.x, targetPosition, Time.deltaTime * 10f);
		Vector2 targetPos = new Vector2(lerpPosition, _rectTransform.anchoredPosition.y);

		_rectTransform.anchoredPosition = targetPos;
	}

	public void StartDrag()
	{
		_isDragging = true;
	}

	public void EndDrag()
	{
		_isDragging = false;
	}

	public void UpdateText(int index)
	{
		_itemDesc.text = "Crystal Pack " + _buttons[index].gameObject.name;

		// If the store is not ready or the product is unavailable, the popup keeps its previous
		// text.
		if (StoreManager.Instance.IsReady() && StoreManager.Instance.IsProductReady(_buttons[index]._iapId))
		{
			Product product = StoreManager.Instance.GetProduct(_buttons[index]._iapId);
			_popupText.text = "Buy " + _itemDesc.text + " for " + product.metadata.isoCurrencyCode + " " + product.metadata.localizedPrice.ToString();
		}
	}
}
