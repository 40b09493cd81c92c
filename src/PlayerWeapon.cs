/*
 * Player weapon with an ammo count and a status. InitWeapon pushes the WeaponStats speed, damage
 * and critical chance into the emitters and fills the ammo. Fire dispatches on weapon type: guns
 * go to RELOADING until Update has counted reloadTime, while lasers stay FIRING until StopLaser.
 * Running out of ammo sets INACTIVE.
 */
using System;
using UnityEngine;
[Serializable]
public class PlayerWeapon : MonoBehaviour
{
	public int ammo;
	public WeaponStats weaponStats;
	public WEAPON_STATUS weaponStatus;
	public ParticleEmitter[] particleArray;
	public GameObject laser;
	public float reloadingTime;
	public AudioSource audioFX;
	
	public virtual void InitWeapon ()
	{
		this.SetWeapons();
		this.ammo = ((int) this.weaponStats.maxAmmo);
	}
	
	public virtual void Update ()
	{
		if (this.weaponStatus == WEAPON_STATUS.RELOADING) {
			this.reloadingTime += Time.deltaTime;
			if (this.reloadingTime >= this.weaponStats.reloadTime) {
				this.weaponStatus = WEAPON_STATUS.READY;
				this.reloadingTime = 0;
			}
		}
	}
	
	public virtual void Fire ()
	{
		WEAPON_TYPE type = this.weaponStats.weaponType;
		// FireGun does its own READY check; LASER_CANNON needs READY and ammo above 0 here.
		if (type == WEAPON_TYPE.GUN) {
			this.FireGun();
		} else if (type == WEAPON_TYPE.LASER_CANNON && this.weaponStatus == WEAPON_STATUS.READY && this.ammo > 0) {
			this.FireLaser();
		}
	}
	
	public virtual void FireGun ()
	{
		if (this.weaponStatus == WEAPON_STATUS.READY) {
			int i = 0;
			// Each emitter fires `burst` particles and costs `burst` ammo. For example, two
			// emitters with burst 3 use 6 ammo per shot.
			while (i < this.particleArray.Length)
			{
				this.particleArray[i].Emit(this.weaponStats.burst);
				this.ammo -= this.weaponStats.burst;
				this.audioFX.PlayOneShot(this.weaponStats.sound);
				this.weaponStatus = WEAPON_STATUS.RELOADING;
				this.CheckAmmo();
				i++;
			}
		}
	}
	
	public virtual void FireLaser ()
	{
		this.animation.Play();
		this.laser.SetActive(true);
		this.ammo -= this.weaponStats.burst;
		this.weaponStatus = WEAPON_STATUS.FIRING;
		this.CheckAmmo();
		this.audioFX.PlayOneShot(this.weaponStats.sound);
	}
	
	public virtual void StopLaser ()
	{
		this.animation.Stop();
		this.laser.SetActive(false);
		this.weaponStatus = WEAPON_STATUS.RELOADING;
	}
	
	/// <summary>
	/// Clamps negative ammo to 0 and disables the weapon; it never becomes READY again through
	/// Update, only through an ammo refill.
	/// </summary>
	public virtual void CheckAmmo ()
	{
		if (!(this.ammo > 0)) {
			this.ammo = 0;
			this.weaponStatus = WEAPON_STATUS.INACTIVE;
		}
	}
	
	public virtual void SetWeapons ()
	{
		int i = 0;
		while (i < this.particleArray.Length)
		{
			Vector3 velocity = this.particleArray[i].localVelocity;
			// Sets each emitter's forward local velocity to the weapon speed.
			velocity.z = this.weaponStats.speed;
			this.particleArray[i].localVelocity = velocity;
			// Prefixes each emitter object's name with damage and critical chance, for example
			// "10-5-Bullet". Each call adds another prefix.
			this.particleArray[i].gameObject.name = this.weaponStats.damage + "-" + this.weaponStats.criticalChance + "-" + this.particleArray[i].gameObject.name;
			i++;
		}
	}
}
