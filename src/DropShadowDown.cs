/*
 * Keeps a shadow object lying under this object. Start spawns a copy of sombraBase. Each
 * LateUpdate casts a ray straight down, up to maxDist against mask, and places the copy on the hit
 * surface, tilted to its normal. OnDestroy removes the copy.
 */
using System;
using UnityEngine;

[Serializable]
public class DropShadowDown : MonoBehaviour
{
	public GameObject sombraBase;

	public Vector3 rotationOffset;

	private Transform sombra;

	private Renderer cacheRender;

	private RaycastHit hit;

	private Transform cacheTransform;

	private Quaternion rotOffset;

	public float maxDist = 20;

	public LayerMask mask;

	public bool rotateParent;

	public virtual void Start()
	{
		cacheTransform = transform;
		GameObject shadow = (GameObject)Instantiate(sombraBase, Vector3.zero, Quaternion.identity);
		sombra = shadow.transform;
		cacheRender = shadow.renderer;
		rotOffset = Quaternion.Euler(rotationOffset);
	}

	public virtual void LateUpdate()
	{
		Debug.DrawRay(cacheTransform.position, -Vector3.up);
		// When the ray hits nothing, the shadow keeps its last position.
		if (Physics.Raycast(cacheTransform.position, -Vector3.up, out hit, maxDist, mask.value))
		{
			cacheRender.enabled = true;
			// The 0.16 lift keeps the shadow just above the surface it hit.
			sombra.position = new Vector3(hit.point.x, hit.point.y + 0.16f, hit.point.z);
			if (!rotateParent)
			{
				sombra.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal) * rotOffset;
			}
			else
			{
				// Instead of the fixed offset, this uses this object's yaw, so the shadow turns
				// with it while still lying on the slope.
				sombra.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal) * Quaternion.Euler(0, cacheTransform.rotation.eulerAngles.y, 0);
			}
		}
	}

	public virtual void OnDestroy()
	{
		if (sombra != null)
		{
			Destroy(sombra.gameObject);
		}
	}
}
