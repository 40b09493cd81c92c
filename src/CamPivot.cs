/*
 * Orbits the camera with two-finger touch. While exactly two touches are down, Update forces FREE
 * mode and runs FreeOrbitCam. FreeOrbitCam moves the camera's height by the first touch's vertical
 * drag and yaws this pivot by its horizontal drag. Any other count sets LOCKED. camMode is static,
 * so all instances share it.
 */
using System;
using UnityEngine;

[Serializable]
public class CamPivot : MonoBehaviour
{
	public Transform cam;

	public Transform cacheTransform;

	public Touch[] touches;

	[NonSerialized]
	public static CAMERA_MODES camMode;

	public float sensX;

	public float sensY;

	public float YangleSens;

	public float minY;

	public float maxY;

	public virtual void Start()
	{
		camMode = CAMERA_MODES.FREE;
		cacheTransform = transform;
	}

	public virtual void Update()
	{
		touches = Input.touches;
		if (Input.touchCount == 2)
		{
			camMode = CAMERA_MODES.FREE;
		}
		if (camMode == CAMERA_MODES.FREE)
		{
			FreeOrbitCam();
		}
	}

	public virtual void SwitchPlayer()
	{
	}

	public virtual void FreeOrbitCam()
	{
		if (Input.touchCount == 2)
		{
			Touch touch = Input.touches[0];
			Vector2 vector = touch.deltaPosition;
			Vector3 position = cam.position;
			// deltaPosition is in screen pixels, so a 10-pixel drag with sensY 0.05 lifts the
			// camera 0.5 units, clamped to minY..maxY.
			position.y = Mathf.Clamp(cam.position.y + vector.y * sensY, minY, maxY);
			cam.position = position;
			Debug.Log(vector.y + "cam altura:" + cam.position.y);
			transform.Rotate(new Vector3(0f, vector.x * sensX, 0f));
		}
		else
		{
			camMode = CAMERA_MODES.LOCKED;
		}
	}

	public virtual void Orbitar()
	{
		camMode = CAMERA_MODES.ORBITING;
	}
}
