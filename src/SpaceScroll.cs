/*
 * Scrolls three textures sideways for parallax. The shared offset grows by velocidad per second.
 * For example, velocidad 0.5 with multiplier 0.2 moves the background 0.1 widths per second.
 */
using System;
using UnityEngine;

[Serializable]
public class SpaceScroll : MonoBehaviour
{
	public Vector2 totalSize = new Vector2(1f, 1f);

	public float velocidad;

	public float multiplier;

	public float multiplierRoad;

	public Renderer primerPlano;

	public Renderer fondo;

	public Renderer road;

	private Vector2 offset = new Vector2(0f, 0f);

	private Material materialPlano1;

	private Material materialFondo;

	private Material materialRoad;

	public virtual void Start()
	{
		// Renderer.material returns per-renderer instances, so offsets leave other users of the
		// asset untouched.
		materialPlano1 = primerPlano.material;
		materialRoad = road.material;
		materialFondo = fondo.material;
	}

	public virtual void FixedUpdate()
	{
		offset.x += velocidad * Time.deltaTime;
		materialPlano1.SetTextureOffset("_MainTex", offset);
		materialRoad.SetTextureOffset("_MainTex", offset * multiplierRoad);
		materialFondo.SetTextureOffset("_MainTex", offset * multiplier);
	}
}
