/*
 * Shows a tutorial overlay that stops time after three seconds. Any touch or key restores normal
 * speed and destroys the overlay, which also stops a pause still waiting.
 */
using UnityEngine;
using System.Collections;



public class guiTutorial : MonoBehaviour
{
	
	public IEnumerator WaitForPause()
	{
		yield return new WaitForSeconds(3);
		Time.timeScale=0;
	}
	
	public void Start ()
	{
		StartCoroutine(WaitForPause());
	}
	
	public void Update ()
	{
		if(Input.touchCount>0)
			HideMe();
		
		if(Input.anyKey)
			HideMe();
		
	}
	
	public void HideMe()
	{
		Time.timeScale=1;
		Destroy(gameObject);
	}
}
