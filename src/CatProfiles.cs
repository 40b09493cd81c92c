/*
 * Keeps three save slots in static state and moves them between PlayerPrefs and the live game
 * state held in CatPlayer, CatChapters, CatLevels and CatWeapons. LoadProfiles reads every slot
 * from keys suffixed "-PR" plus the slot index. LoadProfile(index) then pushes one slot into the
 * game. Going the other way, SaveProfile copies the live state into a slot, turns weapons, rack
 * and ships into comma-joined "group-level" strings or indices, and SaveProfiles writes all slots
 * back. The money, score and chapter helpers act only on currProfile, and the sound and
 * sensitivity settings are shared by all slots.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class CatProfiles : MonoBehaviour {
		/// <summary>
		/// Holds three slots once LoadProfiles or InitProfiles has run; it is null before that, so
		/// every method that indexes it depends on one of them running first.
		/// </summary>
		public static Profile[] profiles;
		/// <summary>
		/// Index into profiles used by the money, score and chapter helpers; LoadProfile(index)
		/// sets it.
		/// </summary>
		public static int currProfile;
		public static CatLevels catLevels;
		public static CatWeapons catWeapons;
		/// <summary>
		/// Used for ship lookups in LoadProfile and ConvertShipsUnlocked, so it must be assigned
		/// before either runs.
		/// </summary>
		[NonSerialized] public static CatPlayer catPlayer;
		public static CatChapters catChapters;
		public static bool fxStatus;
		public static bool musicStatus;
		/// <summary>
		/// Plus and Minus keep this within 0.5 to 2; only SaveProfiles writes it to prefs.
		/// </summary>
		public static float sensitivity;

		public static void AddScore (float score) {
			// The sum is truncated to int and clamped to 0..99999999, e.g. 150.7 added to 1000
			// gives 1150; a negative score can lower the total but not below 0.
			profiles[currProfile].mainScore = Mathf.Clamp((int)(score+profiles[currProfile].mainScore),0,99999999);
		}

		/// <summary>
		/// Any mode not listed here returns null.
		/// </summary>
		public static string GetControlSchemeName(CONTROL_MODE control) {
			switch(control) {
				case CONTROL_MODE.CONTROLLER:{
					return "External Controller (BETA)";
				}
				case CONTROL_MODE.JOYSTICK_TOUCH:{
					return "OnScreen Joystick";
				}
				case CONTROL_MODE.RELATIVE_DRAG:{
					return "Relative Drag";
				}
			}
			return null;
		}

		public static int GetChapter () {
			return 	profiles[currProfile].currentChapter;
		}

		/// <summary>
		/// Sets the mode on every slot, not only the current one.
		/// </summary>
		public static void ChangeControlScheme (CONTROL_MODE control) {
			for (int p=0;p<profiles.Length;p++) {
				ChangeControlScheme(control, p);
			}
		}
		public static void ChangeControlScheme (CONTROL_MODE control, int profile) {
			profiles[profile].controlMode = control;
		}
		/// <summary>
		/// Persists at once as the exact strings "TRUE" or "FALSE", which LoadProfiles compares
		/// against.
		/// </summary>
		public static void ChangeFXStatus () {
			fxStatus = !fxStatus;
			if (fxStatus == true) {
				PlayerPrefs.SetString("FX","TRUE");
			} else {
				PlayerPrefs.SetString("FX","FALSE");
			}
		}
		public static void ChangeMusicStatus () {
			musicStatus = !musicStatus;
			if (musicStatus == true) {
				PlayerPrefs.SetString("MUSIC","TRUE");
			} else {
				PlayerPrefs.SetString("MUSIC","FALSE");
			}
		}
		/// <summary>
		/// Moves in steps of 0.1, so 1.95 becomes 2.0 after the clamp; the value is kept in memory
		/// until SaveProfiles runs.
		/// </summary>
		public static void PlusSensitivity () {
			sensitivity = Mathf.Clamp(sensitivity+0.1f, 0.5f, 2f);
		}
		public static void MinusSensitivity () {
			sensitivity = Mathf.Clamp(sensitivity-0.1f, 0.5f, 2f);
		}
		/// <summary>
		/// A cost equal to the balance is allowed; on false the balance is left unchanged.
		/// </summary>
		public static bool Buy (long cost) {
			if (profiles[currProfile].creds>=cost) {
				profiles[currProfile].creds -= cost;
				return true;
			} else {
				return false;
			}
		}
		/// <summary>
		/// The float is added, then truncated and clamped to 0..9999999, e.g. 100 creds plus 2.9
		/// gives 102; negative money deducts but stops at 0.
		/// </summary>
		public static void AddMoney (float money) {
			profiles[currProfile].creds = (long) (profiles[currProfile].creds+money);
			profiles[currProfile].creds = (long) Mathf.Clamp(profiles[currProfile].creds, 0,9999999);
		}
		/// <summary>
		/// Same test as Buy, without spending.
		/// </summary>
		public static bool CheckPrice (long cost) {
			if (cost > profiles[currProfile].creds) return false;
			else return true;
		}
		public static void LoadProfiles () {
			// When the keys are absent, sensitivity defaults to 1.2 and sound and music are on.
			sensitivity = PlayerPrefs.GetFloat("SENS", 1.2f);
			string stored = PlayerPrefs.GetString("FX", "TRUE");
			if (stored == "TRUE") fxStatus = true;
			else fxStatus = false;
			string storedMusic = PlayerPrefs.GetString("MUSIC", "TRUE");
			if (storedMusic == "TRUE") musicStatus = true;
			else musicStatus = false;
			// A slot with no stored name reads as "NEW" and triggers InitProfiles, which replaces
			// the whole profiles array with defaults and saves it.
			profiles = new Profile[3];
			for (int p=0;p<profiles.Length;p++) {
				profiles[p] = new Profile();
				profiles[p].name = PlayerPrefs.GetString("NAME"+"-PR"+p,"NEW");
				if (profiles[p].name == "NEW") {
					InitProfiles();
				} else {
					profiles[p] = new Profile();
					profiles[p].name = PlayerPrefs.GetString("NAME"+"-PR"+p,"NEW");
					profiles[p].selectedShip = PlayerPrefs.GetInt("SS"+"-PR"+p,0);
					profiles[p].controlMode = (CONTROL_MODE)PlayerPrefs.GetInt("CONTROL_MODE"+"-PR"+p,0);
					// The default of -1 matches the chapter InitProfiles gives a new slot.
					profiles[p].currentChapter = PlayerPrefs.GetInt("CC"+"-PR"+p,-1);
					profiles[p].currentStage = PlayerPrefs.GetInt("CS"+"-PR"+p,0);
					profiles[p].currentLevel = PlayerPrefs.GetInt("CL"+"-PR"+p,0);
					// Credits are stored as text and parsed through float, e.g. "250" gives 250.
					profiles[p].creds = (long)float.Parse(PlayerPrefs.GetString("SEED"+"-PR"+p,"0"));
					stored = PlayerPrefs.GetString("UL"+"-PR"+p, string.Empty);
					// An empty stored string splits into one empty entry, which LoadProfile skips.
					profiles[p].unlockedLevels = stored.Split(","[0]);
					stored = PlayerPrefs.GetString("UW"+"-PR"+p, string.Empty);
					profiles[p].unlockedWeapons = stored.Split(","[0]);
					stored = PlayerPrefs.GetString("US"+"-PR"+p, string.Empty);
					profiles[p].unlockedShips = stored.Split(","[0]);
					stored = PlayerPrefs.GetString("WR"+"-PR"+p, string.Empty);
					profiles[p].weaponRack = stored.Split(","[0]);
					print ("PROFILE "+p+"UWeaponrack:"+stored);
					// Empties the live rack; LoadProfile refills it from weaponRack.
					CatWeapons.InitWeaponRack();
				}
			}
		}
		/// <summary>
		/// Writes sensitivity and every slot under keys such as "NAME-PR0"; FX and MUSIC are left
		/// out because the toggles write them.
		/// </summary>
		public static void SaveProfiles () {
			string joined;
			PlayerPrefs.SetFloat("SENS", sensitivity);
			for (int p=0;p<profiles.Length;p++) {
				PlayerPrefs.SetString("NAME"+"-PR"+p, profiles[p].name);
				PlayerPrefs.SetInt("SS"+"-PR"+p, profiles[p].selectedShip);
				PlayerPrefs.SetInt("CONTROL_MODE"+"-PR"+p, (int)profiles[p].controlMode);
				PlayerPrefs.SetInt("CC"+"-PR"+p, profiles[p].currentChapter);
				PlayerPrefs.SetInt("CS"+"-PR"+p, profiles[p].currentStage);
				PlayerPrefs.SetInt("CL"+"-PR"+p, profiles[p].currentLevel);
				PlayerPrefs.SetString("SEED"+"-PR"+p, ""+profiles[p].creds);
				// An empty array joins to an empty string, and a list such as 0-1 and 0-2 becomes
				// "0-1,0-2".
				joined = profiles[p].unlockedLevels.Join(",")+"";
				PlayerPrefs.SetString("UL"+"-PR"+p, joined);

				joined = profiles[p].unlockedWeapons.Join(",")+"";
				PlayerPrefs.SetString("UW"+"-PR"+p, joined);

				joined = profiles[p].unlockedShips.Join(",")+"";
				PlayerPrefs.SetString("US"+"-PR"+p, joined);

				// Each slot's own rack is written; SaveProfile converts the live rack of the current one.
				joined = new UnityScript.Lang.Array((IEnumerable)profiles[p].weaponRack).Join(",")+"";
				print ("PROFILE "+p+" SAVING TO FILE:"+joined);
				PlayerPrefs.SetString("WR"+"-PR"+p, joined);
			}
		}

		public static void LoadProfile () {
			LoadProfile(currProfile);
		}
		/// <summary>
		/// Static positions are set first, then weapons are unlocked, the rack is rebuilt and ships
		/// are unlocked.
		/// </summary>
		public static void LoadProfile (int index) {
			string[] parts;
			currProfile = index;
			// Set before the rack is refilled, because AddWeapon checks this ship's
			// maxWeaponSlots.
			CatPlayer.currPlayerShip = profiles[index].selectedShip;
			CatChapters.currChapter = profiles[index].currentChapter;
			CatLevels.currStage = profiles[index].currentStage;
			CatLevels.currLevel = profiles[index].currentLevel;
			for (int w=0;w< profiles[index].unlockedWeapons.length;w++) {
				string weapon = (string)profiles[index].unlockedWeapons[w];
				parts = weapon.Split("-"[0]);
				// Each entry "w-n" unlocks level n of weapon group w, and the group itself as BuyWeapon
				// did; entries without a "-" fail at parts[1].
				if (parts.Length>0 && parts[0]!=string.Empty) {
					CatWeapons.weapons[int.Parse(parts[0])].level[int.Parse(parts[1])].isUnlocked = true;
					CatWeapons.weapons[int.Parse(parts[0])].isUnlocked = true;
				}
			}
			// The rack is emptied before re-adding, so entries beyond the ship's slot count are
			// refused by AddWeapon.
			CatWeapons.InitWeaponRack();
			for (int w=0;w< profiles[index].weaponRack.Length;w++) {
				string weapon = profiles[index].weaponRack[w];
				parts = weapon.Split("-"[0]);
				// For example "2-1" adds level 1 of group 2 to the rack.
				if (parts.Length>0 && parts[0]!=string.Empty) catWeapons.AddWeapon(int.Parse(parts[0]),int.Parse(parts[1]));
			}
			int ship;
			for (int w=0;w< profiles[index].unlockedShips.length;w++) {
				// An empty entry (an empty stored string) is skipped before the parse.
				if(!object.Equals(profiles[index].unlockedShips[w], string.Empty)) {
					// Entries are ship indices, e.g. "3" unlocks playerShips[3].
					ship = int.Parse(profiles[index].unlockedShips[w]+"");
					catPlayer.playerShips[ship].isUnlocked = true;
				}
			}
		}

		public static void SaveProfile () {
			SaveProfile(currProfile);
		}
		public static void SaveProfile (int index) {
			// The slot name becomes the save time, so LoadProfiles no longer reads this slot as
			// "NEW".
			profiles[index].name = DateTime.Now.ToString("hh:mm (dd/MM/yy)");
			profiles[index].selectedShip = CatPlayer.currPlayerShip;
			profiles[index].currentChapter = CatChapters.currChapter;
			profiles[index].currentStage = CatLevels.currStage;
			profiles[index].currentLevel = CatLevels.currLevel;
			// Unlocked levels are not converted here; ConvertLevelCompleted handles them
			// separately.
			ConvertWeaponsUnlocked(index);
			ConvertWeaponsRack(index);
			ConvertShipsUnlocked(index);
			SaveProfiles();
		}

		/// <summary>
		/// Each slot gets 100 creds, joystick touch, a rack of "0-0" and chapter -1. Its unlocked
		/// weapons and ships are copied from whatever is unlocked live at that moment.
		/// </summary>
		public static void InitProfiles () {
			PlayerPrefs.SetString("FX","TRUE");
			PlayerPrefs.SetString("MUSIC","TRUE");
			profiles = new Profile[3];
			for (int p = 0; p < profiles.Length; p++) {
				print("INIT PROFILE"+p);
				profiles[p] = new Profile();
				profiles[p].name = "NEW PROFILE "+p;
				profiles[p].selectedShip = 0;
				profiles[p].creds = 100;
				profiles[p].controlMode = CONTROL_MODE.JOYSTICK_TOUCH;
				profiles[p].unlockedLevels = new UnityScript.Lang.Array();
				profiles[p].unlockedWeapons = new UnityScript.Lang.Array();
				profiles[p].unlockedShips = new UnityScript.Lang.Array();
				profiles[p].weaponRack = new string[1];
				profiles[p].weaponRack[0] = "0-0";
				CatWeapons.InitWeaponRack();
				catWeapons.AddWeapon(0,0);
				profiles[p].currentChapter = -1;
				ConvertWeaponsUnlocked(p);
				ConvertShipsUnlocked(p);
			}
			SaveProfiles();
		}
		public static void ResetPreferences () {
			// Also clears keys used by other components, such as "PT" and "VOLUMEN".
			PlayerPrefs.DeleteAll();
		}
		public static void ConvertLevelCompleted() {
			ConvertLevelCompleted(currProfile);
		}
		/// <summary>
		/// Rebuilds the list as "group-level" strings for every unlocked level in levelTree.
		/// </summary>
		public static void ConvertLevelCompleted (int index) {
			profiles[index].unlockedLevels = new UnityScript.Lang.Array();
			for (int g = 0; g < CatLevels.levelTree.Length; g++) {
				for (int l = 0; l < CatLevels.levelTree[g].levels.Length; l++) {
					if (CatLevels.levelTree[g].levels[l].isUnlocked) profiles[index].unlockedLevels.Add(g+"-"+l);
				}
			}
		}
		public static void ConvertWeaponsUnlocked (int index) {
			profiles[index].unlockedWeapons = new UnityScript.Lang.Array();
			for (int w = 0; w < CatWeapons.weapons.Length; w++) {
				for (int n = 0; n < CatWeapons.weapons[w].level.Length; n++) {
					if (CatWeapons.weapons[w].level[n].isUnlocked) profiles[index].unlockedWeapons.Add(w+"-"+n);
				}
			}
		}
		/// <summary>
		/// Copies the live rack keys into a fresh array, e.g. a rack holding "0-0" and "2-1"
		/// becomes ["0-0","2-1"].
		/// </summary>
		public static void ConvertWeaponsRack (int index) {
			int a = 0;
			profiles[index].weaponRack = new string[CatWeapons.weaponsRack.Count];
			foreach (string key in CatWeapons.weaponsRack.Keys) {
				profiles[index].weaponRack[a] = key;
				a++;
			}
		}
		public static void ConvertShipsUnlocked (int index) {
			profiles[index].unlockedShips = new UnityScript.Lang.Array();
			for (int g = 0; g < catPlayer.playerShips.Length; g++) {
				// Stores ship indices as ints; SaveProfiles joins them and LoadProfile parses them
				// back.
				if (catPlayer.playerShips[g].isUnlocked) profiles[index].unlockedShips.Add(g);
			}
		}
		
}
