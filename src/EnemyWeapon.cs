/*
 * Drives an enemy weapon through the statuses INACTIVE, READY, FIRING and RELOADING. Start holds
 * GUN, LASER_CANNON, ANIMATION_WEAPON and MISSILE weapons inactive for `delay` seconds. On each
 * FixedUpdate, a READY weapon fires by type, mostly through the shared WeaponMaster, and a
 * RELOADING weapon counts time until `reloadTime` passes. Laser and animation weapons stay FIRING
 * until StopLaser or StopAnimationWeapon is called, and missile bursts stay FIRING until their
 * coroutine ends.
 */
using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;
[Serializable]
public class EnemyWeapon : MonoBehaviour
{
	public string weaponName;
	public WEAPON_TYPE weaponType;
	public AudioClip sound;
	public WEAPON_STATUS weaponStatus;
	public float reloadTime;
	public float delay;
	public GameObject laser;
	public Transform missilePrefab;
	public int missileBurst;
	public float missileBurstDelay;
	public string shape;
	public bool usesOrientation;
	public Vector3 direction;
	public float delayBetweenShapes;
	public float scatterBurst;
	public Vector3 scatterDirection;
	/// <summary>
	/// Seconds accumulated while RELOADING. It is reset to 0 when the weapon becomes READY again.
	/// </summary>
	private float cooling;
	private Transform player;
	private Transform cacheTransform;
	private WeaponMaster weaponMaster;
	public AudioSource audioFX;
	
	public virtual void Start ()
	{
		this.cacheTransform = this.transform;
		this.weaponMaster = MasterGame.weaponMaster;
		this.audioFX = MasterGame.audioFX;
		// BURST_GUN, FIXED_GUN and TEMPLATE_GUN get no start delay and begin in whatever status
		// the inspector set.
		WEAPON_TYPE type = this.weaponType;
		if (type == WEAPON_TYPE.GUN) {
			this.StartCoroutine_Auto(this.DelayFire());
		} else if (type == WEAPON_TYPE.LASER_CANNON) {
			this.StartCoroutine_Auto(this.DelayFire());
		} else if (type == WEAPON_TYPE.ANIMATION_WEAPON) {
			this.StartCoroutine_Auto(this.DelayFire());
		} else if (type == WEAPON_TYPE.MISSILE) {
			this.StartCoroutine_Auto(this.DelayFire());
		}
	}
	
	public virtual void FixedUpdate ()
	{
		if (this.weaponStatus == WEAPON_STATUS.READY) {
			WEAPON_TYPE type = this.weaponType;
			if (type == WEAPON_TYPE.GUN) {
				// The status passes through FIRING and goes straight to RELOADING in the same
				// step, because the shot is handed to WeaponMaster without waiting for it.
				this.weaponStatus = WEAPON_STATUS.FIRING;
				this.weaponMaster.FireTurretWeapon(this.weaponName, this.cacheTransform);
				this.weaponStatus = WEAPON_STATUS.RELOADING;
			} else if (type == WEAPON_TYPE.BURST_GUN) {
				this.weaponStatus = WEAPON_STATUS.FIRING;
				// scatterBurst is truncated to an int particle count. With orientation, the local
				// `direction` is turned into world space by this transform and used as the emitter
				// velocity, with scatterDirection as the random velocity.
				if (!this.usesOrientation)
					this.weaponMaster.FireBurstWeapon(this.weaponName, this.cacheTransform, (int) this.scatterBurst);
				else
					this.weaponMaster.FireBurstWeapon(this.weaponName, this.cacheTransform, (int) this.scatterBurst, this.scatterDirection, this.cacheTransform.TransformDirection(this.direction));
				this.weaponStatus = WEAPON_STATUS.RELOADING;
			} else if (type == WEAPON_TYPE.FIXED_GUN) {
				this.weaponStatus = WEAPON_STATUS.FIRING;
				// The burst runs as a coroutine, so the status is already RELOADING while later
				// shots are still emitted. Without orientation, `direction` is used as a world
				// direction.
				if (!this.usesOrientation)
					this.StartCoroutine_Auto(this.weaponMaster.FireFixedWeapon(this.weaponName, this.cacheTransform, this.direction));
				else
					this.StartCoroutine_Auto(this.weaponMaster.FireFixedWeapon(this.weaponName, this.cacheTransform, this.cacheTransform.TransformDirection(this.direction)));
				this.weaponStatus = WEAPON_STATUS.RELOADING;
			} else if (type == WEAPON_TYPE.TEMPLATE_GUN) {
				this.weaponStatus = WEAPON_STATUS.FIRING;
				this.StartCoroutine_Auto(this.weaponMaster.FireTemplateWeapon(this.weaponName, this.cacheTransform, this.shape, this.delayBetweenShapes));
				this.weaponStatus = WEAPON_STATUS.RELOADING;
			} else if (type == WEAPON_TYPE.LASER_CANNON) {
				// FireLaser sets FIRING, so the laser is not restarted on later steps; reloading
				// begins only once StopLaser runs.
				this.FireLaser();
			} else if (type == WEAPON_TYPE.ANIMATION_WEAPON) {
				this.FireAnimationWeapon();
			} else if (type == WEAPON_TYPE.MISSILE) {
				// FireMissile sets FIRING before its first yield, so the next FixedUpdate does not
				// start a second burst.
				this.StartCoroutine_Auto(this.FireMissile());
			}
		} else if (this.weaponStatus == WEAPON_STATUS.RELOADING) {
			// Only READY and RELOADING act; INACTIVE and FIRING do nothing here.
			this.CoolWeapon();
		}
	}
	
	public virtual void FireLaser ()
	{
		this.laser.SetActive(true);
		this.weaponStatus = WEAPON_STATUS.FIRING;
		this.animation.Play();
		this.audioFX.PlayOneShot(this.sound);
	}
	
	public virtual void FireAnimationWeapon ()
	{
		this.weaponStatus = WEAPON_STATUS.FIRING;
		this.animation.Play();
		this.audioFX.PlayOneShot(this.sound);
	}
	
	public virtual void StopLaser ()
	{
		this.animation.Stop();
		this.laser.SetActive(false);
		this.weaponStatus = WEAPON_STATUS.RELOADING;
	}
	
	public virtual void StopAnimationWeapon ()
	{
		this.animation.Stop();
		this.weaponStatus = WEAPON_STATUS.RELOADING;
	}
	
	public virtual IEnumerator FireMissile ()
	{
		int i = 0;
		this.weaponStatus = WEAPON_STATUS.FIRING;
		while (i < this.missileBurst)
		{
			// Uses the static pool set in WeaponMaster.Start, so that Start must have run first.
			WeaponMaster.weaponPool.Spawn(this.missilePrefab, this.cacheTransform.position, this.cacheTransform.rotation);
			this.audioFX.PlayOneShot(this.sound);
			// For example, missileBurst 3 with missileBurstDelay 0.2 spawns three missiles 0.2 s
			// apart, then waits a further 0.2 s after the last one before RELOADING.
			yield return new WaitForSeconds(this.missileBurstDelay);
			i++;
		}
		this.weaponStatus = WEAPON_STATUS.RELOADING;
	}
	
	public virtual IEnumerator DelayFire ()
	{
		this.weaponStatus = WEAPON_STATUS.INACTIVE;
		yield return new WaitForSeconds(this.delay);
		this.weaponStatus = WEAPON_STATUS.READY;
	}
	
	public virtual void CoolWeapon ()
	{
		// This is called from FixedUpdate, where Time.deltaTime gives the fixed step. For example,
		// reloadTime 1 with a 0.02 s step becomes READY after about 50 steps.
		this.cooling += Time.deltaTime;
		if (this.cooling >= this.reloadTime) {
			this.weaponStatus = WEAPON_STATUS.READY;
			// Leftover time beyond reloadTime is discarded, so each reload starts from zero.
			this.cooling = 0;
		}
	}
	
	public virtual void OnDestroy ()
	{
	}
}
