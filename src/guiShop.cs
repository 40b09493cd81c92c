/*
 * Drives a shop screen with three modes, sending named button presses through ButtonPress to Next,
 * Prev, Buy and Refit, which each act on the current mode. Ship mode browses catPlayer.playerShips
 * by selectedShip, buying a ship or making it the current one. Weapon mode browses the static
 * CatWeapons.weapons by weaponIndex and weaponLevel, shows a firing preview in front of the
 * current ship's visor model, and mounts, unmounts or upgrades entries in the shared
 * CatWeapons.weaponsRack. After each rack change LoadWeaponRack redraws the rack icons and records
 * which id each icon shows. Start must run first, because it sets the focused button and caches
 * the empty-slot texture.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class guiShop: MonoBehaviour
{
    #region VARIABLES DE INSPECTOR
    public CatPlayer catPlayer;
    public CatWeapons catWeapons;
    public AudioClip sndClick;
    /// <summary>
    /// Decides what Next, Prev, Buy and Refit act on, and whether FixedUpdate fires the preview
    /// weapon.
    /// </summary>
    public MODE_SHOP mode = MODE_SHOP.SHIP;

    public Typewriter txtName;
    public Typewriter txtDescription;

    public Renderer guiIconWindow;

    public ProgressBar3D pbSpeed;
    public ProgressBar3D pbShieldStr;
    public ProgressBar3D pbShieldRegen;
    public ProgressBar3D pbWeapons;
    public TextMesh lblLevel;

    public GameObject guiNotEnoughMoney;
    public GameObject guiNotRoom;
    public TextMesh txtCreds;

    public Transform shipSpawnPoint;
    public Transform visorSpawnPoint;

    public GameObject weaponSelection;
    public GameObject shipSelection;
    public GameObject sidekickSelection;

    public GameObject lockedIcon;
    public Renderer[] weaponRackIcons;
    /// <summary>
    /// Runs parallel to weaponRackIcons and is rebuilt by LoadWeaponRack; a slot with no weapon
    /// holds "NO_WEAPON".
    /// </summary>
    public String[] weaponRackIconsID;

    public ButtonTint weaponButton;
    public ButtonTint shipButton;
    public ButtonTint sidekickButton;

    /// <summary>
    /// ChangeFocusButton clears this button's focus before replacing it, so it must not be null
    /// when that method runs.
    /// </summary>
    protected ButtonTint focusedButton;

    public GameObject btnRefit;
    public TextMesh txtBuyUpgrade;
    public GameObject btnBuy;

    public TextMesh btnSelectRemove;

    public TextMesh txtPrice;
    public GameObject lblCr;
    public TextMesh lblPrice;


    #endregion

    #region VARIABLES PRIVADAS
    protected GameObject ship;
    protected GameObject shipVisor;
    protected GameObject weapon;
    protected GameObject weaponVisor;

    /// <summary>
    /// weaponIndex picks the entry in CatWeapons.weapons, and weaponLevel picks the level of that
    /// weapon now on screen.
    /// </summary>
    protected int weaponIndex = 0;
    protected int weaponLevel = 0;
    /// <summary>
    /// The browsed ship, which can differ from CatPlayer.currPlayerShip, the ship in use, until
    /// SelectShip copies it across.
    /// </summary>
    protected int selectedShip = 0;

    protected PlayerWeapon currentWeapon;
    /// <summary>
    /// The slot-0 texture as it was before any weapon icon was drawn over it; empty slots are reset
    /// to it.
    /// </summary>
    protected Texture emptyRackTexture;

    MusicManager musicManager;

    #endregion

    public virtual void Start ()
    {
        GameObject tmpMusic = GameObject.FindWithTag("music");
        if(tmpMusic != null)
        {
            musicManager = tmpMusic.GetComponent(typeof(MusicManager)) as MusicManager;
            musicManager.ChangeSong(SONGS.MENU);
        }

        // Set first, so that the ChangeFocusButton call below has a previous button to clear.
        focusedButton = shipButton;

        mode = MODE_SHOP.SHIP;
        ChangeFocusButton(shipButton);

        // Browsing starts at the ship stored in the current profile.
        selectedShip = CatProfiles.profiles[CatProfiles.currProfile].selectedShip;
        LoadShip();
        // Read before LoadWeaponRack, which may overwrite slot 0's texture with a weapon icon.
        emptyRackTexture = weaponRackIcons[0].material.mainTexture;
        LoadWeaponRack();
    }

    public virtual void FixedUpdate()
    {
        // currentWeapon is assigned by LoadWeapon, which the weapons-mode entry and browsing paths
        // call, so the preview fires on every physics step while that mode is shown.
        if(mode==MODE_SHOP.WEAPONS)
            currentWeapon.Fire();
    }

    public virtual void Update ()
    {
        // Escape is handled exactly like the back button.
        if(Input.GetKeyDown(KeyCode.Escape))
            ButtonPress("btnBack");
    }

    public virtual void OnGUI()
    {
        // The credit count is rewritten on every GUI event, so purchases show up without an
        // explicit refresh.
        txtCreds.text = ""+CatProfiles.profiles[CatProfiles.currProfile].creds;
    }

    public virtual void ButtonPress(String nombre)
    {
        // Buttons are identified by name; a name not listed here does nothing.
        switch(nombre)
        {
            case "btnLevel":
                audio.PlayOneShot(sndClick);
                // The profile is saved before the scene changes.
                CatProfiles.SaveProfile();
                LoadBackgroundShip();
                SceneManager.ChangeScene(SCENES.LEVEL);
                break;
            case "btnShip":
                mode = MODE_SHOP.SHIP;
                audio.PlayOneShot(sndClick);
                ChangeFocusButton(shipButton);
                // Ship mode hides the weapon panel, the icon window and the sidekick panel.
                weaponSelection.SetActive(false);
                guiIconWindow.enabled = false;
                sidekickSelection.SetActive(false);
                LoadShip();
                break;
            case "btnWeapons":
                mode = MODE_SHOP.WEAPONS;
                audio.PlayOneShot(sndClick);
                ChangeFocusButton(weaponButton);
                weaponSelection.SetActive(true);
                guiIconWindow.enabled = true;
                sidekickSelection.SetActive(false);
                // The preview ship becomes the one in use rather than the browsed one, since
                // weapons are fitted to the current ship.
                LoadBackgroundShip();
                // Entering weapon mode keeps the previous weaponIndex and opens at that weapon's
                // highest available level.
                LoadWeapon(catWeapons.GetWeaponMaxAvailableLevel(weaponIndex));
                break;
            case "btnSidekick":
                mode = MODE_SHOP.SIDEKICKS;
                audio.PlayOneShot(sndClick);
                ChangeFocusButton(sidekickButton);
                weaponSelection.SetActive(false);
                guiIconWindow.enabled = false;
                LoadBackgroundShip();
                sidekickSelection.SetActive(true);
                LoadSidekick();
                break;
            case "btnNext":
                audio.PlayOneShot(sndClick);
                Next();
                break;
            case "btnBuy":
                audio.PlayOneShot(sndClick);
                // The coroutine runs synchronously up to its first yield, and the purchase
                // branches contain no yield, so a purchase is already made when SaveProfile runs.
                StartCoroutine_Auto(Buy());
                CatProfiles.SaveProfile();
                break;
            case "btnRefit":
                audio.PlayOneShot(sndClick);
                Refit();
                CatProfiles.SaveProfile();
                break;
            case "btnPrev":
                audio.PlayOneShot(sndClick);
                Prev();
                break;
            case "GUIWeaponRack0":
                audio.PlayOneShot(sndClick);
                // Each rack button unmounts whatever id its slot showed, then redraws the weapon
                // panel so its MOUNT/UNMOUNT label matches the rack.
                RemoveWeapon(weaponRackIconsID[0]);
                if(mode==MODE_SHOP.WEAPONS)
                    LoadWeapon(weaponLevel);
                break;
            case "GUIWeaponRack1":
                audio.PlayOneShot(sndClick);
                RemoveWeapon(weaponRackIconsID[1]);
                if(mode==MODE_SHOP.WEAPONS)
                    LoadWeapon(weaponLevel);
                break;
            case "GUIWeaponRack2":
                audio.PlayOneShot(sndClick);
                RemoveWeapon(weaponRackIconsID[2]);
                if(mode==MODE_SHOP.WEAPONS)
                    LoadWeapon(weaponLevel);
                break;
            case "btnBack":
                audio.PlayOneShot(sndClick);
                CatProfiles.SaveProfile();
                LoadBackgroundShip();
                SceneManager.ChangeScene(SCENES.MENU);
                break;
        }
    }

    public virtual void Next()
    {
        switch(mode)
        {
            case MODE_SHOP.SHIP:
                // The rack is redrawn here because the rack slot display depends on the ship in
                // use.
                NextShip();
                LoadShip();
                LoadWeaponRack();
                break;
            case MODE_SHOP.WEAPONS:
                NextWeapon();
                LoadWeapon(catWeapons.GetWeaponMaxAvailableLevel(weaponIndex));
                break;
            case MODE_SHOP.SIDEKICKS:
                // Sidekick browsing only reloads the same sidekick, since nothing here changes
                // CatPlayer.currSidekick.
                LoadSidekick();
                break;
        }
    }

    public virtual void Prev()
    {
        switch(mode)
        {
            case MODE_SHOP.SHIP:
                PrevShip();
                LoadShip();
                break;
            case MODE_SHOP.WEAPONS:
                PrevWeapon();
                LoadWeapon(catWeapons.GetWeaponMaxAvailableLevel(weaponIndex));
                break;
            case MODE_SHOP.SIDEKICKS:
                LoadSidekick();
                break;
        }
    }


    public virtual IEnumerator Buy()
    {
        
        switch(mode)
        {
            case MODE_SHOP.SHIP:
                // A ship purchase goes ahead only when CheckPrice accepts its price. Once bought,
                // the ship also becomes the current one.
                if(CatProfiles.CheckPrice((long)catPlayer.playerShips[selectedShip].price))
                {
                    catPlayer.BuyShip(selectedShip);
                    SelectShip();
                    LoadShip();
                    LoadWeaponRack();
                }
                else
                {
                    // When the price is refused, the warning shows for two seconds and then hides
                    // again.
                    guiNotEnoughMoney.SetActive(true);
                    yield return new WaitForSeconds(2.0f);
                    guiNotEnoughMoney.SetActive(false);
                }
                break;
            case MODE_SHOP.WEAPONS:
                int upgradableLevel;
                upgradableLevel = catWeapons.GetWeaponMaxLockedLevel(weaponIndex);
                // A locked weapon is bought as a whole and then fitted at the level on screen.
                if(!CatWeapons.weapons[weaponIndex].isUnlocked)
                {
                    if(CatProfiles.CheckPrice((long)CatWeapons.weapons[weaponIndex].price))
                    {
                        catWeapons.BuyWeapon(weaponIndex);
                        FitWeapon();
                        LoadWeapon(weaponLevel);
                    }
                    else
                    {
                        guiNotEnoughMoney.SetActive(true);
                        yield return new WaitForSeconds(2.0f);
                        guiNotEnoughMoney.SetActive(false);
                    }
                }
                else if(upgradableLevel<CatWeapons.weapons[weaponIndex].level.Length)
                {
                    if(CatProfiles.CheckPrice((long)CatWeapons.weapons[weaponIndex].level[upgradableLevel].price))
                    {
                        // UpgradeWeapon only logs its argument and works out the target level
                        // itself.
                        UpgradeWeapon(weaponLevel);
                        LoadWeapon(catWeapons.GetWeaponMaxAvailableLevel(weaponIndex));
                    }
                    else
                    {
                        guiNotEnoughMoney.SetActive(true);
                        yield return new WaitForSeconds(2.0f);
                        guiNotEnoughMoney.SetActive(false);
                    }
                }
                break;
            case MODE_SHOP.SIDEKICKS:
                LoadSidekick();
                break;
        }
    }

    public virtual void Refit()
    {
        switch(mode)
        {
            case MODE_SHOP.SHIP:
                Debug.Log("REFITTING SHIP... from: "+CatPlayer.currPlayerShip+" to "+selectedShip);
                SelectShip();
                LoadShip();
                LoadWeaponRack();
                break;
            case MODE_SHOP.WEAPONS:
                // Refit toggles the level on screen: if its id is in the rack, it is unmounted.
                if (CatWeapons.weaponsRack.ContainsKey(CatWeapons.weapons[weaponIndex].level[weaponLevel].id))
                {
                    Debug.Log("UNMOUNT WEAPON: "+ weaponIndex + " <+>"+weaponLevel);
                    RemoveWeapon();
                    LoadWeapon(catWeapons.GetWeaponMaxAvailableLevel(weaponIndex));
                    break;
                }
                else
                {
                    RemoveWeapon();
                    // Otherwise the weapon's highest available level is mounted, whatever level is
                    // on screen. For example, if level 0 is shown and level 2 is available, level
                    // 2 is fitted.
                    StartCoroutine_Auto(FitWeapon(catWeapons.GetWeaponMaxAvailableLevel(weaponIndex)));
                    LoadWeapon(catWeapons.GetWeaponMaxAvailableLevel(weaponIndex));
                    break;
                }
            case MODE_SHOP.SIDEKICKS:
                LoadSidekick();
                break;
        }
    }

    #region SHIP MANAGEMENT
    public virtual void LoadBackgroundShip()
    {
        if(ship!=null)
            Destroy(ship);
        // Shows the ship in use, replacing whatever model currently sits in the ship slot,
        // including a sidekick or a browsed ship.
        ship = Instantiate(catPlayer.playerShips[CatPlayer.currPlayerShip].shopPrefab,shipSpawnPoint.position,shipSpawnPoint.rotation) as GameObject;
    }
    public virtual void LoadShip()
    {
        if(ship!=null)
            Destroy(ship);
        ship = Instantiate(catPlayer.playerShips[selectedShip].shopPrefab,shipSpawnPoint.position,shipSpawnPoint.rotation) as GameObject;

        txtName.PrintText(catPlayer.playerShips[selectedShip].name);
        txtDescription.PrintText(catPlayer.playerShips[selectedShip].description);

        guiIconWindow.enabled = false;

        // A locked ship shows the buy button, the lock icon and its price.
        if(!catPlayer.playerShips[selectedShip].isUnlocked)
        {
            btnBuy.SetActive(true);
            btnRefit.SetActive(false);
            lockedIcon.SetActive(true);
            lblPrice.gameObject.SetActive(true);
            txtPrice.text = catPlayer.playerShips[selectedShip].price+"";
            lblCr.SetActive(true);
        }
        else
        {
            // For an unlocked ship, SELECT appears only when it is not already the ship in use.
            if(CatPlayer.currPlayerShip!=selectedShip)
            {
                btnRefit.SetActive(true);
                btnSelectRemove.text = "SELECT";
            }
            else
                btnRefit.SetActive(false);

            lockedIcon.SetActive(false);
            btnBuy.SetActive(false);
            lblPrice.gameObject.SetActive(false);
            txtPrice.text = string.Empty;
            lblCr.SetActive(false);
        }

        // Maps thrusterPower onto the bar: 1.5 gives 0 and 3.0 gives (3.0 − 1.5) × 3 / 4.5 = 1.
        pbSpeed.SetValue((catPlayer.playerShips[selectedShip].stats.thrusterPower-1.5f)*3/4.5f);
        pbShieldStr.SetValue(catPlayer.playerShips[selectedShip].stats.shieldPoints/6);
        // A shieldRate of 0.05 fills half the bar.
        pbShieldRegen.SetValue(catPlayer.playerShips[selectedShip].stats.shieldRate/0.1f);
        // The cast keeps the division fractional, so 3 slots give 0.6 instead of 0.
        pbWeapons.SetValue((float)catPlayer.playerShips[selectedShip].stats.maxWeaponSlots/5);
        lblLevel.text = "LEVEL: "+(catPlayer.playerShips[selectedShip].stats.shipLevel);
    }

    #endregion


    #region WEAPON MANAGEMENT

    public virtual void LoadWeapon(int numLevel)
    {
        // The level on screen is the one Refit, FitWeapon, the rack buttons and Prev act on.
        weaponLevel = numLevel;
        // The visor model is respawned on every weapon change, so it always matches the ship in
        // use.
        LoadShipVisor();
        if(weapon!=null)
            Destroy(weapon);
        
        // The preview uses a fixed 90-degree Y rotation instead of the spawn point's rotation.
        weapon = Instantiate(CatWeapons.weapons[weaponIndex].level[numLevel].prefabWeapon,visorSpawnPoint.position,Quaternion.Euler(0,90,0)) as GameObject;
        currentWeapon = weapon.GetComponent(typeof(PlayerWeapon)) as PlayerWeapon;
        // The preview plays through this object's audio source and gets the stats of the chosen
        // level before InitWeapon is called.
        currentWeapon.audioFX = audio;
        currentWeapon.weaponStats = CatWeapons.weapons[weaponIndex].level[numLevel];
        currentWeapon.InitWeapon();
        currentWeapon.ammo = 99999;

        txtName.PrintText(CatWeapons.weapons[weaponIndex].level[numLevel].name);
        txtDescription.PrintText(CatWeapons.weapons[weaponIndex].level[numLevel].description);

        guiIconWindow.enabled = true;
        guiIconWindow.material.mainTexture = CatWeapons.weapons[weaponIndex].level[numLevel].icon;

        // A locked weapon offers Buy at the weapon's own price, not a level price.
        if(!CatWeapons.weapons[weaponIndex].isUnlocked)
        {
            btnBuy.SetActive(true);
            btnRefit.SetActive(false);
            lblPrice.gameObject.SetActive(true);
            txtPrice.text = CatWeapons.weapons[weaponIndex].price+"";
            lblCr.SetActive(true);
            txtBuyUpgrade.text = "Buy";
            lblPrice.text = "price:";
        }

        else
        {
            // MOUNT is offered only when the current ship has a free slot and this level's id is
            // not in the rack. For example, with 3 slots and 3 weapons mounted, the button hides
            // unless this level is one of them.
            if(CatWeapons.weaponsRack.Count < catPlayer.playerShips[CatPlayer.currPlayerShip].stats.maxWeaponSlots && !CatWeapons.weaponsRack.ContainsKey(CatWeapons.weapons[weaponIndex].level[numLevel].id))
            {
                btnRefit.SetActive(true);
                btnSelectRemove.text = "MOUNT";
            }
            else if(CatWeapons.weaponsRack.ContainsKey(CatWeapons.weapons[weaponIndex].level[numLevel].id))
            {
                btnRefit.SetActive(true);
                btnSelectRemove.text = "UNMOUNT";
            }
            else
            {
                btnRefit.SetActive(false);
            }
                
            // Upgrade is offered unless the last level is on screen. With 3 levels, it shows for
            // levels 0 and 1 but not for level 2.
            if(numLevel<CatWeapons.weapons[weaponIndex].level.Length-1)
            {
                btnBuy.SetActive(true);
                txtBuyUpgrade.text = "Upgrade";

                // The price shown is the price of the first locked level, which may lie above
                // numLevel + 1.
                int weaponUpgradeLevel = catWeapons.GetWeaponMaxLockedLevel(weaponIndex);
                if(weaponUpgradeLevel < CatWeapons.weapons[weaponIndex].level.Length)
                {
                    lblPrice.gameObject.SetActive(true);
                    lblPrice.text = "Upgrade:";
                    txtPrice.text = CatWeapons.weapons[weaponIndex].level[weaponUpgradeLevel].price+"";
                    lblCr.SetActive(true);
                }
            }
            else
            {
                btnBuy.SetActive(false);
                lblPrice.gameObject.SetActive(false);
                txtPrice.text = string.Empty;
                lblCr.SetActive(false);
            }

        }

        // The lock icon follows the weapon's unlock state in both branches.
        lockedIcon.SetActive(!CatWeapons.weapons[weaponIndex].isUnlocked);
    }

    public virtual void LoadShipVisor()
    {
        if(shipVisor!=null)
            Destroy(shipVisor);
        
        // Built from the ship in use, not from selectedShip.
        shipVisor = Instantiate(catPlayer.playerShips[CatPlayer.currPlayerShip].visorPrefab,visorSpawnPoint.position,visorSpawnPoint.rotation) as GameObject;
    }

    public virtual void SelectShip()
    {
        CatPlayer.currPlayerShip = selectedShip;
        // Callers then run LoadShip and LoadWeaponRack to redraw for the new ship.
        catWeapons.RefitWeaponRack();
    }

    public virtual void NextShip()
    {
        // Wraps forward: with 4 ships, index 3 goes to 0.
        selectedShip = ++selectedShip%catPlayer.playerShips.Length;
    }

    public virtual void PrevShip()
    {
        // Wraps backward: index 0 goes to the last ship.
        if(selectedShip>0)
            selectedShip = --selectedShip;
        else
            selectedShip = catPlayer.playerShips.Length-1;
    }

    public virtual void NextWeapon()
    {
        // Wraps forward through the weapon catalog in the same way as NextShip.
        weaponIndex = (++weaponIndex)%(CatWeapons.weapons.Length);
    }

    public virtual void PrevWeapon()
    {
        weaponIndex--;
        if (weaponIndex < 0)
        {
            // Going back from index 0 gives −1, which becomes Length − 1.
            weaponIndex += CatWeapons.weapons.Length;
        }
        Debug.Log("weaponIndex: " + weaponIndex);
    }

    public virtual void FitWeapon()
    {
        // Fits the level currently on screen.
        StartCoroutine_Auto(FitWeapon(weaponLevel));
    }

    public virtual IEnumerator FitWeapon(int level)
    {
        // The rack is redrawn only when AddWeapon reports success. Otherwise the no-room notice
        // shows for two seconds.
        if(catWeapons.AddWeapon(weaponIndex,level))
        {
            LoadWeaponRack();
        }
        else
        {
            guiNotRoom.SetActive(true);
            yield return new WaitForSeconds(2.0f);
            guiNotRoom.SetActive(false);
        }
    }

    public virtual void UpgradeWeapon(int weaponLevel)
    {
        int tmpLvl;
        Debug.Log("WEAPONLEVEL:"+weaponLevel);
        // tmpLvl is the first locked level. Mounted levels below it are unmounted before the
        // upgrade is mounted. For example, with level 1 mounted and tmpLvl 2, level 1 is removed
        // and level 2 is fitted.
        tmpLvl = catWeapons.GetWeaponMaxLockedLevel(weaponIndex);
        for(int i=0; i<tmpLvl; i++)
        {
            if(CatWeapons.weaponsRack.ContainsKey(CatWeapons.weapons[weaponIndex].level[i].id))
            {
                Debug.Log("Unmounting... Level:"+weaponLevel);
                catWeapons.RemoveWeapon(weaponIndex,i);
            }
        }
        Debug.Log("Remounting upgrade... Level:"+tmpLvl);
        catWeapons.UpgradeWeapon(weaponIndex,tmpLvl);
        // Uses this because the parameter hides the field, so the screen tracks the new level.
        this.weaponLevel = tmpLvl;
        StartCoroutine_Auto(FitWeapon(tmpLvl));
    }

    public virtual void RemoveWeapon()
    {
        // Unmounts the weapon by index and level on screen; the overload below removes by rack id.
        catWeapons.RemoveWeapon(weaponIndex,weaponLevel);
        LoadWeaponRack();
    }

    public virtual void RemoveWeapon(String id)
    {
        catWeapons.RemoveWeapon(id);
        LoadWeaponRack();
    }     

    public virtual void LoadWeaponRack()
    {
        int i=0;
        // Reallocated on each call, so ids from a previous draw never linger.
        weaponRackIconsID = new String[weaponRackIcons.Length];
        // Mounted weapons fill the slots in the dictionary's enumeration order, stopping at the
        // current ship's slot count.
        foreach(KeyValuePair<string,WeaponStats> pair in CatWeapons.weaponsRack)
        {
            Debug.Log("LOADING IN RACK: "+pair.Value.id);
            if(i>=CatProfiles.catPlayer.playerShips[CatPlayer.currPlayerShip].stats.maxWeaponSlots)
            {
                break;
            }
            weaponRackIcons[i].material.mainTexture =  pair.Value.icon;
            weaponRackIcons[i].material.SetColor("_TintColor",pair.Value.color);
            weaponRackIconsID[i] = pair.Value.id;
            i++;
        }
        // The remaining icons are tinted red for a free slot within the ship's capacity and clear
        // beyond it. For example, with 5 icons, 3 slots and 1 weapon, icon 0 shows the weapon,
        // icons 1–2 show red and icons 3–4 are clear.
        for(i=CatWeapons.weaponsRack.Count;i<weaponRackIcons.Length;i++ )
        {
            if(CatProfiles.catPlayer.playerShips[CatPlayer.currPlayerShip].stats.maxWeaponSlots-1 >= i)
            {
                weaponRackIcons[i].material.mainTexture = emptyRackTexture;
                weaponRackIcons[i].material.SetColor("_TintColor",Color.red);
                weaponRackIconsID[i] = "NO_WEAPON";
                continue;
            }
            else
            {
                weaponRackIcons[i].material.mainTexture = emptyRackTexture;
                weaponRackIcons[i].material.SetColor("_TintColor",Color.clear);
                weaponRackIconsID[i] = "NO_WEAPON";
            }

        }
    }


    #endregion

    #region SIDEKICK MANAGEMENT
    public virtual void LoadSidekick()
    {
        // The sidekick model takes over the ship slot, so the next ship load destroys it.
        if(ship!=null)
            Destroy(ship);
        ship = Instantiate(catPlayer.sidekicks[CatPlayer.currSidekick].shopPrefab,shipSpawnPoint.position,shipSpawnPoint.rotation) as GameObject;

        txtName.PrintText(catPlayer.sidekicks[CatPlayer.currSidekick].name);
        txtDescription.PrintText(catPlayer.sidekicks[CatPlayer.currSidekick].description);
    }
    #endregion

    public virtual void ChangeFocusButton(ButtonTint button)
    {
        // The lock icon is hidden on every mode change; the load methods that follow set it again
        // where they need it.
        lockedIcon.SetActive(false);
        focusedButton.isActive = false;
        focusedButton = button;

        focusedButton.isActive = true;
    }

}
