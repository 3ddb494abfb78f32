using UnityEngine;

/// <summary>
/// A block's move in progress, filled and read by Block.
/// </summary>
public class BlockSmoothMove
{
	public float _startTime;
	public Vector3 _startMarker;
	public Vector3 _endMarker;
	public float _journeyLength;
}
