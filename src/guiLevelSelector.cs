/*
 * Handles ButtonPress names on the level screen. It starts levels through catLevels, pages to the
 * next level, or fades back to the shop, and unmatched names do nothing.
 */
using UnityEngine;


public class guiLevelSelector : MonoBehaviour
{
	public AudioClip sndClick;
	public MasterLevelSelector masterLevelSelector;
	public CatLevels catLevels;
	// Use this for initialization
	
	public void Start ()
	{
		
	}
	public void Update()
	{
		// Escape goes the same way as the on-screen back button.
		if(Input.GetKeyDown(KeyCode.Escape))
			ButtonPress("btnBack");
	}
	public void ButtonPress(string nombre)
	{
		switch(nombre)
		{
			case "btnStart":
			{
				audio.PlayOneShot(sndClick);
				catLevels.LoadLevel();
				break;
			}
			
			case "btnTutorial":
			{
				audio.PlayOneShot(sndClick);
				// The tutorial loads by its fixed id, not the current selection.
				catLevels.LoadLevel("LEVEL0");
				break;
			}
			
			case "btnBack":
			{
				audio.PlayOneShot(sndClick);
				SceneManager.ChangeScene(SCENES.SHOP);
				
				break;
			}
			
			case "btnNext":
			{
				audio.PlayOneShot(sndClick);
				catLevels.NextLevel();
				masterLevelSelector.LoadLevelGUI();
				break;
			}
			
			case "btnPrev":
			{
				break;
			}
		}//switch nombre
	}//ButtonPress
}
