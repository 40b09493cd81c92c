/*
 * Shows a fraction by scaling the object's x from its first width and setting the texture's
 * horizontal tiling to the same fraction.
 */
using UnityEngine;


public class ProgressBar3D : MonoBehaviour
{
	public float scaleBase=0;
	public Material cacheMaterial;
	public Transform cacheTransform;
	
	public void StartBar()
	{
		cacheTransform=transform;
		cacheMaterial=renderer.material;
		scaleBase=transform.localScale.x;
	}
	
	public void SetValue(float valueScale)
	{
	
		
		// Negative values and NaN both fail the >=0 test and become 0; nothing caps the value from
		// above.
		if(!(valueScale>=0))
			valueScale=0;
		if(scaleBase==0)
			StartBar();
		
		float scaleX=valueScale*scaleBase;
		var localScale=transform.localScale;
		localScale.x=scaleX;
		transform.localScale=localScale;//mantengo la referencia de los otros valores
		
		cacheMaterial.SetTextureScale("_MainTex",new Vector2(valueScale,1));
	}
	
}
