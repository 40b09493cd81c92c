/*
 * Selects a chapter and points the static stage tree in CatLevels at that chapter's stages.
 */
using UnityEngine;

[System.Serializable]
public class CatChapters : MonoBehaviour {
	public Chapter[] chapters;
	[System.NonSerialized]
	public static int currChapter;
	public void LoadEpisode ( int episodeIndex ){
		currChapter = episodeIndex;
		CatLevels.levelTree = chapters[episodeIndex].levelTree;
		CatLevels.currStage = 0;
		CatLevels.currLevel = 0;
	}
	
	/// <summary>
	/// Keeps the current stage and level indices, unlike the indexed overload.
	/// </summary>
	public void LoadEpisode (){
		currChapter = CatProfiles.GetChapter();
		CatLevels.levelTree = chapters[currChapter].levelTree;
	}
}
