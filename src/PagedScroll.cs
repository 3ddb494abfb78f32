using UnityEngine;
using UnityEngine.UI;

public class PagedScroll : MonoBehaviour
{
	/// <summary>
	/// Static, so the chosen stage outlives scene loads and Start reopens on it. It must be a valid
	/// index into _buttons.
	/// </summary>
	public static int __lastStage = 0;

	public Text _stageName;
	public Text _stageStatus;
	public PageIndicator _pageIndicator;
	public TextAsset _mainMenuTextFile;

	/// <summary>
	/// Filled in Start from the children, so anything set in the Inspector is replaced.
	/// </summary>
	[HideInInspector]
	public ChapterSelectButton[] _buttons;
	private MainMenuTextAset _mainMenuTextAsset;
	private RectTransform _rectTransform;
	private RectTransform _parentRectTransform;
	private Vector2 _initialPosition;
	private Vector2 _initialAnchoredPosition;
	private bool _isDragging;
	private int _closestButonIndex;
	private int _lastClosetButtonIndex;

	// Use this for initialization
	void Start ()
	{ 
		// init
		_mainMenuTextAsset = JsonUtility.FromJson<MainMenuTextAset> (_mainMenuTextFile.text);
		_rectTransform = GetComponent<RectTransform> ();
		_parentRectTransform = transform.parent.gameObject.GetComponent<RectTransform> ();
		// Child order defines the page index shared by the indicator, the status text and the
		// stage names.
		_buttons = GetComponentsInChildren<ChapterSelectButton> ();
		_initialPosition = transform.parent.position;
		_initialAnchoredPosition = _parentRectTransform.anchoredPosition;
		UpdateText (__lastStage);

		// get position
		float x = _parentRectTransform.anchoredPosition.x - _buttons [__lastStage].GetComponent<RectTransform> ().anchoredPosition.x;
		// Shifts the content so the chosen button sits on the parent's anchor: parent at 0 and
		// button at 600 gives -600. Y is kept.
		Vector2 newPos = new Vector2 (x, _rectTransform.anchoredPosition.y);

		// set position
		_rectTransform.anchoredPosition = newPos;

		// set page indicator
		if (_pageIndicator != null) {
			_pageIndicator.SetFocus (__lastStage);
		}
	}



	// Update is called once per frame
	void Update ()
	{
		_closestButonIndex = 0;

		// find closest button
		float closest = float.MaxValue;
		for (int i = 0; i < _buttons.Length; i++) {
			// Distance is measured in world x to the parent's centre line. Ties keep the lower
			// index.
			float dist = Mathf.Abs (transform.parent.position.x - _buttons [i].transform.position.x);
			if (dist < closest) {
				_closestButonIndex = i;
				closest = dist;
			}
		}

		// if closest button has changed, update page indicator and text
		if (_lastClosetButtonIndex != _closestButonIndex) {
			_lastClosetButtonIndex = _closestButonIndex;
			// Names come from stages[index + 1], so the text asset needs one more stage entry than
			// there are buttons.
			UpdateText (_lastClosetButtonIndex);
			if (_pageIndicator != null) {
				_pageIndicator.SetFocus (_lastClosetButtonIndex);
			}
		}

		// lerp to closest button
		if (!_isDragging) {
			LerpToPosition ();
		}
	}

	/**
	 * lerp to closest button when not dragging
	 */
	void LerpToPosition ()
	{
		float x = _parentRectTransform.anchoredPosition.x - _buttons [_closestButonIndex].GetComponent<RectTransform> ().anchoredPosition.x;
		// With t = deltaTime * 10, at 60 fps about a sixth of the gap closes each frame, so motion
		// slows near the target.
		float newX = Mathf.Lerp (_rectTransform.anchoredPosition.x, x, Time.deltaTime * 10f);
		Vector2 newPos = new Vector2 (newX, _rectTransform.anchoredPosition.y);
		_rectTransform.anchoredPosition = newPos;
	}

	/**
	 * call when drag begins
	 */
	public void StartDrag ()
	{
		_isDragging = true;
	}

	/**
	 * call when drag ends
	 */
	public void EndDrag ()
	{
		_isDragging = false;
	}

	/**
	 * update stage and status text
	 */
	public void UpdateText (int index)
	{
		// update status text
		_stageStatus.text = _buttons [index].GetStatus ();

		// update name text
		_stageName.text = _mainMenuTextAsset.stages [index + 1].title;
	}

	/**
	 * call SetIdle() for each child button
	 */
	public void SetIdle ()
	{
		for (int i = 0; i < _buttons.Length; i++) {
			_buttons [i].SetIdle ();
		}
	}
}
