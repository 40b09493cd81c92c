/*
 * Plays the game end to end through Play: ToLevel writes a saved profile and walks the menus into
 * a level. Each test then either sends timed input commands or calls game components directly, and
 * asserts on the static MasterGame, CatProfiles and CatLevels state and on scene objects. Waits
 * are in game seconds, so the asserted counts and positions depend on those exact timings. The
 * last two tests skip the player and build single components with Engine.Reset and Engine.Build.
 * V2 supplies the per-axis tolerance used when comparing ship positions.
 */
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
        // The stage argument fills the CS-PR0 entry. The boss-timeout test passes 1, so finishing
        // that level completes the last stage and sets currStage to -1.
        Play.Start("s\tNAME-PR0\tACE", "s\tNAME-PR1\tB", "s\tNAME-PR2\tC", "i\tCC-PR0\t0", "i\tCS-PR0\t" + stage,
            "i\tCONTROL_MODE-PR0\t1", "i\tCONTROL_MODE-PR1\t1", "i\tCONTROL_MODE-PR2\t1",
            "s\tSEED-PR0\t100", "s\tWR-PR0\t0-0,0-1", "s\tUS-PR0\t0", "s\tUW-PR0\t0-0");
        Play.Do("wait 3", "tap Options", "wait 1");
        // Each tap advances the control option once before BACK. Taps of 0, 1 and 2 give the
        // joystick, drag and keyboard setups the tests below rely on.
        for (int i = 0; i < taps; i++) Play.Do("tap CONTROL", "wait 0.1");
        // The button argument is btnStart for a regular level or btnTutorial for LEVEL0.
        Play.Do("tap BACK", "wait 1", "tap Start", "tap Profile1", "wait 1", "tap btnLevel", "wait 1", "tap " + button, "wait 1");
        // Fails at once if navigation landed in the wrong scene, before any test inspects level
        // state.
        Assert.Equal(level, Application.loadedLevelName);
    }

    /// <summary>
    /// Projects a named scene marker's world position to screen pixels through the main camera; the
    /// Vector2 conversion drops the depth.
    /// </summary>
    static Vector2 Screen(string marker) => Camera.main.WorldToScreenPoint(GameObject.Find(marker).transform.position);
    static string Touch(string button, string phase = "Began")
    {
        // Taps the centre of a HUD button, taken as the midpoint of its Origin and Dest markers:
        // markers at (100, 40) and (140, 80) give a touch at (120, 60).
        Vector2 p = (Screen(button + "Origin") + Screen(button + "Dest")) * 0.5f;
        // The default phase Began presses the button; passing Moved sends a drag over the same
        // spot instead.
        return "touch " + p.x + " " + p.y + " " + phase;
    }

    /// <summary>
    /// Keyboard setup (two taps): the drag and joystick controllers and the on-screen fire button
    /// are off, and the FALCON starts with two racked weapons and a 200-round sidekick.
    /// </summary>
    [Fact]
    public void Keyboard_moves_within_the_screen_changes_weapon_on_Fire1_and_autofires_while_Fire2_is_held()
    {
        ToLevel("LEVEL1", 2);
        var ship = MasterGame.player;
        Assert.Equal("FALCON(Clone)", ship.name);
        Assert.Equal(2, ship.weaponRack.Length);
        Assert.Equal(200, MasterGame.sidekick.weapon.ammo);
        Assert.True(ship.GetComponent<ControlKeyb>().enabled);
        Assert.False(ship.GetComponent<ControlDrag>().enabled || ship.GetComponent<ControlJoystickTouch>().enabled);
        Assert.False(GameObject.Find("GUIFireWeapon").GetComponent<Renderer>().enabled);
        // Holding up for 5 s and left for 3 s pushes the ship against its limits. The next line
        // therefore expects the fixed point (-19.55, 10.55) within 0.05 on each axis, not a
        // travelled distance.
        Play.Do("axis Vertical 1", "wait 5", "axis Vertical 0", "axis Horizontal -1", "wait 3", "axis Horizontal 0");
        Assert.Equal(new Vector2(-20.55f + 1, 11.55f - 1), (Vector2)ship.transform.position, new V2(0.05f));
        // The shadow stays at height -12.34 while the ship moves, and the backdrop texture offset
        // has scrolled forward.
        Assert.Equal(-12.34f, GameObject.Find("FALCONShadow(Clone)").transform.position.y, 3);
        Assert.True(GameObject.Find("Backdrop").renderer.material.GetTextureOffset("_MainTex").x > 0);
        // Fire1 switches to the second rack slot. Holding Fire2 turns autofire on and drains ammo
        // below the maximum; releasing it turns autofire off.
        Play.Do("button Fire1");
        Assert.Same(ship.weaponRack[1], ship.currentWeapon);
        Play.Do("hold Fire2", "wait 1");
        Assert.True(ship.autofire && ship.currentWeapon.ammo < ship.currentWeapon.weaponStats.maxAmmo);
        Play.Do("release Fire2");
        Assert.False(ship.autofire);
        // Engine.Exceptions counts errors the game logged during the run; zero means nothing threw
        // along the whole path.
        Assert.Equal(0, Engine.Exceptions);
    }

    /// <summary>
    /// Joystick setup (no taps): the Joystick object and the on-screen fire button are present.
    /// </summary>
    [Fact]
    public void Joystick_moves_the_ship_and_HUD_touches_change_weapon_toggle_autofire_and_pause()
    {
        ToLevel("LEVEL1", 0);
        var ship = MasterGame.player;
        Assert.True(GameObject.Find("Joystick") != null && GameObject.Find("GUIFireWeapon").GetComponent<Renderer>().enabled);
        float y = ship.transform.position.y;
        // Twenty Moved touches at (180, 340) must lift the ship by more than one unit.
        for (int i = 0; i < 20; i++) Play.Do("touch 180 340 Moved");
        Assert.True(ship.transform.position.y > y + 1);
        Play.Do(Touch("GUIChangeWeapon"), Touch("GUIFireWeapon"));
        Assert.Same(ship.weaponRack[1], ship.currentWeapon);
        Assert.True(ship.autofire);
        // A Moved touch over the fire button leaves autofire on. The pause button sets isPaused
        // and a timeScale of 0.
        Play.Do(Touch("GUIFireWeapon", "Moved"), Touch("GUIPause"));
        Assert.True(ship.autofire && MasterGame.isPaused && Time.timeScale == 0);
    }

    /// <summary>
    /// Drag setup (one tap): the ship moves by the touch delta rather than towards the touch point.
    /// </summary>
    [Fact]
    public void Relative_drag_moves_the_ship_by_the_touch_delta()
    {
        ToLevel("LEVEL1", 1);
        var ship = MasterGame.player.transform;
        Vector3 at = ship.position;
        // Deltas of (40, 30) over ten frames move the ship right and up by more than a unit each
        // and tilt it to 345 degrees about x.
        for (int i = 0; i < 10; i++) Play.Do("touch 600 300 Moved 40 30");
        Assert.True(ship.position.x > at.x + 1 && ship.position.y > at.y + 1);
        Assert.Equal(345, ship.rotation.eulerAngles.x, 0);
        at = ship.position;
        // Ten deltas of 0.25 add up to 2.5. The expected x shift is built from that total, the
        // drag bounds, CatProfiles.sensitivity and the constants shown, and is compared to three
        // decimals, so any change to drag scaling changes this number.
        for (int i = 0; i < 10; i++) Play.Do("touch 600 300 Moved 0.25 0");
        Assert.Equal(-2.5f / ship.GetComponent<ControlDrag>().bounds.x * CatProfiles.sensitivity * 1280 / 720 * 2.5f, ship.position.x - at.x, 3);
        Play.Do(Touch("GUIPause"));
        Assert.True(MasterGame.isPaused);
    }

    /// <summary>
    /// Autofire alone clears waves: 4 kills and a score text of 400 after 8 s, then 6 kills and two
    /// live bonus drops after 15 s.
    /// </summary>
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
        // Ammo is lowered to 10 so the drops' refill shows. Each ends at 70, the same +60 step
        // AmmoRefill gives the sidekick in the shield test.
        ship.weaponRack[0].ammo = MasterGame.sidekick.weapon.ammo = 10;
        Play.Do("wait 8");
        Assert.Equal(10 + 60, ship.weaponRack[0].ammo);
        Assert.Equal(10 + 60, MasterGame.sidekick.weapon.ammo);
        Assert.Equal(200, CatProfiles.profiles[0].creds);
        Assert.Equal(0, Engine.Exceptions);
    }

    /// <summary>
    /// Squad lifecycle: at 1.8 s the first enemy is out with its weapon still INACTIVE. It rides a
    /// pooled path whose first node is (23, 0, 0) and which lists four followers.
    /// </summary>
    [Fact]
    public void A_squad_travels_its_pooled_path_gets_WaitforShoot_on_start_is_cleaned_at_the_end_and_the_path_returns_to_its_pool()
    {
        ToLevel("LEVEL1", 2);
        Play.Do("wait 1.8");
        var first = Engine.Active<Enemy>().First();
        var path = Engine.Active<PathManager>().Single();
        Assert.Equal(WEAPON_STATUS.INACTIVE, first.weapon.weaponStatus);
        Assert.Equal(new Vector3(23, 0, 0), path.path[0].position);
        // Enemies travel towards negative x along the path.
        float x = first.transform.position.x;
        Play.Do("wait 1");
        Assert.True(first.transform.position.x < x);
        Assert.Equal(4, path.followers.Count(f => f != null));
        // By about 10 s the first enemy is deactivated and its follower slot nulled (3 left),
        // while the path stays active. Two seconds later every slot is null and the path object is
        // deactivated, back in its pool.
        Play.Do("wait 7.2");
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal(3, path.followers.Count(f => f != null));
        Assert.True(path.gameObject.activeSelf);
        Play.Do("wait 2");
        Assert.All(path.followers, f => Assert.Null(f));
        Assert.False(path.gameObject.activeSelf);
    }

    /// <summary>
    /// Without firing, the ship takes hits until its shield is below 3 and regenerates between
    /// hits. It is then steered right and waited on until it is destroyed.
    /// </summary>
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
        // Up to 100 steps of 0.1 s. The loop stops early because a destroyed Unity object compares
        // equal to null, which is also what the next assertion checks.
        for (int i = 0; i < 100 && ship != null; i++) Play.Do("wait 0.1");
        Assert.True(ship == null);
        Play.Do("wait 1.1");
        Assert.Equal("MISSION FAILED", Play.Text("guiMissionComplete"));
        // A failed mission shows ranks[4], an index the rates sampled in the SetRank test never
        // pick; the SHOP scene follows about six seconds later.
        Assert.Same(Play.One<MasterGame>().ranks[4], GameObject.Find("guiRank").GetComponent<Renderer>().material.mainTexture);
        Play.Do("wait 6");
        Assert.Equal("SHOP", Application.loadedLevelName);
    }

    /// <summary>
    /// Full boss fight under held autofire: the warning sign is up by 21 s and gone 2.1 s later,
    /// with the boss1 clip on playerAlt. The boss sits in phase -1 while entering and reaches phase
    /// 0 at x ≈ 14 five seconds later.
    /// </summary>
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
        // With Fire2 still held, these timed vertical moves and waits are the input that brings
        // down phase 0 and then phase 1; the phase assertions depend on these exact timings.
        Play.Do("axis Vertical 1", "wait 0.85", "axis Vertical 0", "wait 4", "axis Vertical -1", "wait 1.7", "axis Vertical 0", "wait 4");
        Assert.Equal(1, boss.bossPhase);
        Play.Do("axis Vertical 1", "wait 0.85", "axis Vertical 0", "wait 5");
        Assert.True(boss == null);
        Assert.Equal("MISSION COMPLETED", Play.Text("guiMissionComplete"));
        // Completion writes score and credits to profile 0, marks the first level of chapter 0
        // completed, and moves currStage from 0 to 1.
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
        // Firing stops at 19 s and the 51 s wait runs the fight out. Completing this last stage
        // sets currStage to -1 and leads to EPISODE_END instead of SHOP.
        Play.Do("hold Fire2", "wait 19", "release Fire2", "axis Vertical -1", "wait 0.85", "axis Vertical 0", "wait 51");
        Assert.Equal("MISSION COMPLETED", Play.Text("guiMissionComplete"));
        Assert.Equal(-1, CatLevels.currStage);
        Play.Do("wait 6");
        Assert.Equal("EPISODE_END", Application.loadedLevelName);
    }

    /// <summary>
    /// The tutorial holds timeScale at 0 until a key is pressed, and the tutorial panel is gone
    /// afterwards.
    /// </summary>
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
        // Time.time standing still across a 1 s wait shows that Escape paused the game.
        float t = Time.time;
        Play.Do("wait 1");
        Assert.True(t == Time.time && Play.Shown("guiPause"));
        // Escape resumes, the Pause button pauses again, and btnBack in the pause menu resumes.
        // Then btnMenu from the pause menu leaves for SHOP.
        Play.Do("key Escape", "wait 0.1", "button Pause", "tap btnBack");
        Assert.True(Time.timeScale == 1 && !Play.Shown("guiPause"));
        Play.Do("key Escape", "tap btnMenu", "wait 1");
        Assert.Equal("SHOP", Application.loadedLevelName);
    }

    /// <summary>
    /// Drives an Enemy directly: a pooled drone from wave 1's first squad is spawned at (5, 5) with
    /// a money bonus.
    /// </summary>
    [Fact]
    public void An_enemy_loses_the_damage_its_hit_names_flashes_red_then_dies_once_for_points_and_bonus_and_a_free_mover_leaving_the_screen_scores_nothing()
    {
        ToLevel("LEVEL1", 2);
        var drone = Play.One<MasterLevel>().level.waves[1].squads[0].enemyPrefab.transform;
        var e = MasterGame.enemyPoolManager.Spawn(drone, new Vector3(5, 5, 0), Quaternion.identity).GetComponent<Enemy>();
        e.bonus = SPAWN_MODE.MONEY;
        // The collider is checked only after 0.04 s, once the spawned enemy has had frames to
        // enable it.
        Play.Do("wait 0.04");
        Assert.True(e.collider.enabled);
        // One hit leaves 1 hitpoint and a red tint, which returns to white within 0.1 s.
        e.RecieveDamage("1-5-bullet");
        Play.Do("wait 0.02");
        Assert.True(e.hitpoints == 1 && e.cacheRenderer.material.color == Color.red);
        Play.Do("wait 0.1");
        Assert.Equal(Color.white, e.cacheRenderer.material.color);
        // A second hit plus an explicit KillThisShip still count one kill: score 150,
        // enemiesDestroyed 1, the enemy deactivated and a single money drop.
        e.RecieveDamage("1-5-bullet");
        e.KillThisShip(true);
        Assert.True(MasterGame.score == 150 && MasterGame.enemiesDestroyed == 1 && !e.gameObject.activeSelf);
        Assert.Equal("BonusMoney(Clone)", Engine.Active<bonusItem>().Single().name);
        // A free mover launched towards +x from x = 18 leaves the screen within 0.5 s and is
        // deactivated without adding score.
        var free = MasterGame.enemyPoolManager.Spawn(drone, new Vector3(18, 5, 0), Quaternion.identity).GetComponent<Enemy>();
        free.hasFreeMove = true;
        free.LaunchInitialDirection(new Vector3(50, 0, 0));
        Play.Do("wait 0.5");
        Assert.True(MasterGame.score == 150 && !free.gameObject.activeSelf);
    }

    /// <summary>
    /// Refill steps differ per weapon and are capped at each weapon's maximum: 190 caps at 200, 10
    /// becomes 100, and the sidekick's 0 becomes 60.
    /// </summary>
    [Fact]
    public void The_ship_survives_a_shield_of_exactly_zero_regenerates_dies_below_it_and_ammo_refills_by_thirty_percent_up_to_the_maximum()
    {
        ToLevel("LEVEL1", 2);
        var ship = MasterGame.player;
        ship.weaponRack[0].ammo = 190; ship.weaponRack[1].ammo = 10; MasterGame.sidekick.weapon.ammo = 0;
        ship.AmmoRefill();
        Assert.Equal(new[] { 200, 100, 60 }, new[] { ship.weaponRack[0].ammo, ship.weaponRack[1].ammo, MasterGame.sidekick.weapon.ammo });
        // A hit of 3 leaves the shield at exactly 0. The ship survives this with its shield
        // animation playing, and one second of regeneration gives 0.05.
        ship.Hit(3);
        Assert.True(ship.stats.shieldPoints == 0 && ship.shieldAnim.isPlaying);
        Play.Do("wait 1");
        Assert.Equal(0.05f, ship.stats.shieldPoints, 3);
        // A further hit drives the shield below 0 and, within a frame, destroys the ship and
        // sidekick and sets isGameOver. The catalog's ship entry still reads 3, so hits change
        // only the spawned ship's stats.
        ship.Hit(1);
        Play.Do("wait 0.02");
        Assert.True(ship == null && MasterGame.sidekick == null && MasterGame.isGameOver);
        Assert.Equal(0, Catalogs.Player.playerShips[0].stats.shieldPoints - 3);
    }

    /// <summary>
    /// Firing twice at once spends one round and emits one particle, because the second Fire is
    /// ignored while RELOADING; READY returns within 0.26 s.
    /// </summary>
    [Fact]
    public void A_player_weapon_fires_a_burst_per_emitter_when_ready_reloads_and_stops_without_ammo_until_a_refill()
    {
        ToLevel("LEVEL1", 2);
        var w = MasterGame.player.weaponRack[0];
        Assert.Equal("1-5-bullet", w.particleArray[0].name);
        w.Fire(); w.Fire();
        Assert.True(w.ammo == 199 && w.particleArray[0].particleCount == 1 && w.weaponStatus == WEAPON_STATUS.RELOADING);
        Play.Do("wait 0.26");
        Assert.Equal(WEAPON_STATUS.READY, w.weaponStatus);
        // With 1 round left, the shot empties the weapon and it goes INACTIVE. AmmoRefill brings
        // it to 60, and one shot leaves 59.
        w.ammo = 1;
        w.Fire();
        Play.Do("wait 1");
        Assert.True(w.ammo == 0 && w.weaponStatus == WEAPON_STATUS.INACTIVE);
        MasterGame.player.AmmoRefill();
        w.Fire();
        Assert.Equal(59, w.ammo);

        // A laser cannon on autofire fires once per clip, then reloads, and stops without ammo.
        var go = new GameObject("LASER");
        var laser = go.AddComponent<PlayerWeapon>();
        laser.laser = new GameObject("beam");
        laser.laser.transform.parent = go.transform;
        laser.particleArray = new ParticleEmitter[0];
        laser.audioFX = go.AddComponent<AudioSource>();
        var anim = go.AddComponent<Animation>();
        // The clip does not start on its own. Its StopLaser event at 1 s is the only thing on this
        // object that can switch the beam off.
        anim.playAutomatically = false;
        anim.clip = new AnimationClip { length = 1 };
        anim.clip.AddEvent(new AnimationEvent { functionName = "StopLaser", time = 1 });
        // A burst of 10 out of maxAmmo 20 gives two clips. After 0.5 s of autofire 10 rounds
        // remain with the beam on; after 3.5 s more, 0 remain and the beam is off.
        laser.weaponStats = new WeaponStats { weaponType = WEAPON_TYPE.LASER_CANNON, burst = 10, maxAmmo = 20, reloadTime = 0.5f };
        laser.InitWeapon();
        MasterGame.player.currentWeapon = laser;
        Play.Do("hold Fire2", "wait 0.5");
        Assert.True(laser.ammo == 10 && laser.laser.activeSelf);
        Play.Do("wait 3.5");
        Assert.True(laser.ammo == 0 && !laser.laser.activeSelf);
    }

    /// <summary>
    /// A hand-built EnemyWeapon 50 units up with a 0.5 s delay and a 1 s reload: INACTIVE at 0.1 s,
    /// one particle by 0.6 s, a second by 1.7 s.
    /// </summary>
    [Fact]
    public void An_enemy_weapon_waits_its_delay_fires_when_ready_reloads_and_a_laser_fires_until_its_clip_event()
    {
        ToLevel("LEVEL1", 2);
        var gun = new GameObject("gun").AddComponent<EnemyWeapon>();
        gun.transform.position = new Vector3(0, 50, 0);
        gun.weaponName = "PLASMA"; gun.delay = 0.5f; gun.reloadTime = 1;
        var emitter = MasterGame.weaponMaster.weapons[0].emitter;
        Play.Do("wait 0.1");
        Assert.Equal(WEAPON_STATUS.INACTIVE, gun.weaponStatus);
        Play.Do("wait 0.5");
        Assert.True(gun.weaponStatus == WEAPON_STATUS.RELOADING && emitter.particleCount == 1);
        Play.Do("wait 1.1");
        Assert.True(gun.weaponStatus == WEAPON_STATUS.RELOADING && emitter.particleCount == 2);
        // A boss instance supplies a real enemy laser from phase 1. Activated on its own, it is
        // firing with the beam on by 1.6 s and reloading with the beam off 1.5 s later.
        var boss = Object.Instantiate(Play.One<MasterLevel>().level.boss) as GameObject;
        var laser = boss.GetComponent<Boss>().phases[1].weapons[0];
        laser.gameObject.SetActive(true);
        Play.Do("wait 1.6");
        Assert.True(laser.laser.activeSelf && laser.weaponStatus == WEAPON_STATUS.FIRING);
        Play.Do("wait 1.5");
        Assert.True(!laser.laser.activeSelf && laser.weaponStatus == WEAPON_STATUS.RELOADING);
    }

    /// <summary>
    /// MEGACIRCLE fired through the RING template puts 24 particles on its emitter within 0.6 s.
    /// </summary>
    [Fact]
    public void Weapon_templates_fire_one_burst_per_direction_and_a_reused_or_unknown_name_throws()
    {
        ToLevel("LEVEL1", 2);
        var wm = MasterGame.weaponMaster;
        var ring = wm.weapons[3].emitter;
        wm.StartCoroutine(wm.FireTemplateWeapon("RING", new GameObject("far").transform, "MEGACIRCLE", 0));
        Play.Do("wait 0.6");
        Assert.Equal(24, ring.particleCount);
        // Loading a template under a name that is already in use throws ArgumentException.
        Assert.Throws<System.ArgumentException>(() => wm.LoadCircleTemplate("STAR-5", 3, true));
        // FireTemplateWeapon is an iterator, so its body, including the lookup of the unknown
        // SQUARE template, runs only on the first MoveNext, where KeyNotFoundException surfaces.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => wm.FireTemplateWeapon("RING", wm.transform, "SQUARE", 0).MoveNext());
    }

    /// <summary>
    /// Boss phases without the player's shots: SummonBoss starts the entry, and phase 0 is reached
    /// after 5.1 s.
    /// </summary>
    [Fact]
    public void The_boss_enters_then_each_phase_holds_until_all_its_hit_areas_fall_and_the_last_kills_the_boss()
    {
        ToLevel("LEVEL1", 2);
        Play.One<MasterLevel>().SummonBoss();
        var boss = Play.One<Boss>();
        var island = new GameObject("island");
        // An inactive object set as phase 1's phaseObjects lets the test see the phase switch turn
        // it on.
        island.SetActive(false);
        boss.phases[1].phaseObjects = island;
        Play.Do("wait 5.1");
        Assert.Equal(0, boss.bossPhase);
        var areas = boss.phases[0].hitAreas;
        // Killing one hit area disables only its own weapon, and the phase holds while the other
        // area remains. Killing that one moves to phase 1, with its hit area and phase objects
        // active.
        areas[0].KillThisShip(true);
        Play.Do("wait 0.04");
        Assert.True(boss.bossPhase == 0 && !boss.phases[0].weapons[0].gameObject.activeSelf && boss.phases[0].weapons[1].gameObject.activeSelf);
        areas[1].KillThisShip(true);
        Play.Do("wait 0.04");
        Assert.True(boss.bossPhase == 1 && boss.phases[1].hitAreas[0].gameObject.activeSelf && island.activeSelf);
        // A particle object tagged playergun deals the final hit through OnParticleCollision; the
        // boss is destroyed, isGameOver set and the mission-complete text enabled.
        var shot = new GameObject("10-5-shot") { tag = "playergun" };
        boss.phases[1].hitAreas[0].OnParticleCollision(shot);
        Play.Do("wait 0.04");
        Assert.True(boss == null && MasterGame.isGameOver && Play.One<MasterGame>().missionComplete.enabled);
    }

    [Fact]
    public void SetRank_picks_the_rank_texture_by_destruction_rate()
    {
        ToLevel("LEVEL1", 2);
        var mg = Play.One<MasterGame>();
        // Rate to texture index: 100 → 0, 90 → 1, 70 → 2, 30 → 3, 0 → 5.
        foreach (var (rate, rank) in new[] { (100f, 0), (90f, 1), (70f, 2), (30f, 3), (0f, 5) })
        {
            mg.SetRank(rate);
            Assert.Same(mg.ranks[rank], mg.guiRank.material.mainTexture);
        }
    }

    /// <summary>
    /// The bar's starting x scale of 2 is its full width: 0.25 gives width 0.5 and texture scale
    /// 0.25, 1 restores 2, and NaN collapses it to 0.
    /// </summary>
    [Fact]
    public void ProgressBar3D_scales_width_and_texture_from_its_first_width_and_reads_NaN_as_empty()
    {
        Engine.Reset();
        ProgressBar3D bar = null;
        Engine.Build(() => { var go = new GameObject("bar"); go.AddComponent<MeshRenderer>(); go.transform.localScale = new Vector3(2, 1, 1); bar = go.AddComponent<ProgressBar3D>(); });
        bar.SetValue(0.25f);
        Assert.True(bar.transform.localScale.x == 0.5f && bar.renderer.material.GetTextureScale("_MainTex").x == 0.25f);
        bar.SetValue(1);
        Assert.Equal(2, bar.transform.localScale.x);
        bar.SetValue(float.NaN);
        Assert.Equal(0, bar.transform.localScale.x);
    }

    /// <summary>
    /// With volumeInterval 0.5, both players sit near 0.5 volume one second into the fade. By 2.1 s
    /// the old player is stopped and the new one is at 1.
    /// </summary>
    [Fact]
    public void MusicManager_crossfades_to_the_idle_player_at_volumeInterval_and_stops_the_old_one()
    {
        Engine.Reset();
        MusicManager mm = null;
        Engine.Build(() =>
        {
            var go = new GameObject("music");
            mm = go.AddComponent<MusicManager>();
            mm.player = go.AddComponent<AudioSource>(); mm.playerAlt = go.AddComponent<AudioSource>();
            mm.mainPlayList = new[] { new AudioClip { name = "a" }, new AudioClip { name = "b" }, new AudioClip { name = "c" } };
            mm.volumeInterval = 0.5f;
        });
        Engine.Frame();
        mm.UnMute();
        mm.CrossFadeSong(1);
        Engine.Run(1);
        Assert.True(mm.player.isPlaying && mm.playerAlt.clip.name == "b");
        Assert.Equal(0.5f, mm.playerAlt.volume, 1);
        Assert.Equal(0.5f, mm.player.volume, 1);
        Engine.Run(1.1f);
        // The assertion ties SONGS.MISSION_COMPLETE to playlist index 1. The next crossfade
        // returns to player, now idle, so the two sources alternate.
        Assert.True(!mm.player.isPlaying && mm.playerAlt.volume == 1 && mm.IsPlayingSong(SONGS.MISSION_COMPLETE));
        mm.CrossFadeSong(2);
        Engine.Run(2.1f);
        Assert.True(mm.player.isPlaying && !mm.playerAlt.isPlaying && mm.player.clip.name == "c");
    }
}

/// <summary>
/// Tolerance comparer for xUnit's Assert.Equal: two Vector2 values match when each axis differs by
/// at most tol.
/// </summary>
struct V2 : System.Collections.Generic.IEqualityComparer<Vector2>
{
    readonly float tol;
    public V2(float tol) { this.tol = tol; }
    public bool Equals(Vector2 a, Vector2 b) => Mathf.Abs(a.x - b.x) <= tol && Mathf.Abs(a.y - b.y) <= tol;
    /// <summary>
    /// A constant hash leaves equality to Equals alone, since vectors within tolerance of each
    /// other could otherwise hash apart.
    /// </summary>
    public int GetHashCode(Vector2 v) => 0;
}
