/*
 * Exercises the hangar through the player. Shop starts a first run, walks from the menu into SHOP
 * and sets profile 0's credits; each test then taps shop buttons or calls the CatProfiles,
 * CatWeapons, CatPlayer and CatLevels catalogs directly. Rack returns the mounted weapon IDs
 * sorted, and Slot reads a rack icon's tint. Several tests quit and Restart over the same prefs
 * file to check what PlayerPrefs kept.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>A first run from the menu into the hangar with profile 1 holding these credits.</summary>
    static guiShop Shop(long creds = 100)
    {
        Play.Start();
        // Credits are set only after SHOP has loaded, so the test's value replaces whatever the
        // fresh profile held.
        Play.Do("wait 3", "tap Start", "tap Profile1", "wait 1", "tap GUIEpisode1", "wait 1", "key Space", "wait 1.5");
        Assert.Equal("SHOP", Application.loadedLevelName);
        CatProfiles.profiles[0].creds = creds;
        return Play.One<guiShop>();
    }

    /// <summary>
    /// Rack keys read as weapon index, a dash, then level: upgrading PULSE to MK2 turns 0-0 into
    /// 0-1. Sorting makes the expected arrays independent of insertion order.
    /// </summary>
    static string[] Rack() => CatWeapons.weaponsRack.Keys.OrderBy(k => k).ToArray();
    static Color Slot(int i) => GameObject.Find("GUIWeaponRack" + i).renderer.material.GetColor("_TintColor");

    [Fact]
    public void Ships_wrap_show_their_stats_refuse_a_short_buy_then_are_bought_and_selected()
    {
        Shop();
        var bar = GameObject.Find("pbWeapons").transform;
        Assert.Equal("LEVEL: 1", Play.Text("lblLevel"));
        // The pbWeapons bar reads 0.4 for FALCON and 0.6 for HAWK. HAWK's level, price of 500 and
        // locked state show after btnPrev wraps back from the first ship.
        Assert.Equal(0.4f, bar.localScale.x, 3);
        Play.Do("tap btnPrev", "wait 1");
        Assert.Equal("HAWK", Play.Text("txtName"));
        Assert.Equal("LEVEL: 2", Play.Text("lblLevel"));
        Assert.Equal(0.6f, bar.localScale.x, 3);
        Assert.Equal("500", Play.Text("txtPrice"));
        Assert.True(Play.Shown("btnBuy") && Play.Shown("lockedIcon") && !Play.Shown("btnRefit"));
        // With 100 credits the buy is refused: the not-enough-money banner is up at 1.9 s and gone
        // by 2.1 s, the ship stays locked, and no credits are taken.
        Play.Do("tap btnBuy", "wait 1.9");
        Assert.True(Play.Shown("guiNotEnoughMoney"));
        Play.Do("wait 0.2");
        Assert.False(Play.Shown("guiNotEnoughMoney"));
        Assert.False(Catalogs.Player.playerShips[1].isUnlocked);
        Assert.Equal(100, CatProfiles.profiles[0].creds);

        CatProfiles.profiles[0].creds = 600;
        Assert.Equal(Color.clear, Slot(2));
        // With 600 credits the purchase unlocks HAWK, selects it as ship 1 and saves SS-PR0 at
        // once. The third rack slot's tint goes from clear to red while HAWK is selected.
        Play.Do("tap btnBuy");
        Assert.True(Catalogs.Player.playerShips[1].isUnlocked);
        Assert.Equal(1, CatPlayer.currPlayerShip);
        Assert.Equal(1, PlayerPrefs.GetInt("SS-PR0"));
        Assert.Equal("100", PlayerPrefs.GetString("SEED-PR0"));
        Assert.Equal(Color.red, Slot(2));
        Play.Do("tap btnNext", "wait 1");
        Assert.Equal("FALCON", Play.Text("txtName"));
        Assert.Equal("SELECT", Play.Text("btnSelectRemove"));
        // btnRefit on the owned FALCON reselects ship 0, clears that slot tint and hides the refit
        // button.
        Play.Do("tap btnRefit");
        Assert.Equal(0, CatPlayer.currPlayerShip);
        Assert.Equal(Color.clear, Slot(2));
        Assert.False(Play.Shown("btnRefit"));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void Weapons_wrap_fire_are_bought_upgraded_mounted_unmounted_and_removed_from_the_rack()
    {
        // With 2000 credits, buying SPREAD MK1 adds 1-0 and leaves 1600. Buying PULSE's next level
        // replaces 0-0 with 0-1 and leaves 1400. btnRefit then takes the shown weapon out of the
        // rack and puts it back.
        var shop = Shop(2000);
        Play.Do("tap btnWeapons", "wait 1");
        Assert.Equal("PULSE MK1", Play.Text("txtName"));
        Assert.Equal("UNMOUNT", Play.Text("btnSelectRemove"));
        Assert.Contains(Engine.Active<ParticleEmitter>(), e => e.particleCount > 0);
        Play.Do("tap btnPrev", "wait 1");
        Assert.Equal("SPREAD MK1", Play.Text("txtName"));
        Assert.Equal("300", Play.Text("txtPrice"));
        Play.Do("tap btnBuy", "wait 0.1");
        Assert.Equal(new[] { "0-0", "1-0" }, Rack());
        Assert.Equal("1600", Play.Text("txtCreds"));
        Assert.Equal("UNMOUNT", Play.Text("btnSelectRemove"));

        Play.Do("tap btnNext", "wait 1", "tap btnBuy", "wait 1");
        Assert.Equal("PULSE MK2", Play.Text("txtName"));
        Assert.Equal(new[] { "0-1", "1-0" }, Rack());
        Assert.Equal("1400", Play.Text("txtCreds"));
        Play.Do("tap btnRefit");
        Assert.Equal(new[] { "1-0" }, Rack());
        Assert.Equal("MOUNT", Play.Text("btnSelectRemove"));
        Play.Do("tap btnRefit", "wait 0.1");
        Assert.Equal(new[] { "0-1", "1-0" }, Rack());
        Assert.Equal("UNMOUNT", Play.Text("btnSelectRemove"));

        // Tapping a rack icon removes the weapon whose ID that icon holds, leaving one entry.
        string first = shop.weaponRackIconsID[0];
        Play.Do("tap GUIWeaponRack0");
        Assert.Single(CatWeapons.weaponsRack);
        Assert.DoesNotContain(first, Rack());
        Play.Do("tap btnPrev", "wait 1");
        Assert.Equal("SPREAD MK1", Play.Text("txtName"));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void A_full_rack_refuses_a_bought_weapon_with_the_no_room_banner()
    {
        Shop(1000);
        // Adding 0-1 fills the second slot, so buying the next weapon shows guiNotRoom for about
        // two seconds and leaves the rack unchanged.
        Catalogs.Weapons.AddWeapon(0, 1);
        Play.Do("tap btnWeapons", "wait 0.5", "tap btnNext", "tap btnBuy", "wait 1.9");
        Assert.True(Play.Shown("guiNotRoom"));
        Assert.Equal(new[] { "0-0", "0-1" }, Rack());
        Play.Do("wait 0.2");
        Assert.False(Play.Shown("guiNotRoom"));
    }

    [Fact]
    public void Sidekick_tab_then_level_and_back_save_and_a_new_run_keeps_each_profile_as_it_was()
    {
        // The sidekick tab shows DRONE. Two purchases then btnLevel save the rack as 0-0,1-0 under
        // WR-PR0 before the LEVEL scene opens.
        Shop(1000);
        Play.Do("tap btnSidekick", "wait 1");
        Assert.Equal("DRONE", Play.Text("txtName"));
        Assert.Equal("A drone that fires with your ship.", Play.Text("txtDescription"));
        Assert.True(Play.Shown("DroneModel(Clone)"));
        Play.Do("tap btnWeapons", "tap btnNext", "tap btnBuy", "tap btnShip", "tap btnNext", "tap btnBuy", "tap btnLevel", "wait 1");
        Assert.Equal("LEVEL", Application.loadedLevelName);
        Assert.Equal("0-0,1-0", PlayerPrefs.GetString("WR-PR0"));
        Play.Do("key Escape", "wait 1", "tap btnBack", "wait 1");
        Assert.Equal("MENU", Application.loadedLevelName);
        // Profile 2's refit leaves an empty WR-PR1, separate from profile 1's saved rack.
        Play.Do("tap Start", "tap Profile2", "wait 1", "tap GUIEpisode1", "wait 1", "key Space", "wait 1.5", "tap btnWeapons", "tap btnRefit", "tap btnBack", "wait 1", "quit");
        Assert.Equal("", PlayerPrefs.GetString("WR-PR1"));

        // After Restart, profile 1 still has its rack, HAWK selected, both unlocks and 100 of its
        // 1000 credits.
        Play.Restart();
        Play.Do("wait 3", "tap Start", "tap Profile1", "wait 1");
        Assert.Equal("SHOP", Application.loadedLevelName);
        Assert.Equal(new[] { "0-0", "1-0" }, Rack());
        Assert.Equal(1, CatPlayer.currPlayerShip);
        Assert.True(Catalogs.Player.playerShips[1].isUnlocked && CatWeapons.weapons[1].isUnlocked);
        Assert.Equal(100, CatProfiles.profiles[0].creds);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void Level_selector_shows_the_level_steps_past_a_locked_secret_turns_the_map_and_loads_levels()
    {
        Shop();
        // The level selector opens on OUTER RIM with its screenshot. Two btnNext taps wrap back to
        // level 0 because the secret level stays locked, and only that level's map model is
        // spawned.
        Play.Do("tap btnLevel", "wait 1.5");
        Assert.Equal("OUTER RIM", Play.Text("txtName"));
        var level = CatLevels.levelTree[0].levels[0];
        Assert.Same(level.screenshot, GameObject.Find("screenshot").renderer.material.mainTexture);
        Play.Do("tap btnNext", "tap btnNext", "wait 1.5");
        Assert.Equal(0, CatLevels.currLevel);
        Assert.Equal("Clear the raiders from the outer\nrim.", Play.Text("txtDescription"));
        Assert.Single(Engine.Active<MeshRenderer>(), r => r.name == "MapLEVEL1(Clone)");
        Assert.DoesNotContain(Engine.Active<MeshRenderer>(), r => r.name == "MapLEVEL2(Clone)");

        // Two Moved touches with (10, 20) deltas in one command raise MapCamera to y 4 and turn
        // MapPivot to 5 degrees of yaw.
        Play.Do("touch 600 300 Moved 10 20 700 300 Moved 10 20");
        var cam = GameObject.Find("MapCamera").transform;
        Assert.Equal(4, cam.position.y, 3);
        Assert.Equal(5, GameObject.Find("MapPivot").transform.rotation.eulerAngles.y, 1);
        Play.Do("key Escape", "wait 1", "tap btnLevel", "wait 1", "tap btnBack", "wait 1");
        Assert.Equal("SHOP", Application.loadedLevelName);
        // btnNext then btnStart loads LEVEL2; after Restart, btnTutorial loads LEVEL0.
        Play.Do("tap btnLevel", "wait 1", "tap btnNext", "tap btnStart", "wait 1", "quit");
        Assert.Equal("LEVEL2", Application.loadedLevelName);
        Play.Restart();
        Play.Do("wait 3", "tap Start", "tap Profile1", "wait 1", "tap btnLevel", "wait 1", "tap btnTutorial", "wait 1");
        Assert.Equal("LEVEL0", Application.loadedLevelName);
    }

    [Fact]
    public void Weapon_levels_available_and_locked_and_the_rack_limit()
    {
        // The available level stops at the first locked one. With level 2 unlocked but level 1
        // locked, weapon 0 gives available 0 and locked 1; once level 1 is unlocked as well, they
        // become 2 and 3.
        Shop();
        var cat = Catalogs.Weapons;
        Assert.Equal(0, cat.GetWeaponMaxAvailableLevel(1));
        Assert.Equal(0, cat.GetWeaponMaxLockedLevel(1));
        CatWeapons.weapons[0].level[2].isUnlocked = true;
        Assert.Equal(0, cat.GetWeaponMaxAvailableLevel(0));
        Assert.Equal(1, cat.GetWeaponMaxLockedLevel(0));
        CatWeapons.weapons[0].level[1].isUnlocked = true;
        Assert.Equal(2, cat.GetWeaponMaxAvailableLevel(0));
        Assert.Equal(3, cat.GetWeaponMaxLockedLevel(0));
        // The rack holds two weapons: adding 1-0 to the starting rack succeeds, and 1-1 is
        // refused.
        Assert.True(cat.AddWeapon(1, 0));
        Assert.False(cat.AddWeapon(1, 1));
        Assert.Equal(2, CatWeapons.weaponsRack.Count);
    }

    [Fact]
    public void Buying_takes_credits_only_when_they_cover_the_price_but_a_ship_unlocks_anyway()
    {
        Shop(500);
        // CheckPrice passes when credits equal the price, and BuyShip(1) takes all 500.
        Assert.False(CatProfiles.Buy(501));
        Assert.True(CatProfiles.CheckPrice(500));
        Catalogs.Player.BuyShip(1);
        Assert.Equal(0, CatProfiles.profiles[0].creds);
        Assert.False(CatProfiles.CheckPrice(1));
        // A negative AddMoney cannot take credits below 0. BuyShip unlocks the ship even with 0
        // credits and takes nothing.
        CatProfiles.AddMoney(-5);
        Assert.Equal(0, CatProfiles.profiles[0].creds);
        Catalogs.Player.playerShips[1].isUnlocked = false;
        Catalogs.Player.BuyShip(1);
        Assert.True(Catalogs.Player.playerShips[1].isUnlocked);
        Assert.Equal(0, CatProfiles.profiles[0].creds);
    }

    [Fact]
    public void NextLevel_wraps_and_skips_locked_secrets_and_NextStage_ends_at_minus_one()
    {
        // NextLevel wraps 0 → 1 → 0 while the secret level 2 is locked, and reaches 2 once it is
        // unlocked. NextStage goes 0 → 1, then to -1 past the last stage.
        Shop();
        var levels = Catalogs.Levels;
        levels.NextLevel();
        Assert.Equal(1, CatLevels.currLevel);
        levels.NextLevel();
        Assert.Equal(0, CatLevels.currLevel);
        CatLevels.levelTree[0].levels[2].isUnlocked = true;
        levels.NextLevel(); levels.NextLevel();
        Assert.Equal(2, CatLevels.currLevel);
        levels.NextStage();
        Assert.Equal(1, CatLevels.currStage);
        levels.NextStage();
        Assert.Equal(-1, CatLevels.currStage);
    }
}
