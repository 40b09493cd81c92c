/*
 * Handles ButtonPress names on the chapter screen. The first episode button loads episode 0 and
 * fades to the episode start, btnBack fades to the menu, and other names are ignored.
 */
using UnityEngine;


public class guiChapterSelector : MonoBehaviour
{
	public AudioClip sndClick;
	public CatChapters catChapters;
	public void ButtonPress(string nombre)
	{
		switch(nombre)
		{
			
			case "GUIEpisode1":
			{
				audio.PlayOneShot(sndClick);
				catChapters.LoadEpisode(0);
				SceneManager.ChangeScene(SCENES.EPISODE_BEGIN);
				break;
			}
			
			
			case "btnBack":
			{
				audio.PlayOneShot(sndClick);
				SceneManager.ChangeScene(SCENES.MENU);
				break;
			}
		}//switch nombre
	}//ButtonPress
}
