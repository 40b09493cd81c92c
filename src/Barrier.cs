/*
 * Once at start, stretches the laser's local Y scale to the distance between pointA and pointB.
 */
using UnityEngine;

[System.Serializable] public class Barrier : MonoBehaviour {
	public Transform pointA;
	public Transform pointB;

	public Transform laser;
	
	public void Start () {
		Vector3 dir;
		
		dir = pointB.position - pointA.position;
		
		float scale = dir.magnitude;
		Vector3 vec3;
				
		vec3 = laser.localScale;
		vec3.y = scale;
		laser.localScale = vec3;
	}
}
