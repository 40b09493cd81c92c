/*
 * Turns this object to face cam on every physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class LookAtCam : MonoBehaviour
{
	public Transform cam;

	private Transform cacheTransform;

	public virtual void Start()
	{
		cacheTransform = transform;
	}

	public virtual void FixedUpdate()
	{
		cacheTransform.LookAt(cam);
	}
}
