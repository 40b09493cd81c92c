using UnityEngine;
using System.Collections;

[System.Serializable]
public class MusicManager : MonoBehaviour {
	public AudioSource player;
	public AudioSource playerAlt;
	public AudioClip[] mainPlayList;
	public float maxMusicVolume = 1;
	public float volumeInterval;
	//CrossFade Stuff
	private bool activePlayer;
	private bool crossfade;
	
	public IEnumerator Start () {
		// Starts silent with the max volume at 0 until UnMute sets it to 1.
		Mute();
		DontDestroyOnLoad(this.gameObject);
		yield return new WaitForSeconds (3);
	}

	public void Update () {
		if (crossfade==true) {
			//Desvanecer el jugador activo
			if (activePlayer==true) {
				VolumeUp(player);
				VolumeDown(playerAlt);
				//Cuando pase, parar el reproductor de canciones concreto
				if (playerAlt.volume<=0) {
					playerAlt.Stop();
					crossfade = false;
				}
			} else {
				VolumeUp(playerAlt);
				VolumeDown(player);
				//Cuando pase, parar el reproductor de canciones concreto
				if (player.volume<=0) {
					player.Stop();
					crossfade = false;
				}
			}
		}
	}
	//FUNCIONES PARA CONTROLAR LAS CANCIONES
	public void ChangeSong (SONGS songIndex) {
		if (player.isPlaying) {
			if (player.clip!=mainPlayList[(int)songIndex]) {
				// Restarting through PlaySong always moves the song to player and silences
				// playerAlt.
				player.volume = maxMusicVolume;
				PlaySong(songIndex);
				Debug.Log("CHANGE SONG:player");
			}
		} else if (playerAlt.isPlaying) {
			if (playerAlt.clip!=mainPlayList[(int)songIndex]) {
				PlaySong(songIndex);
				playerAlt.volume = maxMusicVolume;
				Debug.Log("CHANGE SONG:playerAlt");
			}
		} else {
			player.volume = maxMusicVolume;
			PlaySong(songIndex);
		} 
	}
	//Mute y UnMute todas las canciones
	public void Mute () {
		player.Stop();
		playerAlt.Stop();	
		maxMusicVolume = 0;
	}
	public void UnMute () {
		maxMusicVolume = 1;
		PlaySong(SONGS.MENU);
	}
	//PLAY SONGS
	//Play por indice
	public void PlaySong (SONGS songIndex) {
		PlaySong(mainPlayList[(int)songIndex]);
	}
	//Play por objeto cancion
	public void PlaySong (AudioClip song) {
		activePlayer = true;
		playerAlt.Stop();
		if (player.isPlaying) player.Stop();
		player.clip = song;
		player.Play();
		Debug.Log("song playing:"+song);
		player.volume = maxMusicVolume;
		playerAlt.volume = 0;
	}
	//Cross fade
	public void CrossFadeSong (int songIndex) {
		CrossFadeSong(mainPlayList[songIndex]);
	}
	public void CrossFadeSong (AudioClip song) {
		if (player.isPlaying) {
			activePlayer = false;
			playerAlt.clip = song;
			playerAlt.volume = 0;
			playerAlt.Play();
			// A single step is applied at once; Update continues the fade at volumeInterval per
			// second, so 0.5 takes 2 seconds from 1 to 0.
			VolumeDown(player);
			VolumeUp(playerAlt);
		} else {
			activePlayer = true;
			player.clip = song;
			player.volume = 0;
			player.Play();
			VolumeDown(playerAlt);
			VolumeUp(player);
		}
		crossfade = true;
	}
	//Devuelve si esta sonando una cancion
	public bool IsPlayingSong (SONGS songIndex) {
		if (activePlayer==true) {
			if (player.clip==mainPlayList[(int)songIndex]) {
				return true;
			} else
				return false;
		} else {
			if (playerAlt.clip==mainPlayList[(int)songIndex]) {
				return true;
			} else
				return false;
		}
	}

	//Funciones de control del volumen
	//Subir el AudioSource
	public void VolumeUp (AudioSource audioSource) {
		// The ceiling is maxMusicVolume, so after Mute every fade holds at 0.
		audioSource.volume = Mathf.Clamp(audioSource.volume+(volumeInterval*Time.deltaTime), 0, maxMusicVolume);
	}
	//Bajar el AudioSource
	public void VolumeDown (AudioSource audioSource) {
		audioSource.volume = Mathf.Clamp(audioSource.volume-(volumeInterval*Time.deltaTime), 0, maxMusicVolume);
	}
}
