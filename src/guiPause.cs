/*
 * Handles the pause menu. btnBack resumes play, btnMenu resumes before fading to the shop scene,
 * and other names are ignored.
 */
using UnityEngine;


public class guiPause : MonoBehaviour
{
	public AudioClip sndClick;
	public MasterGame masterGame;
	public void ButtonPress(string nombre)
	{
		switch(nombre)
		{
			
			case "btnBack":
			{
				audio.PlayOneShot(sndClick);
				masterGame.Resume();
				break;
			}
			
			case "btnMenu":
			{
				audio.PlayOneShot(sndClick);
				masterGame.Resume();
				SceneManager.ChangeScene(SCENES.SHOP);
				break;
			}
		}//switch nombre
	}//ButtonPress
}
