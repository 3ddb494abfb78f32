/*
 * Plays levels through mouse, touch and direct calls and checks where blocks end up: one-cell
 * drags, pushes, paired blocks, quarter turns, camera orbiting, multi-touch, and the level end and
 * shadow rule that decide when a block on its switch counts.
 */
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
	readonly Block _blockA;

	public PlayTests ()
	{
		Scenes.Open ("Level0101");
		_blockA = Find<Block> ("BlockA");
	}

	/// <summary>
	/// An invalid move shows as outline colour 1 and a red material, a valid one as 0 and white.
	/// </summary>
	static void AssertInvalid (Block block, bool invalid)
	{
		Assert.Equal (invalid ? 1 : 0, block.GetComponentInChildren<cakeslice.Outline> ().color);
		Assert.Equal (invalid ? Color.red : Color.white, block.GetComponentInChildren<Renderer> ().material.color);
	}

	[Fact]
	public void DragMovesOneCellOverFramesAndNotIntoTheWallOffTheGridOrDiagonally ()
	{
		// One frame into a move the block is partway, its x strictly between the two cells; after
		// release and 20 frames it rests on the cell.
		Mouse (Top (1, 1), true);
		Mouse (Top (0, 1), true);
		Engine.Frame ();
		Assert.InRange (_blockA.transform.position.x, 0.51f, 1.49f);
		Mouse (Top (0, 1), false);
		Engine.Frames (20);
		Assert.Equal (Scenes.Cell (0, 1), _blockA.transform.position);

		Drag (Top (0, 1), Top (1, 1));
		// Aiming at the cell toward the wall marks the block invalid; aiming two cells away or
		// diagonally does not move it.
		Mouse (Top (1, 1), true);
		Mouse (Top (1, 2), true);
		AssertInvalid (_blockA, true);
		Mouse (Top (-2, 1), true);
		Engine.Frames (20);
		AssertInvalid (_blockA, true);
		Assert.Equal (Scenes.Cell (1, 1), _blockA.transform.position);
		Mouse (Top (2, 0), true);
		Engine.Frames (20);
		Assert.Equal (Scenes.Cell (1, 1), _blockA.transform.position);
	}

	[Fact]
	public void DragPushesAPushableBlockOnlyIntoAFreeCell ()
	{
		Block blockB = Find<Block> ("BlockB");
		// Dragging BlockA into BlockB pushes B one cell on; once the wall is put on cell (4, 1),
		// half a unit lower, neither moves.
		Drag (Top (1, 1), Top (2, 1));
		Assert.Equal (Scenes.Cell (2, 1), _blockA.transform.position);
		Assert.Equal (Scenes.Cell (3, 1), blockB.transform.position);

		GameObject.Find ("Wall").transform.position = Top (4, 1) - new Vector3 (0f, 0.5f, 0f);
		Drag (Top (2, 1), Top (3, 1));
		Assert.Equal (Scenes.Cell (2, 1), _blockA.transform.position);
		Assert.Equal (Scenes.Cell (3, 1), blockB.transform.position);
	}

	[Fact]
	public void PairedBlocksMoveAndTurnTogether ()
	{
		Block blockC = Find<Block> ("BlockC");
		Block blockD = Find<Block> ("BlockD");
		// Moving BlockC one cell moves BlockD with it, to (4, 3); a double tap turns both, and
		// turning C back returns D to 0.
		Drag (Top (0, 3), Top (1, 3));
		Assert.Equal (Scenes.Cell (4, 3), blockD.transform.position);
		DoubleTap (Top (1, 3));
		Assert.Equal (1, blockC.GetRotation ());
		Assert.Equal (1, blockD.GetRotation ());
		Engine.Frames (20);
		blockC.Rotate (-1);
		Assert.Equal (0, blockD.GetRotation ());
	}

	[Fact]
	public void DoubleTapTurnsAQuarterTurnUnlessTheTurnHitsTheWall ()
	{
		DoubleTap (Top (1, 1));
		Assert.Equal (1, _blockA.GetRotation ());
		Engine.Frames (20);
		Assert.Equal (90f, _blockA.transform.eulerAngles.y, 3);

		// An L-shaped block above the wall: its second cube would swing into the wall.
		Block blockE = Scenes.MakeBlock ("BlockE", 1, 3);
		// The second cube sits one cell along x, its collider on layer 11 and shrunk to 0.9; a
		// frame lets the new block start.
		GameObject cube = new GameObject ("Cube2");
		cube.transform.SetParent (blockE.transform, false);
		cube.transform.localPosition = new Vector3 (1f, 0.5f, 0f);
		GameObject collider = new GameObject ("Collider2", typeof(BoxCollider));
		collider.layer = 11;
		collider.transform.SetParent (cube.transform, false);
		collider.transform.localScale = Vector3.one * 0.9f;
		Engine.Frame ();
		// The turn is tried on the second release, not the first: only then is the block marked
		// invalid, and it keeps rotation 0.
		Mouse (Top (1, 3), true);
		Mouse (Top (1, 3), false);
		Mouse (Top (1, 3), true);
		AssertInvalid (blockE, false);
		Mouse (Top (1, 3), false);
		AssertInvalid (blockE, true);
		Engine.Frames (20);
		Assert.Equal (0, blockE.GetRotation ());
		Assert.Equal (0f, blockE.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void DraggingEmptySpaceOrbitsTheCameraWithinItsLimits ()
	{
		Transform yaw = GameObject.Find (GameValue.cameraYaw).transform;
		Transform pitch = GameObject.Find (GameValue.cameraPitch).transform;
		// The first 20 pixels leave yaw at 180; at (150, 100) yaw is 200 and pitch 40, and a far
		// move stops at yaw 240 and pitch 15.
		Vector2 start = Pixel (Top (4, 0));
		Input.SetMouse (start, true);
		Engine.Frame ();
		Input.SetMouse (start + new Vector3 (20f, 0f), true);
		Engine.Frame ();
		Assert.Equal (180f, yaw.localRotation.eulerAngles.y, 3);
		Input.SetMouse (start + new Vector3 (50f, 0f), true);
		Engine.Frame ();
		Input.SetMouse (start + new Vector3 (150f, 100f), true);
		Engine.Frame ();
		Assert.Equal (200f, yaw.localRotation.eulerAngles.y, 3);
		Assert.Equal (40f, pitch.localRotation.eulerAngles.x, 3);
		Input.SetMouse (start + new Vector3 (650f, 275f), true);
		Engine.Frame ();
		Assert.Equal (240f, yaw.localRotation.eulerAngles.y, 3);
		Assert.Equal (15f, pitch.localRotation.eulerAngles.x, 3);
	}

	/// <summary>
	/// Converts each world point to pixels and runs one frame per set of touches.
	/// </summary>
	static void SetTouches (params (TouchPhase phase, Vector3 world)[] touches)
	{
		Input.SetTouches (System.Array.ConvertAll (touches, t => new Touch { phase = t.phase, position = Pixel (t.world) }));
		Engine.Frame ();
	}

	[Fact]
	public void OneFingerDragsASecondEndsTheDragAndBackToOneStartsANewOne ()
	{
		SetTouches ((TouchPhase.Began, Top (1, 1)));
		SetTouches ((TouchPhase.Moved, Top (0, 1)));
		Engine.Frames (20);
		Assert.Equal (Scenes.Cell (0, 1), _blockA.transform.position);

		// A second finger ends the drag, so moves made with two fingers leave the block; back to
		// one finger, a Moved touch alone starts a new drag.
		SetTouches ((TouchPhase.Moved, Top (0, 1)), (TouchPhase.Began, Top (4, 4)));
		SetTouches ((TouchPhase.Moved, Top (0, 0)), (TouchPhase.Moved, Top (4, 4)));
		Engine.Frames (20);
		Assert.Equal (Scenes.Cell (0, 1), _blockA.transform.position);

		SetTouches ((TouchPhase.Moved, Top (0, 1)));
		SetTouches ((TouchPhase.Moved, Top (0, 0)));
		Engine.Frames (20);
		Assert.Equal (Scenes.Cell (0, 0), _blockA.transform.position);
	}

	[Fact]
	public void BlockOnItsSwitchEndsTheLevelAndOpensTheNext ()
	{
		Drag (Top (1, 1), Top (1, 0));
		// A first clear pays 100 coins, marks Level0101 done and opens Level0102; a replay pays 50
		// (1100 to 1150). Clearing Level0109 opens chapter 2.
		Assert.Equal (1100, PlayerPrefs.GetInt ("UmbraCoin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level0101"));
		Assert.True (PlayerPrefs.HasKey ("Level0102"));
		Assert.True (PlayerPrefs.HasKey ("Chapter01"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCompleted"));
		Assert.Equal ("+100 crystals", Text ("EndLevelCoinText"));
		Assert.Equal ("1100", Text ("CoinsText"));

		Scenes.Open ("Level0101");
		Drag (Top (1, 1), Top (1, 0));
		Assert.Equal (1150, PlayerPrefs.GetInt ("UmbraCoin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCompleted"));

		Scenes.Open ("Level0109");
		Drag (Top (1, 1), Top (1, 0));
		Assert.True (PlayerPrefs.HasKey ("Level0201"));
		Assert.True (PlayerPrefs.HasKey ("Chapter02"));
	}

	[Fact]
	public void ABlockWithAShadowCountsOnlyWhileALowerBlockIsNotInIt ()
	{
		// In chapter 2, BlockA's shadow trigger covers the cell on its left; BlockA stands on the
		// switch.
		Scenes.Open ("Level0201");
		Block blockA = Find<Block> ("BlockA"), blockB = Find<Block> ("BlockB");
		blockA.transform.position = Scenes.Cell (1, 0);
		blockA._zOrder = 1;
		// Three frames let the shadow checks run after each change.
		Engine.Frames (3);
		Assert.False (blockA.isValidInvisibleTrigger ());
		Assert.True (blockB.isValidInvisibleTrigger ());

		// BlockB at order 0 in the shadow cell keeps BlockA from counting and the level from
		// ending; raised to order 2 it does not, and the level pays its 100 coins.
		blockB._zOrder = 0;
		blockB.transform.position = Scenes.Cell (0, 0);
		Engine.Frames (3);
		Assert.False (blockA.isValidInvisibleTrigger ());
		Assert.Equal (1000, PlayerPrefs.GetInt ("UmbraCoin"));

		blockB._zOrder = 2;
		Engine.Frames (3);
		Assert.True (blockA.isValidInvisibleTrigger ());
		Assert.Equal (1100, PlayerPrefs.GetInt ("UmbraCoin"));

		blockB.transform.position = Scenes.Cell (0, 1);
		Engine.Frames (3);
		Assert.False (blockA.isValidInvisibleTrigger ());
	}
}
