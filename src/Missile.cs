/*
 * Homing missile taken from the weapon pool. Each physics step turns it toward the player and
 * moves it forward along its local x axis. When its energy time runs out or it collides, it shows
 * an explosion and returns to the pool. OnSpawned resets the energy and trail so the object can be
 * reused.
 */
using System;
using UnityEngine;
[Serializable]
public class Missile : MonoBehaviour
{
	public TrailRenderer rail;
	public float speed;
	public float turnRate;
	public float energy;
	public bool launching;
	private Transform cacheTransform;
	private Transform playerPos;
	private float energyLeft;
	
	public virtual void Start ()
	{
		this.energyLeft = this.energy;
		this.rail.enabled = true;
		this.cacheTransform = this.transform;
	}
	
	public virtual void OnSpawned ()
	{
		this.Lock();
		this.energyLeft = this.energy;
		this.launching = true;
		this.rail.enabled = true;
	}
	
	public virtual void Lock ()
	{
		this.playerPos = MasterGame.player.transform;
	}
	
	public virtual void FixedUpdate ()
	{
		Vector3 localTargetPos = cacheTransform.InverseTransformPoint(MasterGame.player.transform.position);
		// The local y divided by the distance is the sine of the angle to the target. Clamped to
		// ±0.5 and multiplied by turnRate, it caps each turn at half turnRate degrees; for
		// example, turnRate 10 gives at most 5 degrees per step.
		float angle = localTargetPos.y / localTargetPos.magnitude;
		cacheTransform.Rotate(0, 0, Mathf.Clamp(angle, -0.5f, 0.5f) * turnRate);
		cacheTransform.Translate(speed * Time.deltaTime, 0, 0);
		this.energyLeft -= Time.deltaTime;
		// Energy counts down in seconds; at or below zero the missile explodes as if it had hit
		// something.
		if (this.launching && !(this.energyLeft > 0))
			this.OnCollisionEnter();
	}
	
	public virtual void OnCollisionEnter ()
	{
		this.rail.enabled = false;
		this.launching = false;
		Debug.Log("Missile explodes");
		FXMaster.ShowFX("EXPLOSION", this.transform.position);
		WeaponMaster.weaponPool.Despawn(this.cacheTransform);
	}
}
