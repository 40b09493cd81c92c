/*
 * Moves static stage and level cursors through the stage tree, loads levels and records
 * completion.
 */
using UnityEngine;

[System.Serializable]
public class CatLevels : MonoBehaviour {
	[System.NonSerialized]
	public static int currStage, currLevel;
	public CatChapters catChapters;
	[System.NonSerialized]
	public static Stage[] levelTree;
	public void NextStage (){
		// After the last stage, currStage is set to -1 rather than wrapping.
		if(currStage < levelTree.Length-1) currStage++	;
		else currStage = -1;
	}
	
	public void NextLevel (){
		// Wraps around, so with 3 levels index 2 goes to 0; levels that are secret and still
		// locked are skipped by recursing.
		currLevel = (currLevel += 1)%(levelTree[currStage].levels.Length);
		if(levelTree[currStage].levels[currLevel].isUnlocked == false && levelTree[currStage].levels[currLevel].isSecret == true)
			NextLevel();
	}
	
	public void LoadLevel (){
		SceneManager.LoadGameLevel(CatLevels.levelTree[currStage].levels[currLevel].id);
	}
	
	public void LoadLevel ( string levelID ){
		SceneManager.LoadGameLevel(levelID);
	}
	
	public Level GetLevel (){
		Debug.Log("GETTING LEVEL ID:"+levelTree[currStage].levels[currLevel].id);
		return levelTree[currStage].levels[currLevel];
	}
	
	public void LevelCompleted (){
		// For LEVEL0, completion is not recorded and the stage does not advance, but the profile
		// is still saved.
		if( Application.loadedLevelName != "LEVEL0" ){
			levelTree[currStage].levels[currLevel].isCompleted = true;
			NextStage();
		}
		CatProfiles.SaveProfile();
	}
}
