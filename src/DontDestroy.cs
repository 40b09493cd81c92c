/*
 * Keeps this GameObject alive across scene loads from its Start onward.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroy : MonoBehaviour {

  public void Start () {
    DontDestroyOnLoad(this.gameObject);
  }
}
