/*
 * Makes a sidekick that trails the player. Every few physics steps it samples the player's
 * position, and in between it eases toward the last sample. It fires its own weapon whenever the
 * ship sets satelliteFire. Start finds the Player-tagged object, selects the sidekick weapon
 * through catWeapons and spawns it as a child sharing the ship's AudioSource.
 */
using UnityEngine;

[System.Serializable] public class Satellite : MonoBehaviour {
	public Transform playerPos;
	public Vector3 playerLastPosition;
	public NaveJugador playerShip;
	
	public CatWeapons catWeapons;
	public PlayerWeapon weapon;
	
	private int skipFrames;
	private int frameLapse = 3; //cada 3 frames guarda la posicion
	
	private Transform cacheTransform; //trasform: position, rotate y scale
	
	public void Start () {
		GameObject go;
		GameObject weaponObject;

		cacheTransform = transform;
				
		go = GameObject.FindWithTag("Player");

		playerPos = go.transform;
		playerShip = go.GetComponent(typeof(NaveJugador)) as NaveJugador;
		
		catWeapons.ChangeSidekickWeapon(0, 0);

        weaponObject = Instantiate(CatWeapons.sidekickWeapon.prefabWeapon, transform.position + CatWeapons.sidekickWeapon.SpawnOffset, Quaternion.Euler(0, 90, 0)) as GameObject;

        weaponObject.transform.parent = transform;

        weapon = weaponObject.GetComponent(typeof(PlayerWeapon)) as PlayerWeapon;
        weapon.audioFX = playerShip.audio;
		weapon.weaponStats = CatWeapons.sidekickWeapon;

		weapon.InitWeapon();
	}
	
	public void FixedUpdate () {
		
		//smooth movement to last pos
		cacheTransform.position = Vector3.Slerp(cacheTransform.position, playerLastPosition, 0.1f);
		
		// With frameLapse 3 the counter runs 0, 1, 2, 3, so a new sample is taken every fourth
		// step.
		if(skipFrames >= frameLapse) {
			if(playerPos != null)
				playerLastPosition = playerPos.position;
				
			skipFrames = 0;
		} else
			skipFrames++;
		
		if(playerShip.satelliteFire == true)
			weapon.Fire();			
	}
	
	public void AmmoRefill() {
		weapon.ammo = (int)(weapon.ammo + weapon.weaponStats.maxAmmo * 0.3f);
		weapon.ammo = (int)Mathf.Clamp(weapon.ammo, 0, weapon.weaponStats.maxAmmo);
		if(weapon.weaponStatus == WEAPON_STATUS.INACTIVE && weapon.ammo > 0) weapon.weaponStatus = WEAPON_STATUS.READY;
	}
}
