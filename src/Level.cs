/*
 * Serializable levels grouped into stages; CatLevels.NextLevel skips levels that are secret and
 * still locked.
 */
using UnityEngine;

[System.Serializable]
public class Level {
	public string name;
	public string id;
	public Texture2D screenshot;
	public GameObject mapPrefab;
	public string description;
	public bool isSecret = false;
	public bool isUnlocked = false;
	public bool isCompleted = false;
}

[System.Serializable]
public class Stage {
	public string name;
	public Level[] levels;
}
