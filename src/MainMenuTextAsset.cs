/*
 * Serializable data: a list of stages, each holding a title string.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct Stage
{
	public string title;
}

[System.Serializable]
public struct MainMenuTextAset
{
	public List<Stage> stages;
}
