/*
 * Holds serializable data for the player's ships and sidekicks, plus static selection indices and
 * ship buying.
 */
using UnityEngine;



[System.Serializable]
public class ShipStats {
	public int shipLevel;
     public int expPoints;
     public float shieldPoints;
     public float maxShield;
     public float shieldRate;
     public float maxExpLevel;
     public int maxWeaponSlots;
     public WeaponStats[] weaponRack;
     public float thrusterPower;
	 
}

[System.Serializable]
public class PlayerShip {
	public string name;
	public string description;
	public ShipStats stats;
	public bool isUnlocked;
	public float price;
	public GameObject gamePrefab;
	public GameObject shopPrefab;
	public GameObject visorPrefab;
}

[System.Serializable]
public class Sidekick {
	public string name;
	public string description;
	public bool isUnlocked;
	public float price;
	public GameObject gamePrefab;
	public GameObject shopPrefab;
	public GameObject visorPrefab;
}


[System.Serializable]
public class CatPlayer : MonoBehaviour {
	[System.NonSerialized]
	public static int currPlayerShip;
	[System.NonSerialized]
	public static int currSidekick;
	[System.NonSerialized]
	public static int selectedShip;
	public PlayerShip[] playerShips;
	public Sidekick[] sidekicks;
	
	public void BuyShip ( int index ){
		// The float price is truncated to long before the purchase, so 99.9 becomes 99.
		CatProfiles.Buy((long)playerShips[index].price);
		// No result from Buy is checked before the ship is unlocked.
		playerShips[index].isUnlocked = true;
	}
}
