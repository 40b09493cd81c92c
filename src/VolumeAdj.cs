/*
 * Sets the global listener volume from the "VOLUMEN" pref, storing 1.0 first if the pref is
 * missing.
 */
using UnityEngine;

[System.Serializable]
public class VolumeAdj : MonoBehaviour {
	
	AudioListener lisVolumen;

	public void Start () {
		lisVolumen = (AudioListener)GetComponent(typeof(AudioListener));
		if(!PlayerPrefs.HasKey("VOLUMEN"))
			PlayerPrefs.SetFloat("VOLUMEN",1.0f);
		
		AudioListener.volume = PlayerPrefs.GetFloat("VOLUMEN");
	}
}
