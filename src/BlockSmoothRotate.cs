using UnityEngine;

/// <summary>
/// A block's turn in progress, filled and read by Block.
/// </summary>
public class BlockSmoothRotate
{
	public float _startTime;
	public Quaternion _startMarker;
	public Quaternion _endMarker;
	public float _journeyLength;
}
