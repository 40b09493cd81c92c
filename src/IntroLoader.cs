/*
 * Runs a start-up sequence: after one second it looks for an object tagged "music" and keeps its
 * MusicManager. It then publishes the inspector catalogs through CatProfiles, prepares the weapons
 * and rack, loads profiles and applies the music setting. After another second it switches to the
 * menu scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IntroLoader : MonoBehaviour
{
    #region VARIABLES DE INPSECTOR
    public CatLevels catLevels;
    public CatWeapons catWeapons;
    public CatPlayer catPlayer;
    public CatChapters catChapters;
    #endregion

    public MusicManager musicManager;

    public virtual IEnumerator Start ()
    {

        GameObject tmpMusic = null;
        yield return new WaitForSeconds(1.0f);
        // If no object carries the "music" tag, musicManager stays null and InitPreferences leaves
        // music untouched.
        tmpMusic = GameObject.FindWithTag("music");
        if(tmpMusic != null)
            musicManager = tmpMusic.GetComponent(typeof(MusicManager)) as MusicManager;
        InitPreferences();

        yield return new WaitForSeconds(1.0f);
        
        //Change the scene
        SceneManager.ChangeScene(SCENES.MENU);
    }

    public virtual void InitPreferences()
    {
        // The catalogs are put into CatProfiles' static fields before the weapon and profile
        // loading calls below.
        CatProfiles.catLevels = catLevels;
        CatProfiles.catWeapons = catWeapons;
        CatProfiles.catPlayer = catPlayer;
        CatProfiles.catChapters = catChapters;
        
        catWeapons.InitWeapons();
        CatWeapons.InitWeaponRack();
        
        CatProfiles.catPlayer = catPlayer;
        CatProfiles.LoadProfiles();
        
        //Load Music Status
        if(CatProfiles.musicStatus)
        {
            if(musicManager!=null)
            {
                musicManager.UnMute();
                musicManager.PlaySong(SONGS.MENU);
            }
        }
        else if(musicManager!=null)
            musicManager.Mute();
    }
}
