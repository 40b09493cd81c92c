/*
 * Serializable player profile: credits, score, control mode, chapter, stage and level position,
 * and lists of unlocked content.
 */
using UnityEngine;

[System.Serializable]
public class Profile {
	public string name;
	public int selectedShip;
	public string[] weaponRack;
	public long creds = 0;
	public CONTROL_MODE controlMode;
	public double mainScore = 0;
	public int currentChapter;
	public int currentStage;
	public int currentLevel;
	public UnityScript.Lang.Array unlockedLevels;
	public UnityScript.Lang.Array unlockedWeapons;
	public UnityScript.Lang.Array unlockedShips;

}
