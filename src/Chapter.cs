/*
 * Serializable description of one chapter: its stage tree, screenshot and its secret, unlocked and
 * completed flags.
 */
using UnityEngine;

[System.Serializable]
public class Chapter {
	public string name;
	public string id;
	public string episodeBegin;
	public string episodeEnd;
	public Stage[] levelTree;
	public Texture2D screenshot;
	public bool isSecret = false;
	public bool isUnlocked = false;
	public bool isCompleted = false;
}
