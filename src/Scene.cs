/*
 * Serializable data for one level: its waves, boss, songs, boss timings and speed.
 */
using System;
using UnityEngine;

[Serializable]
public class Scene{
    public Wave[] waves;
    public GameObject boss;
    public AudioClip levelSong;
    public AudioClip bossSong;
    public float bossTimeOut;
    public float bossTotalTime;
    public float speed;
}
