/*
 * Runs a level's play loop: the MonoBehaviour builds a StateManager with play, pause and end
 * states and forwards every Update to it. The play state turns touch or mouse input into press,
 * release and move events. A press that raycasts onto a Block selects it and drags it cell by
 * cell, a quick second release on the same block rotates it, and any other press orbits the camera
 * rig. The end state parses the scene name into chapter and level and records progress in
 * PlayerPrefs. The nested states read and write the controller's private fields, so Start must
 * fill them before the first Update.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{

	/// <summary>
	/// One instance is registered in Start, so its fields last across pause and resume; OnEnter
	/// resets only the timers, touch count, dead-zone lock and joystick.
	/// </summary>
	public class StateGamePlay : State
	{
		GameController _controller = null;
		/// <summary>
		/// Holds two things: during a block drag, the grab offset from the block's origin in world
		/// space; during camera control, the screen point that rotation is measured from.
		/// </summary>
		Vector3 _touchPoint;
		Vector3 _blockInitialPosition;
		Block _blockLastSelected;
		/// <summary>
		/// Seconds left in which a second release on the same block counts as a double tap.
		/// </summary>
		float _timerDoubleTap;
		float _timerHold;
		Quaternion _initialCameraYawRotation;
		Quaternion _initialCameraPitchRotation;
		/// <summary>
		/// True until a camera drag leaves the dead zone; set again on every camera release.
		/// </summary>
		bool _deadZoneLock;
		Joystick _joystick;
		/// <summary>
		/// Previous frame's touch count, used to turn a change in finger count into a press or
		/// release event.
		/// </summary>
		int _prevTouchCount;

		public StateGamePlay(MonoBehaviour targetObject)
		{
			_controller = (GameController)targetObject;
		}

		public override void OnEnter()
		{
			_timerDoubleTap = 0.0f;
			_timerHold = 0.0f;
			_prevTouchCount = 0;
			_deadZoneLock = true;
			_joystick = new Joystick();
			_joystick.Setup();
		}

		public override void OnThink()
		{
			UpdateInputMode1();
		}

		public override void OnExit()
		{
			// Leaving play for pause or end drops any selection, so no block stays highlighted or
			// mid-drag.
			if (_controller._blockSelected)
				_controller._blockSelected.SetSelected(false, false);
			_controller._blockSelected = null;
		}

		void UpdateInputMode1()
		{
			if (_timerDoubleTap > 0.0f)
			{
				// Counts down once per frame and may go slightly negative, which the > 0 checks
				// treat as expired.
				_timerDoubleTap -= Time.deltaTime;
			}

			Vector3 touchPosition = Vector3.zero;
			// 0 means no event this frame, 1 a press, 2 a release, 3 held or moving.
			int eventType = 0;
			if (Input.touchCount != 0)
			{
				if (Input.touchCount == 1)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						eventType = 1;
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
					{
						eventType = 2;
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						eventType = 3;
					}
					// Going from two or more fingers back to one restarts as a fresh press from
					// the remaining finger.
					if (_prevTouchCount > 1)
					{
						eventType = 1;
					}
					touchPosition = Input.GetTouch(0).position;
				}
				else if (Input.touchCount > 1 && _prevTouchCount == 1)
				{
					// A second finger ends the one-finger gesture as a release; touchPosition
					// stays zero, which the release path does not read.
					eventType = 2;
				}
			}
			else
			{
				//desktop
				if (Input.GetButtonDown("Fire1"))
				{
					eventType = 1;
				}
				else if (Input.GetButtonUp("Fire1"))
				{
					eventType = 2;
				}
				else if (Input.GetButton("Fire1"))
				{
					eventType = 3;
				}
				touchPosition = Input.mousePosition;
			}

			// Stored after the event is classified, so the next frame compares against this
			// frame's count.
			_prevTouchCount = Input.touchCount;

			switch (eventType)
			{
				//Touch down
				case 1:
				{
					//deselect the last block selected
					if (_blockLastSelected != null)
						_blockLastSelected.SetSelected(false, false);
					
					Ray ray1 = Camera.main.ScreenPointToRay(touchPosition);
					RaycastHit hit1;
					// Only colliders on layer 8 are tested; GetComponentInParent lets a child
					// collider select its Block.
					int layerMask = 1 << 8;
					Block droppedSelectedBlock = null;
					if (Physics.Raycast(ray1, out hit1, Mathf.Infinity, layerMask))
					{
						droppedSelectedBlock = hit1.collider.gameObject.GetComponentInParent<Block>();
					}

					//if a block was selected then use the block dragging
					if (droppedSelectedBlock)
					{
						_controller._blockSelected = droppedSelectedBlock;
						//move the stick to the hit position
						Vector3 hitPoint = hit1.point;

						//find intersect pos
						Vector3 gridTouchPosition = _controller._gridTouch.transform.position;
						// The grid-touch object is raised to the height of the grabbed point,
						// keeping its x and z.
						_controller._gridTouch.transform.position = new Vector3(gridTouchPosition.x, hitPoint.y, gridTouchPosition.z);

						//store the point that the player touch on the block, relative to the block
						_touchPoint = hitPoint- _controller._blockSelected.gameObject.transform.position;

						_controller._blockSelected.SetSelected(true, false);
					}
					//otherwise use the camera control
					else
					{
						// Empty space starts camera control, which overwrites _touchPoint with the
						// screen point.
						UpdateCameraOnTouchDown(touchPosition);
					}
					break;
				}
				//Touch up
				case 2:
				{
					if (_controller._blockSelected)
					{
						UpdateBlockOnTouchUp();
					}
					else
					{
						UpdateCameraOnTouchUp();
					}
					// Cleared on every release, so a move event drags only while the press began
					// on a block.
					_controller._blockSelected = null;
					break;
				}
				//Touch move
				case 3:
				{
					//if a block was selected use the drag procedure
					if (_controller._blockSelected)
					{
						//find the grid point to where we want to move
						Ray newRay = Camera.main.ScreenPointToRay(touchPosition);
						RaycastHit newHit;
						// Two casts: the camera ray meets layer 10, the grab offset is removed to
						// get where the block's origin would sit, then a ray goes straight down
						// from that x and z onto layer 9.
						int layerMask = 1 << 10;
						bool isValidHit = true;
						if (Physics.Raycast(newRay, out newHit, Mathf.Infinity, layerMask))
						{
							Vector3 newPos = newHit.point - _touchPoint;
							newRay.origin = new Vector3(newPos.x, newHit.point.y, newPos.z);
							newRay.direction = new Vector3(0.0f, -1.0f, 0.0f);

							layerMask = 1 << 9;
							if (Physics.Raycast(newRay, out newHit, Mathf.Infinity, layerMask))
							{
								Vector3 localPos = newHit.collider.gameObject.transform.InverseTransformPoint(newHit.point);

								// Local y of the layer 9 collider maps to z after scaling; Ceil
								// then minus 0.5 snaps to a cell centre, e.g. 2.3 becomes 3 then
								// 2.5, and -0.4 becomes 0 then -0.5.
								Vector3 localVector = new Vector3(localPos.x * newHit.collider.gameObject.transform.localScale.x, 0.0f, localPos.y * newHit.collider.gameObject.transform.localScale.y);

								localVector.x = Mathf.Ceil(localVector.x);
								localVector.z = Mathf.Ceil(localVector.z);

								localVector.x = localVector.x - 0.5f;
								localVector.z = localVector.z - 0.5f;

								// Each axis is clamped to -1..1, so DragTo moves at most one step
								// per axis; a block at (1.5,0,2.5) and cell (3.5,0,2.5) give
								// (2,0,0), clamped to (1,0,0). localVector.y is 0, so y becomes
								// minus the block's local y, clamped.
								Vector3 targetPos = localVector - _controller._blockSelected.gameObject.transform.localPosition;
								targetPos = new Vector3(Mathf.Clamp(targetPos.x, -1.0f, 1.0f), Mathf.Clamp(targetPos.y, -1.0f, 1.0f), Mathf.Clamp(targetPos.z, -1.0f, 1.0f));

								// Equal absolute x and z are skipped, which rules out diagonal
								// steps of one cell on each axis, and also no move at all.
								if (!Mathf.Approximately(Mathf.Abs(targetPos.x), Mathf.Abs(targetPos.z)))
									_controller._blockSelected.DragTo(targetPos);
							}
							else
							{
								isValidHit = false;
							}
						}
						else
						{
							isValidHit = false;
						}

						// Missing either cast marks the move invalid; the block stays selected and
						// is marked valid again on release.
						if (!isValidHit)
						{
							_controller._blockSelected.SetValidMove(false);
						}
					}
					else
					{
						UpdateCameraOnTouchMove(touchPosition);
					}
					break;
				}
			}
		}

		/// <summary>
		/// If the same block was released less than GameValue.timerDoubleTap seconds ago, it
		/// rotates one step and the window closes, so a third tap starts over; otherwise the window
		/// opens. Either way the block stays selected, and the next press deselects it.
		/// </summary>
		void UpdateBlockOnTouchUp()
		{
			//re select the last block and rotate
			if (_blockLastSelected == _controller._blockSelected && _timerDoubleTap > 0.0f)
			{
				_controller._blockSelected.SetValidMove(true);
				_controller._blockSelected.SetSelected(true, false);
				_blockLastSelected.Rotate(1);
				_timerDoubleTap = 0.0f;
				_blockLastSelected = _controller._blockSelected;
			}
			//otherwise play the block drag procedure
			else
			{
				_controller._blockSelected.SetValidMove(true);
				_controller._blockSelected.SetSelected(true, false);
				_timerDoubleTap = GameValue.timerDoubleTap;
				_blockLastSelected = _controller._blockSelected;
			}
		}

		/// <summary>
		/// Later moves rotate relative to this snapshot of both rig rotations and the press point.
		/// </summary>
		void UpdateCameraOnTouchDown(Vector3 touchPosition)
		{
			_initialCameraYawRotation = _controller._cameraYaw.transform.localRotation;
			_initialCameraPitchRotation = _controller._cameraPitch.transform.localRotation;
			_touchPoint = touchPosition;
		}

		void UpdateCameraOnTouchMove(Vector3 touchPosition)
		{
			if (_deadZoneLock)
			{
				// The larger axis of movement, as a fraction of the shorter screen side, must pass
				// cameraDeadZone; on a 1080x1920 screen with 0.05 that is 54 pixels. Crossing it
				// rebases the snapshot here, so the camera does not jump by the distance already
				// moved.
				Vector3 delta = touchPosition - _touchPoint;

				float wh = Mathf.Min(Screen.width, Screen.height);
				float deltatemp = Mathf.Max(Mathf.Abs(delta.x), Mathf.Abs(delta.y));
				float normalizeTemp = deltatemp / wh;

				if (normalizeTemp > GameValue.cameraDeadZone)
				{
					UpdateCameraOnTouchDown(touchPosition);
					_deadZoneLock = false;
				}
			}
			else
			{
				//update vertical rotation
				Vector3 delta = touchPosition - _touchPoint;
				// 0.2 degrees per pixel: dragging 100 pixels right adds 20 degrees of yaw, and
				// dragging up lowers pitch.
				Vector3 yawEulerAngle = (_initialCameraYawRotation * Quaternion.Euler(0.0f, delta.x * 0.2f, 0.0f)).eulerAngles;
				Vector3 pitchEulerAngle = (_initialCameraPitchRotation * Quaternion.Euler(-delta.y * 0.2f, 0.0f, 0.0f)).eulerAngles;
				float direction = yawEulerAngle.y;
				float tilt = pitchEulerAngle.x;

				// eulerAngles lie in 0..360, so the limits are compared in that range. At a limit
				// the angle is held, and the snapshot and that axis of _touchPoint are rebased to
				// the current transform and finger, so reversing moves away from the limit at
				// once.
				if (yawEulerAngle.y < GameValue.cameraYawMin)
				{
					direction = GameValue.cameraYawMin;
					_initialCameraYawRotation = _controller._cameraYaw.transform.localRotation;
					_touchPoint = new Vector2(touchPosition.x, _touchPoint.y);
				}
				else if (yawEulerAngle.y > GameValue.cameraYawMax)
				{
					direction = GameValue.cameraYawMax;
					_initialCameraYawRotation = _controller._cameraYaw.transform.localRotation;
					_touchPoint = new Vector2(touchPosition.x, _touchPoint.y);
				}

				if (pitchEulerAngle.x < GameValue.cameraPitchMin)
				{
					tilt = GameValue.cameraPitchMin;
					_initialCameraPitchRotation = _controller._cameraPitch.transform.localRotation;
					_touchPoint = new Vector2(_touchPoint.x, touchPosition.y);
				}
				else if (pitchEulerAngle.x > GameValue.cameraPitchMax)
				{
					tilt = GameValue.cameraPitchMax;
					_initialCameraPitchRotation = _controller._cameraPitch.transform.localRotation;
					_touchPoint = new Vector2(_touchPoint.x, touchPosition.y);
				}

				_controller._cameraYaw.transform.localRotation = Quaternion.Euler(new Vector3(yawEulerAngle.x, direction, yawEulerAngle.z));
				_controller._cameraPitch.transform.localRotation = Quaternion.Euler(new Vector3(tilt, pitchEulerAngle.y, pitchEulerAngle.z));
			}
		}

		void UpdateCameraOnTouchUp()
		{
			_deadZoneLock = true;
		}
	}

	/// <summary>
	/// Scene names must be "Level" followed by digits equal to chapter*100+level, or int.Parse
	/// throws.
	/// </summary>
	public class StateGameEnd : State
	{
		GameController _controller = null;
		public StateGameEnd(MonoBehaviour targetObject)
		{
			_controller = (GameController)targetObject;
		}

		public override void OnEnter()
		{
			string currentSceneName = _controller.gameObject.scene.name;
			int sceneNumber = int.Parse(currentSceneName.Replace("Level", string.Empty));

			// e.g. "Level0309" gives 309, level 9, chapter 3; level 10 exceeds 9, so chapter 3's
			// achievement unlocks and the next level is "Level0401".
			int level = sceneNumber % 100;
			int chapter = (sceneNumber - level) / 100;

			int nextLevel = level + 1;

			int nextChapter = chapter;
			if (nextLevel > GameValue.levelNumberInChapter)
			{
				PlayGamesManager.Instance.UnlockAchievement(GameValue.achievementChapter[chapter]);
				nextLevel = 1;
				nextChapter = chapter+1;
			}

			//unlock this level
			PlayerPrefs.SetInt(currentSceneName, 1);

			//unllock chapter completed value
			PlayerPrefs.SetInt("Chapter"+ nextChapter.ToString("D2"), 0);

			//unlock next level
			string stringNextLevelName = "Level" + nextChapter.ToString("D2") + nextLevel.ToString("D2");
			// A level key holds 1 once completed and 0 once unlocked. The next-level key is
			// created only once, so LevelCompleted and the leaderboard grow only the first time a
			// level is cleared.
			if (!PlayerPrefs.HasKey(stringNextLevelName))
			{
				//unlock next level playerpref
				PlayerPrefs.SetInt(stringNextLevelName, 0);

				//for counting how many levels the player completed
				int levelCompleted = PlayerPrefs.GetInt("LevelCompleted");
				levelCompleted = levelCompleted + 1;
				PlayerPrefs.SetInt("LevelCompleted", levelCompleted);
				PlayGamesManager.Instance.PostLeaderboard("YOUR_LEADERBOARD_ID", levelCompleted);
			}


			//save the local playerpref
			PlayerPrefs.Save();
			PlayGamesManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_END");
		}
	}

	Block _blockSelected;
	GameObject _gridTouch;
	StateManager _stateManager;
	GameMenuController _gameMenuController;

	GameObject _cameraYaw;
	GameObject _cameraPitch;

	HintsContainer _hintsContainer;

	// Use this for initialization
	void Start ()
	{
		_gridTouch = GameObject.Find(GameValue.gridTouch);

		_gameMenuController = GameObject.Find(GameValue.gameMenuController).GetComponent<GameMenuController>();

		_cameraYaw = GameObject.Find(GameValue.cameraYaw);
		_cameraPitch = GameObject.Find(GameValue.cameraPitch);
		_hintsContainer = GetComponentInChildren<HintsContainer>();

		// Keys are GAME_STATE values; pause is a bare State with empty hooks, so input stops while
		// paused. PLAY is only queued here and is entered on the first Update.
		_stateManager = new StateManager();
        _stateManager.RegisterState((int)GameValue.GAME_STATE.GAME_STATE_PLAY, new StateGamePlay(this));
		_stateManager.RegisterState((int)GameValue.GAME_STATE.GAME_STATE_PAUSE, new State());
		_stateManager.RegisterState((int)GameValue.GAME_STATE.GAME_STATE_END, new StateGameEnd(this));
		_stateManager.SetState((int)GameValue.GAME_STATE.GAME_STATE_PLAY);
	}

	public HintsContainer GetHintsContainer()
	{
		return _hintsContainer;
	}
	
	// Update is called once per frame
	void Update ()
	{
        _stateManager.OnThink();
	}

	/// <summary>
	/// The switch happens on the next Update, when StateManager.OnThink calls the old state's
	/// OnExit and the new state's OnEnter.
	/// </summary>
	public void SetState(int state)
	{
		_stateManager.SetState(state);
	}
}
