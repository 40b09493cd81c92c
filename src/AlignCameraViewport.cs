/*
 * Each physics step, fits this object's camera viewport to the screen box that two world points
 * make as seen through refCamera, inset by rectCamOffset.
 */
using UnityEngine;


public class AlignCameraViewport:MonoBehaviour
{
	public Transform refPointOrigin;//Top-Left
	public Transform refPointDest;//End-Rigth
	
	public Rect rectCamOffset;
	
	public Camera refCamera;
	// Use this for initialization
	public void Start ()
	{
	}
	
	public void FixedUpdate()
	{
		Vector3 posA=refCamera.WorldToScreenPoint(refPointOrigin.position);
		Vector3 posB=refCamera.WorldToScreenPoint(refPointDest.position);
		
		// Screen y grows upward, so the origin point gives the top edge and the destination point
		// the bottom. Example: origin at (100,500), destination at (300,200) and all offsets 10
		// give a rect from (110,210) to (290,490).
		camera.pixelRect=Rect.MinMaxRect(posA.x+rectCamOffset.x, posB.y+rectCamOffset.y, posB.x-rectCamOffset.width, posA.y-rectCamOffset.height);
	}
}
