/*
 * Holds inspector values for a camera, a pixel range, a depth and percentages; its Start and
 * Update do nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class ScreenToWorld : MonoBehaviour
{
	public Vector2 pixelStart;
	public Vector2 pixelEnd;
	public Camera cam;
	public int distanceZ;
	public int percentageH;
	public int percentageW;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
