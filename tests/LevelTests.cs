using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>A saved profile with chapter 0 at the given stage and a two-weapon rack; Options
    /// CONTROL tapped taps times (from the joystick: 1 drag, 2 keyboard); Profile1 resumes it in
    /// SHOP, btnLevel opens the selector and button starts the level.</summary>
    static void ToLevel(string level, int taps, int stage = 0, string button = "btnStart")
    {
        Play.Start("s\tNAME-PR0\tACE", "s\tNAME-PR1\tB", "s\tNAME-PR2\tC", "i\tCC-PR0\t0", "i\tCS-PR0\t" + stage, "i\tCONTROL_MODE-PR0\t1",
            "s\tSEED-PR0\t100", "s\tWR-PR0\t0-0,0-1", "s\tUS-PR0\t0", "s\tUW-PR0\t0-0");
        Play.Do("wait 3", "tap Options", "wait 1");
        for (int i = 0; i < taps; i++) Play.Do("tap CONTROL", "wait 0.1");
        Play.Do("tap BACK", "wait 1", "tap Start", "tap Profile1", "wait 1", "tap btnLevel", "wait 1", "tap " + button, "wait 1");
        Assert.Equal(level, Application.loadedLevelName);
    }

    static Vector2 Screen(string marker) => Camera.main.WorldToScreenPoint(GameObject.Find(marker).transform.position);
    static string Touch(string button, string phase = "Began")
    {
        Vector2 p = (Screen(button + "Origin") + Screen(button + "Dest")) * 0.5f;
        return "touch " + p.x + " " + p.y + " " + phase;
    }

    [Fact]
    public void Keyboard_moves_within_the_screen_changes_weapon_on_Fire1_and_autofires_while_Fire2_is_held()
    {
        ToLevel("LEVEL1", 2);
        var ship = MasterGame.player;
        Assert.Equal("FALCON(Clone)", ship.name);
        Assert.Equal(2, ship.weaponRack.Length);
        Assert.NotNull(MasterGame.sidekick.weapon);
        Assert.True(ship.GetComponent<ControlKeyb>().enabled);
        Assert.False(ship.GetComponent<ControlDrag>().enabled || ship.GetComponent<ControlJoystickTouch>().enabled);
        Assert.False(GameObject.Find("GUIFireWeapon").GetComponent<Renderer>().enabled);
        Play.Do("axis Vertical 1", "wait 5", "axis Vertical 0", "axis Horizontal -1", "wait 3", "axis Horizontal 0");
        Assert.Equal(new Vector2(-20.55f + 1, 11.55f - 1), (Vector2)ship.transform.position, new V2(0.05f));
        Play.Do("button Fire1");
        Assert.Same(ship.weaponRack[1], ship.currentWeapon);
        Play.Do("hold Fire2", "wait 1");
        Assert.True(ship.autofire && ship.currentWeapon.ammo < ship.currentWeapon.weaponStats.maxAmmo);
        Play.Do("release Fire2");
        Assert.False(ship.autofire);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void Joystick_moves_the_ship_and_HUD_touches_change_weapon_toggle_autofire_and_pause()
    {
        ToLevel("LEVEL1", 0);
        var ship = MasterGame.player;
        Assert.True(GameObject.Find("Joystick") != null && GameObject.Find("GUIFireWeapon").GetComponent<Renderer>().enabled);
        float y = ship.transform.position.y;
        for (int i = 0; i < 20; i++) Play.Do("touch 180 340 Moved");
        Assert.True(ship.transform.position.y > y + 1);
        Play.Do(Touch("GUIChangeWeapon"), Touch("GUIFireWeapon"));
        Assert.Same(ship.weaponRack[1], ship.currentWeapon);
        Assert.True(ship.autofire);
        Play.Do(Touch("GUIFireWeapon", "Moved"), Touch("GUIPause"));
        Assert.True(ship.autofire && MasterGame.isPaused && Time.timeScale == 0);
    }

    [Fact]
    public void Relative_drag_moves_the_ship_by_the_touch_delta()
    {
        ToLevel("LEVEL1", 1);
        var ship = MasterGame.player.transform;
        Vector3 at = ship.position;
        for (int i = 0; i < 10; i++) Play.Do("touch 600 300 Moved 40 30");
        Assert.True(ship.position.x > at.x + 1 && ship.position.y > at.y + 1);
        Play.Do(Touch("GUIPause"));
        Assert.True(MasterGame.isPaused);
    }

    [Fact]
    public void Shots_kill_the_waves_for_points_and_the_drops_refill_ammo_and_add_money()
    {
        ToLevel("LEVEL1", 2);
        var ship = MasterGame.player;
        Play.Do("hold Fire2", "wait 8");
        Assert.Equal(4, MasterGame.enemiesDestroyed);
        Assert.Equal("400", Play.Text("GUIScore"));
        Play.Do("wait 7", "release Fire2");
        Assert.Equal(6, MasterGame.enemiesDestroyed);
        Assert.Equal(2, Engine.Active<bonusItem>().Count);
        ship.weaponRack[0].ammo = MasterGame.sidekick.weapon.ammo = 10;
        Play.Do("wait 8");
        Assert.Equal(10 + 60, ship.weaponRack[0].ammo);
        Assert.Equal(10 + 60, MasterGame.sidekick.weapon.ammo);
        Assert.Equal(200, CatProfiles.profiles[0].creds);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void Enemy_fire_and_rams_lower_the_shield_which_regenerates_until_the_ship_explodes_and_the_mission_fails()
    {
        ToLevel("LEVEL1", 2);
        var ship = MasterGame.player;
        while (ship.stats.shieldPoints >= 3) Play.Do("wait 0.1");
        float shield = ship.stats.shieldPoints;
        Play.Do("wait 0.1");
        Assert.True(ship.stats.shieldPoints > shield);
        Play.Do("axis Horizontal 1");
        for (int i = 0; i < 100 && ship != null; i++) Play.Do("wait 0.1");
        Assert.True(ship == null);
        Play.Do("wait 1.1");
        Assert.Equal("MISSION FAILED", Play.Text("guiMissionComplete"));
        Assert.Same(Play.One<MasterGame>().ranks[4], GameObject.Find("guiRank").GetComponent<Renderer>().material.mainTexture);
        Play.Do("wait 6");
        Assert.Equal("SHOP", Application.loadedLevelName);
    }

    [Fact]
    public void After_the_waves_the_warning_and_boss_music_come_each_phase_falls_with_its_hit_areas_and_the_kill_completes_the_mission()
    {
        ToLevel("LEVEL1", 2);
        var music = GameObject.FindWithTag("music").GetComponent<MusicManager>();
        Play.Do("hold Fire2", "wait 21");
        Assert.NotNull(GameObject.Find("WarningSign(Clone)"));
        Play.Do("wait 2.1");
        Assert.Null(GameObject.Find("WarningSign(Clone)"));
        Assert.Equal("boss1", music.playerAlt.clip.name);
        var boss = Play.One<Boss>();
        Assert.Equal(-1, boss.bossPhase);
        Play.Do("wait 5");
        Assert.Equal(0, boss.bossPhase);
        Assert.Equal(14, boss.transform.position.x, 0);
        Play.Do("axis Vertical 1", "wait 0.85", "axis Vertical 0", "wait 4", "axis Vertical -1", "wait 1.7", "axis Vertical 0", "wait 4");
        Assert.Equal(1, boss.bossPhase);
        Play.Do("axis Vertical 1", "wait 0.85", "axis Vertical 0", "wait 5");
        Assert.True(boss == null);
        Assert.Equal("MISSION COMPLETED", Play.Text("guiMissionComplete"));
        Assert.Equal(2200, CatProfiles.profiles[0].mainScore);
        Assert.Equal(100 + 100 + 220, CatProfiles.profiles[0].creds);
        Assert.True(CatLevels.levelTree[0].levels[0].isCompleted);
        Assert.Equal(1, CatLevels.currStage);
        Play.Do("wait 5");
        Assert.Equal("SHOP", Application.loadedLevelName);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void The_boss_timeout_completes_the_last_stage_and_goes_to_EPISODE_END()
    {
        ToLevel("LEVEL2", 2, 1);
        Play.Do("hold Fire2", "wait 19", "release Fire2", "axis Vertical -1", "wait 0.85", "axis Vertical 0", "wait 51");
        Assert.Equal("MISSION COMPLETED", Play.Text("guiMissionComplete"));
        Assert.Equal(-1, CatLevels.currStage);
        Play.Do("wait 6");
        Assert.Equal("EPISODE_END", Application.loadedLevelName);
    }

    [Fact]
    public void Escape_and_the_pause_menu_pause_and_resume_btnMenu_goes_to_SHOP_and_the_tutorial_freezes_until_a_key()
    {
        ToLevel("LEVEL0", 2, 0, "btnTutorial");
        Play.Do("wait 3");
        Assert.Equal(0, Time.timeScale);
        Play.Do("key Space");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("guiTutorial"));
        Play.Do("key Escape");
        float t = Time.time;
        Play.Do("wait 1");
        Assert.True(t == Time.time && Play.Shown("guiPause"));
        Play.Do("key Escape", "wait 0.1", "button Pause", "tap btnBack");
        Assert.True(Time.timeScale == 1 && !Play.Shown("guiPause"));
        Play.Do("key Escape", "tap btnMenu", "wait 1");
        Assert.Equal("SHOP", Application.loadedLevelName);
    }
}

struct V2 : System.Collections.Generic.IEqualityComparer<Vector2>
{
    readonly float tol;
    public V2(float tol) { this.tol = tol; }
    public bool Equals(Vector2 a, Vector2 b) => Mathf.Abs(a.x - b.x) <= tol && Mathf.Abs(a.y - b.y) <= tol;
    public int GetHashCode(Vector2 v) => 0;
}
