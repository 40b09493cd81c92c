/*
 * Holds weapon data as groups of levels, and tracks which weapons the player owns and equips. The
 * equipped set, the rack, is a static dictionary keyed by "group-level" strings and capped by the
 * current ship's maxWeaponSlots. CatProfiles saves and restores this rack. Buying or upgrading
 * spends creds through CatProfiles.Buy and sets the unlock flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class WeaponStats {
	public string id;
	public string name;
	public string description;
	public Texture2D icon;
	public byte level;
	public WEAPON_TYPE weaponType;
	public float price;
	public float maxAmmo;
	public int burst;
	public float speed;
	public Color color;
	public float reloadTime;
	public int damage;
	public float criticalChance;
		
	public GameObject prefabWeapon;
	public AudioClip sound;
	public Vector3 SpawnOffset;
	public bool isUnlocked;
}

[Serializable]
public class WeaponGroup {
  public WeaponStats[] level;
  public float price;
  public bool isUnlocked;
}

[Serializable]
public class CatWeapons : MonoBehaviour {
	public WeaponGroup[] weaponTemplate;
	public static WeaponGroup[] weapons;
	public static Dictionary<string, WeaponStats> weaponsRack;
	public static WeaponStats sidekickWeapon;
	
	public void InitWeapons () {
		// Assigns the same array reference, so unlock flags set through weapons also change the
		// template objects.
		weapons = weaponTemplate;
	}

  public static void InitWeaponRack () {
    weaponsRack = new Dictionary<string, WeaponStats>();
  }
  /// <summary>
  /// Keeps the first maxWeaponSlots entries in enumeration order and does nothing when the rack
  /// already fits, e.g. four entries with two slots keep two.
  /// </summary>
  public void RefitWeaponRack () {
    int a = 0;
    Dictionary<string, WeaponStats> tempDictionary = new Dictionary<string, WeaponStats>();
    if (weaponsRack.Count>CatProfiles.catPlayer.playerShips[CatPlayer.currPlayerShip].stats.maxWeaponSlots) {
      foreach (KeyValuePair<string, WeaponStats> pair in weaponsRack) {
        if (a < CatProfiles.catPlayer.playerShips[CatPlayer.currPlayerShip].stats.maxWeaponSlots) {
          tempDictionary.Add(pair.Key, pair.Value);
        } else {
          break;
        }
        a++;
      }
      weaponsRack = tempDictionary;
    }
  }
  public bool AddWeapon (int index, int numLevel) {
    // A full rack (maxWeaponSlots entries) refuses the weapon.
    if (weaponsRack.Count < CatProfiles.catPlayer.playerShips[CatPlayer.currPlayerShip].stats.maxWeaponSlots) {
      // Dictionary.Add throws ArgumentException if the same group-level pair is already racked.
      weaponsRack.Add(index+"-"+numLevel, weapons[index].level[numLevel]);
      Debug.Log("WEAPON ADDED IN CATWEAPONS: " +index+" <+>"+numLevel);
      return true;
    } else return false;       
  }
  public void ChangeSidekickWeapon (int index, int numLevel) {
    sidekickWeapon = weapons[index].level[numLevel];
  }
  public void RemoveWeapon (int index, int numLevel) {
    if (weaponsRack.ContainsKey(index+"-"+numLevel)) weaponsRack.Remove(index+"-"+numLevel);
  }
  public void RemoveWeapon (string id) {
    if (weaponsRack.ContainsKey(id)) weaponsRack.Remove(id);
  }
  /// <summary>
  /// Charges the group price, then the price of level 0.
  /// </summary>
  public void BuyWeapon (int index) {
    CatProfiles.Buy((long)weapons[index].price);
    weapons[index].isUnlocked = true;
    UpgradeWeapon(index,0);
  }
  public void UpgradeWeapon (int index, int numLevel) {
    CatProfiles.Buy((long)weapons[index].level[numLevel].price);
    weapons[index].level[numLevel].isUnlocked = true;
  }
  /// <summary>
  /// Finds the highest unlocked level in an unbroken run from level 0, e.g. flags [T,T,F] give 1;
  /// it returns 0 both when only level 0 is unlocked and when none are.
  /// </summary>
  public int GetWeaponMaxAvailableLevel (int index) {
    int b = 0;
    int i = 0;
    for (; b < weapons[index].level.Length; b++) {
      if (weapons[index].level[b].isUnlocked) {
        i = b;
      } else {
        break;
      }
    }
    return i;
  }
  /// <summary>
  /// Returns the first locked level, e.g. [T,T,F] gives 2, or the level count when all are
  /// unlocked.
  /// </summary>
  public int GetWeaponMaxLockedLevel (int index) {
    int i = 0;
    for (; i < weapons[index].level.Length; i++) {
      if (!weapons[index].level[i].isUnlocked) {
        break;
      }
    }
    return i;
  }
}
