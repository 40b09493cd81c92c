/*
 * Runs the options screen. Start fills the labels from CatProfiles, and ButtonPress toggles screen
 * effects and music, cycles the control scheme and steps sensitivity, writing each change to
 * CatProfiles and updating its label. The sensitivity window shows only for relative drag control
 * and the controller window only for controller mode, where CheckControllers reports the first
 * joystick name. Start and ButtonPress are both coroutines, so they can wait a frame around the
 * sensitivity bar.
 */
using UnityEngine;
using System.Collections;


public class guiOptions : MonoBehaviour
{
	public AudioClip sndClick;
	
	public TextMesh lblMusic;
	public TextMesh lblScreenFX;
	public TextMesh lblControlMode;
	
	public GameObject sensitivityWindow;
	public ProgressBar3D sensitivityPB;
	
	public GameObject controllerWindow;
	public TextMesh controllerString;
	public TextMesh controllerName;
	
	/// <summary>
	/// The current profile's control scheme kept as an int, so it can be cycled with modulo and
	/// compared.
	/// </summary>
	int controlMode;
	
	MusicManager musicManager;
	
	// Use this for initialization
	public IEnumerator Start ( )
	{
		// With no object tagged music, musicManager stays null, and the MUSIC case checks for that
		// before muting or unmuting.
		var tmpMusic=GameObject.FindWithTag("music");
		if(tmpMusic!=null)
			musicManager=tmpMusic.GetComponent(typeof(MusicManager)) as MusicManager;
		
		
		if(CatProfiles.fxStatus==true) lblScreenFX.text="SCREEN FX ON";
		else lblScreenFX.text="SCREEN FX OFF";
		
		if(CatProfiles.musicStatus==true) lblMusic.text="MUSIC ON";
		else lblMusic.text="MUSIC OFF";
		
		controlMode=(int)CatProfiles.profiles[CatProfiles.currProfile].controlMode;
		
		lblControlMode.text=CatProfiles.GetControlSchemeName((CONTROL_MODE)controlMode);
		
		Debug.Log("SCALE SENSITIVITY:"+CatProfiles.sensitivity);
		
		if(CatProfiles.profiles[CatProfiles.currProfile].controlMode==CONTROL_MODE.RELATIVE_DRAG)
		{
			// When the window is shown, it is turned on first and the bar is set a frame later.
			// When it is hidden, the bar is set first and the window is turned off a frame later.
			sensitivityWindow.SetActive(true);
			//delay for image load
			yield return typeof(WaitForEndOfFrame);
			// InverseLerp maps a sensitivity of 0.5 to 2 onto 0 to 1 and clamps it; for example,
			// 1.25 gives 0.5.
			sensitivityPB.SetValue(Mathf.InverseLerp(0.5f,2.0f,CatProfiles.sensitivity));
			
		}
		else
		{
			sensitivityPB.SetValue(Mathf.InverseLerp(0.5f,2.0f,CatProfiles.sensitivity));
			//delay for image load
			
			
			yield return typeof(WaitForEndOfFrame);
			sensitivityWindow.SetActive(false);
			
		}
		
		//if connected show gamepad window
		if(controlMode==(int)CONTROL_MODE.CONTROLLER)
		{
			controllerWindow.SetActive(true);
			CheckControllers();
		}
		else
			controllerWindow.SetActive(false);
	}//start
	public IEnumerator ButtonPress(string nombre)
	{
		switch(nombre)
		{
			
			case "BACK":
			{
				audio.PlayOneShot(sndClick);
				SceneManager.ChangeScene(SCENES.MENU);
				break;
			}
			
			case "CONTROL":
			{
				audio.PlayOneShot(sndClick);
				
				// Cycles 0, 1, 2 and back to 0. For example, mode 2 plus one is 3, and 3 mod 3
				// gives 0.
				controlMode=(controlMode+1)%3;
				CatProfiles.ChangeControlScheme((CONTROL_MODE)controlMode);
				
				lblControlMode.text=CatProfiles.GetControlSchemeName((CONTROL_MODE)controlMode);
				
				if(CatProfiles.profiles[CatProfiles.currProfile].controlMode==CONTROL_MODE.RELATIVE_DRAG)
				{
					sensitivityWindow.SetActive(true);
					//delay for image load
					yield return typeof(WaitForEndOfFrame);
					sensitivityPB.SetValue(Mathf.InverseLerp(0.5f,2.0f,CatProfiles.sensitivity));
					
				}
				else
				{
					sensitivityPB.SetValue(Mathf.InverseLerp(0.5f,2.0f,CatProfiles.sensitivity));
					//delay for image load
					
					
					yield return typeof(WaitForEndOfFrame);
					sensitivityWindow.SetActive(false);
					
				}
				//if connected show gamepad window
				if(controlMode==(int)CONTROL_MODE.CONTROLLER)
				{
					controllerWindow.SetActive(true);
					CheckControllers();
				}
				else
					controllerWindow.SetActive(false);
				break;
			}
			
			case "EFFECTS":
			{
				audio.PlayOneShot(sndClick);
				
				CatProfiles.ChangeFXStatus();
				if(CatProfiles.fxStatus==true) lblScreenFX.text="SCREEN FX ON";
				else lblScreenFX.text="SCREEN FX OFF";
				((FastBloom)Camera.main.gameObject.GetComponent(typeof(FastBloom))).enabled=CatProfiles.fxStatus;
				
				break;
			}
			
			case "MUSIC":
			{
				audio.PlayOneShot(sndClick);
				
				CatProfiles.ChangeMusicStatus();
				if(CatProfiles.musicStatus==true)
				{
					lblMusic.text="MUSIC ON";
					if(musicManager!=null) musicManager.UnMute();
				}
				else
				{
					lblMusic.text="MUSIC OFF";
					if(musicManager!=null) musicManager.Mute();
				}
				break;
			}
			
			case "btnPlus":
			{
				audio.PlayOneShot(sndClick);
				
				CatProfiles.PlusSensitivity();
				sensitivityPB.SetValue(Mathf.InverseLerp(0.5f,2.0f,CatProfiles.sensitivity));
				
				break;
			}
			
			case "btnMinus":
			{
				audio.PlayOneShot(sndClick);
				
				CatProfiles.MinusSensitivity();
				sensitivityPB.SetValue(Mathf.InverseLerp(0.5f,2.0f,CatProfiles.sensitivity));
				break;
			}

		}//switch nombre
	}//ButtonPress
	
	
	public void CheckControllers()
	{
		string[] names=Input.GetJoystickNames();
		
		if(names.Length>0)
		{
			controllerString.text="CONTROLLER CONNECTED";
			
			// A name longer than 40 characters is cut to its first 40. For example, a 55-character
			// name shows only its first 40.
			controllerName.text=names[0].Length>40?names[0].Substring(0,40):names[0];//evitar overflow
		}
		else
		{
			controllerString.text="CONTROLLER NOT DETECTED";
			controllerName.text=string.Empty;
		}
			
	}
}
