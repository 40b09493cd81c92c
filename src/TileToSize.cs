/*
 * Every frame, sets the main texture's tiling to the object's local x and y scale times `repeats`.
 */
using System;
using UnityEngine;
[Serializable]
public class TileToSize : MonoBehaviour
{
	public int repeats = 20;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		this.renderer.material.SetTextureScale("_MainTex", this.transform.localScale * this.repeats);
	}
}
