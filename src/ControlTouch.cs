/*
 * Pulls the ship toward the world point under the first touch and keeps heading for the last
 * target after the touch ends.
 */
using UnityEngine;

[System.Serializable] public class ControlTouch : MonoBehaviour
{
	public Camera cam;
	public float factorVelocidad;
	public Vector3 vectorDestino;
	private Vector3 posTemp;
	
	private Rigidbody cacheRigidbody;
	
	public void Awake () {
	}
	
	public void Start () {
		cacheRigidbody = rigidbody;
	}

    public void Update ()
    {
		if (Input.touchCount > 0) {
			Touch[] touch = Input.touches;
	
			Vector3 posicionTouch = touch[0].position;
			posicionTouch.z = Mathf.Abs(cam.transform.position.z);

			vectorDestino = cam.ScreenToWorldPoint(posicionTouch);
		}

		// Each frame covers a fixed fraction of the remaining gap: with factorVelocidad 0.1, a
		// 5-unit gap shrinks to 4.5.
		posTemp = Vector3.Lerp(cacheRigidbody.position, vectorDestino, factorVelocidad);
		cacheRigidbody.MovePosition(posTemp);
    }
}
