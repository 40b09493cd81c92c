/*
 * Turns a tap or a mouse release on a collider into a ButtonPress message to guiManager, with the
 * collider's name. Touch input takes priority, and the mouse is read only when no finger is down.
 */
using UnityEngine;
using System.Collections;


public class TouchPointer : MonoBehaviour
{
	public Ray ray;
	public RaycastHit colliderData;
	
	public string btnPulsado = string.Empty;

	public LayerMask layerMask;
	
	public GameObject guiManager;
	
	static int prevScene=0;
	
	bool busy=false;
	Touch[] touch;
	
	public void Update ( )
	{
		if(Input.touchCount>0)
		{
			// A new coroutine starts on every frame a finger is down. The busy flag keeps a second
			// one from sending while another waits.
			StartCoroutine(ProcessTouch());
		}
		else
		{
			ProcessMouse();
		}
	}//Update
	
	public IEnumerator ProcessTouch()
	{
		bool blnHit=false;
		touch=Input.touches;
		ray = camera.ScreenPointToRay(new Vector3(touch[0].position.x,touch[0].position.y,50));
		Debug.DrawRay( ray.origin, ray.direction * 50, Color.yellow);
			
		blnHit=Physics.Raycast(ray,out colliderData,50,layerMask);
		
		// Only the frame in which the first touch lifts counts, and the ray reaches 50 units
		// against layerMask.
		if(touch[0].phase==TouchPhase.Ended &&blnHit&&!busy)
		{
			busy=true;
			
			Debug.Log("colision con obj:"+colliderData.collider.name);
			btnPulsado=colliderData.collider.name;
			
			guiManager.SendMessage("ButtonPress",btnPulsado);
			Debug.DrawLine(ray.origin, colliderData.point, Color.green);
			yield return new WaitForFixedUpdate();
			
			busy=false;
		}
	}//ProcessTouch
	
	public void ProcessMouse()
	{
		ray = camera.ScreenPointToRay( Input.mousePosition);
		Debug.DrawRay( ray.origin, ray.direction * 50, Color.yellow);
		// This ray ignores layerMask. btnPulsado follows the hovered collider, and the message
		// goes only when the left button is released.
		if(Physics.Raycast(ray,out colliderData,50))
		{
			btnPulsado=colliderData.collider.name;
			Debug.DrawLine(ray.origin, colliderData.point);
			
			if(Input.GetMouseButtonUp(0))
			{
				guiManager.SendMessage("ButtonPress",btnPulsado);
			}
		}
	}//ProcessMouse
}
