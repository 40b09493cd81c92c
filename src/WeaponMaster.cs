/*
 * Fires enemy weapons from shared particle emitters described in an inspector catalog. Start
 * publishes the named pool as the static weaponPool, caches the player's transform, indexes the
 * catalog by name and builds circular shot templates. The fire methods look weapons up by name, so
 * Start must run before any enemy fires. Fixed and template weapons emit over time as coroutines
 * on this component, while burst weapons emit at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
[Serializable]
public class EnemyWeaponCatalog
{
	public string name;
	public WEAPON_TYPE weaponType;
	public AudioClip fxSound;
	public ParticleEmitter emitter;
	public int burst;
	public float interval;
	public float speed;
	public float size;
	public float energy;
	public Color color;
	public float scatterFactor;
	public bool mustInstantiateInPlace;
}
[Serializable]
public class WeaponMaster : MonoBehaviour
{
	public EnemyWeaponCatalog[] weapons;
	private Transform playerPos;
	/// <summary>
	/// Keyed by weapon name. A duplicate name makes Start throw, and an unknown name makes the fire
	/// methods throw.
	/// </summary>
	private Dictionary<string, EnemyWeaponCatalog> weaponCatalog = new Dictionary<string, EnemyWeaponCatalog>();
	/// <summary>
	/// Lists of unit direction vectors in the x-y plane, keyed by template name.
	/// </summary>
	private Dictionary<string, Vector3[]> weaponTemplates = new Dictionary<string, Vector3[]>();
	[NonSerialized]public static SpawnPool weaponPool;
	public string weaponPoolName;
	
	public virtual void Start ()
	{
		WeaponMaster.weaponPool = PoolManager.Pools[this.weaponPoolName];
		this.playerPos = MasterGame.player.transform;
		foreach (EnemyWeaponCatalog weapon in this.weapons) {
			this.weaponCatalog.Add(weapon.name, weapon);
		}
		this.PreloadTemplates();
	}
	
	public virtual void FireTurretWeapon (string weaponName, Transform pos)
	{
		// Does nothing if the player transform is missing. Otherwise it aims one fixed burst at
		// where the player is at the moment of firing.
		if (this.playerPos != null) {
			Vector3 direction = this.playerPos.position - pos.position;
			direction.Normalize();
			this.StartCoroutine(this.FireFixedWeapon(weaponName, pos, direction));
		}
	}
	
	public virtual IEnumerator FireFixedWeapon (string weaponName, Transform pos, Vector3 direction)
	{
		EnemyWeaponCatalog weaponUsed = this.weaponCatalog[weaponName];
		int i = 0;
		while (i < weaponUsed.burst)
		{
			// Every shot uses the same direction but reads pos.position when emitted. For example,
			// burst 3 with interval 0.1 emits at 0, 0.1 and 0.2 s.
			weaponUsed.emitter.Emit(pos.position, direction * weaponUsed.speed, weaponUsed.size, weaponUsed.energy, weaponUsed.color);
			yield return new WaitForSeconds(weaponUsed.interval);
			i++;
		}
	}
	
	public virtual void FireBurstWeapon (string weaponName, Transform pos, int scatterBurst)
	{
		EnemyWeaponCatalog weaponUsed = this.weaponCatalog[weaponName];
		// Moves the shared emitter to the shooter and emits using the emitter's own velocity
		// settings.
		weaponUsed.emitter.transform.position = pos.position;
		weaponUsed.emitter.Emit(scatterBurst);
	}
	
	public virtual void FireBurstWeapon (string weaponName, Transform pos, int burst, Vector3 scatter, Vector3 velocity)
	{
		EnemyWeaponCatalog weaponUsed = this.weaponCatalog[weaponName];
		weaponUsed.emitter.transform.position = pos.position;
		// Overwrites the shared emitter's velocities; they remain set for later calls of the
		// three-argument overload.
		weaponUsed.emitter.worldVelocity = velocity;
		weaponUsed.emitter.rndVelocity = scatter;
		weaponUsed.emitter.Emit(burst);
	}
	
	public virtual IEnumerator FireTemplateWeapon (string weaponName, Transform pos, string template, float delay)
	{
		Vector3[] currTemplate = this.weaponTemplates[template];
		for (int i = 0; i < currTemplate.Length; i++)
		{
			// Each template direction starts its own fixed burst. For example, CIRCLE with delay
			// 0.05 starts 12 bursts between 0 and 0.55 s.
			this.StartCoroutine(this.FireFixedWeapon(weaponName, pos, currTemplate[i]));
			yield return new WaitForSeconds(delay);
		}
	}
	
	public virtual void PreloadTemplates ()
	{
		this.LoadCircleTemplate("STAR-5", 5, false);
		this.LoadCircleTemplate("CIRCLE", 12, false);
		this.LoadCircleTemplate("MEGACIRCLE", 24, false);
	}
	
	public virtual void LoadCircleTemplate (string name, int numberPositions, bool reverse)
	{
		// The angle step is 2π divided by the count, so 12 positions are 30 degrees apart.
		float rate = 6.283185307f / numberPositions;
		Vector3[] circle = new Vector3[numberPositions];
		float currRad = 0;
		if (!reverse) {
			int i = 0;
			while (i < numberPositions)
			{
				// (sin, cos) starts at (0, 1), pointing up, and moves clockwise toward +x as the
				// angle grows.
				circle[i] = new Vector3(Mathf.Sin(currRad), Mathf.Cos(currRad), 0);
				currRad += rate;
				i++;
			}
		}
		else {
			// Filling from the end makes the directions run counter-clockwise in array order.
			int j = numberPositions - 1;
			while (j >= 0)
			{
				circle[j] = new Vector3(Mathf.Sin(currRad), Mathf.Cos(currRad), 0);
				currRad += rate;
				j--;
			}
		}
		this.weaponTemplates.Add(name, circle);
	}
}
