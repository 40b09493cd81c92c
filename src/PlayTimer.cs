/*
 * Tracks play time across runs as the seconds stored under "PT" plus the seconds since startup,
 * and writes the total back on quit.
 */
using UnityEngine;

[System.Serializable]
public class PlayTimer : MonoBehaviour {
  [System.NonSerialized] public static float playTimeBefore;
  [System.NonSerialized] public static float playTime;

  public void Start () {
    playTimeBefore = PlayerPrefs.GetFloat("PT",0);
    playTime = Time.realtimeSinceStartup;
  }
  /// <summary>
  /// realtimeSinceStartup counts from application start, e.g. 100 stored plus 30 gives 130.
  /// </summary>
  public static float GetTotalTime () {
    playTime = Time.realtimeSinceStartup;
    return playTimeBefore+playTime;
  }
  public void OnApplicationQuit () {
    PlayerPrefs.SetFloat("PT",GetTotalTime());
  }
}
