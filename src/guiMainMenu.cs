/*
 * Handles the main menu buttons. Start swaps in the profile choice, Options and Rate act at once,
 * and each Profile button loads its save slot, then goes to episode select or the shop. Start
 * decides once whether the rate button shows.
 */
using UnityEngine;


public class guiMainMenu : MonoBehaviour
{
	public AudioClip sndClick;
	public GameObject startButtons;
	public GameObject profileButtons;
	public GameObject rateButton;
	
	public void ButtonPress(string nombre)
	{
		switch(nombre)
		{
			
			case "Start":
			{
				audio.PlayOneShot(sndClick);
				startButtons.SetActive(false);
				//menu:selector de perfiles
				profileButtons.SetActive(true);
				break;
			}
			
			case "Options":
			{
				audio.PlayOneShot(sndClick);
				SceneManager.ChangeScene(SCENES.OPTIONS);
				break;
			}
			
			case "Rate":
			{
				audio.PlayOneShot(sndClick);
				//rate button
				//abrir la url
				//desactivar PlayerPrefs para ese user
				
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.spacegame");
				PlayerPrefs.SetInt("RATED",1);
				//guardar en memoria que estará rateado
				break;
			}
			
			case "Profile1":
			{
				LoadGame(0);
				break;
			}
			case "Profile2":
			{
				LoadGame(1);
				break;
			}
			case "Profile3":
			{
				LoadGame(2);
				break;
			}
		}//switch nombre
	}//ButtonPress
	public void Start()
	{
		// The rate button shows only when total play time is over 600 and RATED is still 0.
		// Pressing Rate stores 1, so later visits hide it.
		if(PlayTimer.GetTotalTime()<=600 || PlayerPrefs.GetInt("RATED",0) !=0)
		{
			Debug.Log("TOTAL PLAYTIME:"+PlayTimer.GetTotalTime());	
			rateButton.SetActive(false);
		}
		else
			rateButton.SetActive(true);
		
		
	}
	
	public void LoadGame(int profileSelected)
	{
		audio.PlayOneShot(sndClick);
		CatProfiles.LoadProfile(profileSelected);
		
		// A currChapter of -1 leads to episode selection. Any other value loads the episode before
		// going to the shop.
		if(CatChapters.currChapter==-1)
		{
			SceneManager.ChangeScene(SCENES.EPISODE_SELECT);
		}
		else
		{
			CatProfiles.catChapters.LoadEpisode();
			SceneManager.ChangeScene(SCENES.SHOP);
		}
	}
	
}
