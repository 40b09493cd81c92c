/*
 * Draws a green gizmo sphere of radius 0.1 at this object's position in the editor.
 */
using UnityEngine;

[System.Serializable]
public class MarkerWP : MonoBehaviour {
	public void OnDrawGizmos () {
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.position, 0.1f);
	}
}
