/*
 * Crops this renderer's main texture to a pixel rectangle when the object starts.
 */
using System;
using UnityEngine;
[Serializable]
public class SetUVMaterial : MonoBehaviour
{
	public Rect UVPosition;
	
	public virtual void Start ()
	{
		this.SetUV();
	}
	
	public virtual void OnValidate ()
	{
	}
	
	public virtual void SetUV ()
	{
		// Pixels become UV units by dividing by the texture size. For example, x 64 on a 256-wide
		// texture gives offset 0.25, and width 32 gives scale 0.125.
		this.renderer.material.SetTextureOffset("_MainTex", new Vector2(1f / this.renderer.material.mainTexture.width * this.UVPosition.x, 1f / this.renderer.material.mainTexture.height * this.UVPosition.y));
		this.renderer.material.SetTextureScale("_MainTex", new Vector2(1f / this.renderer.material.mainTexture.width * this.UVPosition.width, 1f / this.renderer.material.mainTexture.height * this.UVPosition.height));
	}
}
