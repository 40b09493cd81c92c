/*
 * Runs the player ship. Start builds one weapon per entry of the static weapon catalog. Update
 * fires the current weapon while autofire is on, mirrors that into satelliteFire for the
 * satellite, and regenerates the shield. Collisions and particle hits subtract shield points, and
 * a negative shield destroys both ship and satellite. Bonus-tagged objects instead refill ammo or
 * add money according to their name, and hits and pickups are logged as analytics events.
 */
using UnityEngine;

[System.Serializable] public class NaveJugador : MonoBehaviour {
	public CatWeapons catWeapons;
	public ShipStats stats;
	
	public GameObject explosionFX;
	public LayerMask layerMaskEnemigo;
	
	public PlayerWeapon[] weaponRack;
	public int indexWeapon;
	public PlayerWeapon currentWeapon;
	
	public MasterGame masterGame;
	
	public bool autofire;
	
	public bool satelliteFire; //satelite se dispara tras pulsar fuego
	
	public Satellite satellite;
	
	public Animation shieldAnim;
	
	public bool isControllable;
	
	public Transform cacheTransform; //trasform: position, rotate y scale
	
	public void Start () {
		cacheTransform = transform;

		InitWeapons();
		
		if(weaponRack.Length > 0)
			currentWeapon = weaponRack[0];
		else
			autofire = false;
			
		// Autofire starts off whatever the rack holds, and with an empty rack currentWeapon stays
		// unset.
		autofire = false;
	}

	public void Update () {
		// satelliteFire is updated only while the ship is controllable, so otherwise it keeps its
		// last value.
		if(isControllable == true)
			if(autofire == true) {
				currentWeapon.Fire();
				satelliteFire = true;
			}
			else
				satelliteFire = false;
		
		ShieldRegen();
	}

	public void InitWeapons() {
        GameObject weaponObject;
        PlayerWeapon weapon;
        int i = 0; //for WeaponsRack

        if(CatWeapons.weaponsRack != null) //si hay algo en el Hash
        {
	        // The rack is sized to the catalog and filled in the order weaponsRack.Values
	        // enumerates, so index 0 is whichever weapon comes first there.
	        weaponRack = new PlayerWeapon[CatWeapons.weaponsRack.Count];
	        
	        foreach(WeaponStats _weaponStats in CatWeapons.weaponsRack.Values)
	        {
		        // Each weapon spawns at the ship plus its SpawnOffset, turned 90 degrees about Y.
		        // It is parented to the ship so it follows it, and it shares the ship's
		        // AudioSource.
		        weaponObject = Instantiate(_weaponStats.prefabWeapon, transform.position + _weaponStats.SpawnOffset, Quaternion.Euler(0, 90, 0)) as GameObject;

		        weaponObject.transform.parent = transform;

		        weapon = weaponObject.GetComponent(typeof(PlayerWeapon)) as PlayerWeapon;
		        weapon.audioFX = audio;
				weapon.weaponStats = _weaponStats;

		        weapon.InitWeapon();

				weaponRack[i] = weapon;
				
				i++;
			}
		}
		
		masterGame.ChangeWeaponButton();
	}
	
	/// <summary>
	/// A particle hit costs 1 shield point, a first contact 3, and each physics step of continued
	/// contact 2.
	/// </summary>
	public void OnParticleCollision() {
		if(isControllable == false) return;
		Debug.Log("YOU GOT HIT");		
		Hit(1);
		
		GA.API.Design.NewEvent("Player_hit", cacheTransform.position.x, cacheTransform.position.y, cacheTransform.position.z);
	}
	
	public void OnCollisionEnter(Collision other) {
		// Bonus objects are recognised by tag and dispatched by object name, which bonusItem sets
		// to ammo, money or level.
		if(other.gameObject.tag == "bonus") {
			GetBonus(other.gameObject.name);
		} else if(isControllable == true) {
			Debug.Log("YOU GOT HIT");
			Hit(3);
			GA.API.Design.NewEvent("Player_Collision", cacheTransform.position.x, cacheTransform.position.y, cacheTransform.position.z);
		}
	}

	public void OnCollisionStay(Collision other) {
		// Bonus contacts are excluded here as well, so resting on a pickup never drains the
		// shield.
		if(other.gameObject.tag != "bonus" && isControllable == true) {
			Debug.Log("CHAIN HIT!");
			Hit(2);
			GA.API.Design.NewEvent("Player_Collision", cacheTransform.position.x, cacheTransform.position.y, cacheTransform.position.z);
		}
	}
	
	public void ChangeWeapon() {
		// The pre-increment followed by modulo wraps the index: with 3 weapons, index 2 becomes 0.
		indexWeapon = ++indexWeapon % weaponRack.Length;
		
		currentWeapon = weaponRack[indexWeapon];
	}
	
	public void Hit(float damage) {
		stats.shieldPoints -= damage;
		
		Debug.Log("HIT! Shield:" + stats.shieldPoints);
		
		// Death needs the shield below 0, so exactly 0 survives: 3 points hit for 3 leaves 0 and
		// only plays the shield animation.
		if (stats.shieldPoints < 0)
			Die();
		else
			shieldAnim.Play();
	}
	
	public void ShieldRegen() {
		// The check runs before the add, so the shield can pass maxShield by one frame's gain:
		// 9.95 of 10 at rate 5 and deltaTime 0.02 becomes 10.05.
		if(stats.shieldPoints < stats.maxShield)
			stats.shieldPoints += stats.shieldRate * Time.deltaTime;
	}
	
	public void Die() {
		GA.API.Design.NewEvent("Player_Death", cacheTransform.position.x, cacheTransform.position.y, cacheTransform.position.z);
	
		FXMaster.ShowFX("EXPLOSION_PLAYER", transform.position);
		
		masterGame.GameOver(0);
		
		Destroy(satellite.gameObject);
		Destroy(gameObject);
	}
	
	public void GetBonus(string bonusName) {
		// A name without a case here, such as level, has no effect.
		switch(bonusName) {
			case "ammo": 
				AmmoRefill();
				GA.API.Design.NewEvent("Player_Get_Bonus_ammo", cacheTransform.position.x, cacheTransform.position.y, cacheTransform.position.z);
				break;
			case "money": 
				GA.API.Design.NewEvent("Player_Get_Bonus_money", cacheTransform.position.x, cacheTransform.position.y, cacheTransform.position.z);
				BonusMoney();
				break;
		}
	}
	
	public void AmmoRefill() {
		for(int i = 0; i < weaponRack.Length; i++) {
			// Each weapon gains 30% of its maxAmmo, truncated, then the total is capped: maxAmmo
			// 50 with 40 left gives 40 + 15 = 55, clamped to 50.
			weaponRack[i].ammo = (int)(weaponRack[i].ammo + weaponRack[i].weaponStats.maxAmmo * 0.3f);
			weaponRack[i].ammo = (int)Mathf.Clamp(weaponRack[i].ammo, 0, weaponRack[i].weaponStats.maxAmmo);
			// A weapon that CheckAmmo disabled fires again once it has ammo.
			if(weaponRack[i].weaponStatus == WEAPON_STATUS.INACTIVE && weaponRack[i].ammo > 0) weaponRack[i].weaponStatus = WEAPON_STATUS.READY;
		}
		
		satellite.AmmoRefill();
	}
	
	public void BonusMoney() {
		CatProfiles.AddMoney(100);
	}
}
