/*
 * Serializable data: an ordered list of tutorial lines, each holding text.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct TutorialLine
{
	public string text;
}

[System.Serializable]
public struct TutorialAsset
{
	public List<TutorialLine> lines;
}
