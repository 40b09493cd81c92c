// The game levels LEVEL0 (tutorial), LEVEL1 and LEVEL2: one builder with per-level data. Gameplay
// happens on the z = 0 plane seen by the main camera from z = -20; the HUD and the pause menu are
// children of that camera, 5 units in front of it. Gameplay objects are root objects so their
// colliders meet.
using UnityEngine;

static partial class Scenes
{
    /// <summary>Per level: the enemy weapons of the path squad, the free squad and the boss's two
    /// phases (top, bottom; then the core's two), the squad sizes and the boss timing.</summary>
    class LevelData
    {
        /// <summary>
        /// Enemy weapon type per role: boss0a and boss0b arm the top and bottom turrets, and boss1a
        /// and boss1b arm the core.
        /// </summary>
        public WEAPON_TYPE pathGun, freeGun, boss0a, boss0b, boss1a, boss1b;
        /// <summary>
        /// Passed to the weapons of both squads, but never to boss guns. With BURST_GUN it also
        /// picks "AIMED" instead of "SCATTER".
        /// </summary>
        public bool oriented;
        /// <summary>
        /// Sets the size of the path squad only; the drone squad is always 2.
        /// </summary>
        public int fighters;
        /// <summary>
        /// bossTotalTime goes to the scene unchanged. speed goes to the scene and also scales the
        /// backdrop scroll.
        /// </summary>
        public float bossTotalTime, speed;
    }

    /// <summary>
    /// Indexed by level number, so GameLevel accepts only 0, 1 and 2. Levels 0 and 1 differ only in
    /// squad size and speed.
    /// </summary>
    static readonly LevelData[] levelData =
    {
        new LevelData { pathGun = WEAPON_TYPE.GUN, freeGun = WEAPON_TYPE.FIXED_GUN, boss0a = WEAPON_TYPE.TEMPLATE_GUN, boss0b = WEAPON_TYPE.BURST_GUN, boss1a = WEAPON_TYPE.LASER_CANNON, boss1b = WEAPON_TYPE.MISSILE, fighters = 3, bossTotalTime = 60, speed = 1 },
        new LevelData { pathGun = WEAPON_TYPE.GUN, freeGun = WEAPON_TYPE.FIXED_GUN, boss0a = WEAPON_TYPE.TEMPLATE_GUN, boss0b = WEAPON_TYPE.BURST_GUN, boss1a = WEAPON_TYPE.LASER_CANNON, boss1b = WEAPON_TYPE.MISSILE, fighters = 4, bossTotalTime = 60, speed = 1.2f },
        new LevelData { pathGun = WEAPON_TYPE.BURST_GUN, freeGun = WEAPON_TYPE.FIXED_GUN, oriented = true, boss0a = WEAPON_TYPE.ANIMATION_WEAPON, boss0b = WEAPON_TYPE.BURST_GUN, boss1a = WEAPON_TYPE.TEMPLATE_GUN, boss1b = WEAPON_TYPE.MISSILE, fighters = 5, bossTotalTime = 45, speed = 1.5f },
    };

    /// <summary>
    /// Builds a whole level scene for level n, in this order: fader; HUD and pause menu on the
    /// camera; enemy weapon and bonus masters; spawn pools; effects; ground; waves and boss;
    /// background; barrier; and, on level 0 only, the tutorial.
    /// </summary>
    static void GameLevel(int n)
    {
        LevelData d = levelData[n];
        Make.Fader();

        // HUD and menus on the main camera.
        var game = Make.Obj("MasterGame");
        var mg = game.AddComponent<MasterGame>();
        // MainCamera adds no TouchPointer here because guiManager is null. One is added just below
        // and pointed at the pause menu once that exists.
        var cam = Make.MainCamera(null, 0, 0, -20);
        cam.gameObject.AddComponent<FastBloom>(); cam.gameObject.AddComponent<PrefsSetupFX>();
        Transform c = cam.transform;
        var pointer = cam.gameObject.AddComponent<TouchPointer>();
        pointer.layerMask = -1;
        mg.mainCamera = cam;
        // HUD text and quads get world positions with z = -15, and parent c carries them along
        // with the camera.
        mg.GUIScore = Make.Text("GUIScore", -4.5f, 2.5f, "0", c);
        mg.GUITimeout = Make.Text("GUITimeout", 0, 2.5f, "", c);
        mg.GUITimeout.gameObject.SetActive(false);
        // The shield and ammo bars stack at y = 2.1 and 1.8.
        mg.GUIShield = Bar("GUIShield", 2.1f, c);
        mg.GUIAmmo = Bar("GUIAmmo", 1.8f, c);
        mg.GUIWeapon = Make.Quad("GUIWeapon", -2.5f, 1.95f, -15, c);
        mg.GUIWeapon.gameObject.AddComponent<SetUVMaterial>().UVPosition = new Rect(0, 0, 64, 64);
        // The out arguments write the rect markers straight into the MasterGame fields.
        mg.GUIChangeWeapon = HudButton("GUIChangeWeapon", 4.4f, -2.3f, c, out mg.GUIWeaponRectOrigin, out mg.GUIWeaponRectDest);
        mg.GUIFireWeapon = HudButton("GUIFireWeapon", 3.3f, -2.3f, c, out mg.GUIFireWeaponRectOrigin, out mg.GUIFireWeaponRectDest);
        // The pause button's renderer is enabled at once, while the change and fire buttons stay
        // hidden.
        HudButton("GUIPause", 4.6f, 2.4f, c, out mg.GUIPauseRectOrigin, out mg.GUIPauseRectDest).enabled = true;
        mg.colorButtonFireActive = Color.red; mg.colorButtonFireInactive = Color.white;
        mg.colorButtonChangeActive = Color.green; mg.colorButtonChangeInactive = Color.white;
        mg.missionComplete = Make.Quad("MissionComplete", 0, 0.5f, -15, c); mg.missionComplete.enabled = false;
        mg.missionFail = Make.Quad("MissionFail", 0, 0.5f, -15, c); mg.missionFail.enabled = false;
        mg.guiStats = Make.Obj("guiStats", 0, 0, -15, c);
        mg.guiMissionComplete = Make.Text("guiMissionComplete", 0, 1, "", mg.guiStats.transform);
        mg.guiDestructionRate = Make.Text("guiDestructionRate", 0, 0.4f, "", mg.guiStats.transform);
        mg.guiFinalScore = Make.Text("guiFinalScore", 0, -0.2f, "", mg.guiStats.transform);
        mg.guiRank = Make.Quad("guiRank", 0, -1, -15, mg.guiStats.transform);
        mg.guiStats.SetActive(false);
        // Six rank textures, named rank0 to rank5.
        mg.ranks = new Texture[6];
        for (int i = 0; i < 6; i++) mg.ranks[i] = Make.Art("rank" + i);
        // The pause menu is built fully, gets its MasterGame and click sound, and is then
        // deactivated; its two buttons sit 0.6 above and below its centre.
        mg.guiPauseMenu = Make.Obj("guiPause", 0, 0, -16, c);
        var pause = mg.guiPauseMenu.AddComponent<guiPause>();
        pause.masterGame = mg; pause.sndClick = Make.Clip("click");
        Make.Audio(mg.guiPauseMenu);
        Make.Button("btnBack", 0, 0.6f, mg.guiPauseMenu.transform);
        Make.Button("btnMenu", 0, -0.6f, mg.guiPauseMenu.transform);
        mg.guiPauseMenu.SetActive(false);
        // Touches go to the pause menu object, the only GUI target this scene has.
        pointer.guiManager = mg.guiPauseMenu;
        // Runs after every camera child exists, so each ends at z = -15 whatever z it was given,
        // guiPause's -16 included. Anything parented to the camera later must be placed at -15 by
        // hand, as guiTutorial is.
        OnHudPlane(c);
        mg.joystick = Make.Obj("Joystick").AddComponent<EasyMobileJoystick>();
        mg.joystick.gameObject.SetActive(false);
        // An exit path of three nodes, from (-8, 0, 0) through (0, 3, 0) to (30, 6, 0), relative
        // to the path prefab.
        mg.playerExitAnim = Path("PlayerExit", new Vector3(-8, 0, 0), new Vector3(0, 3, 0), new Vector3(30, 6, 0));
        mg.catPlayer = Catalogs.Player; mg.catLevels = Catalogs.Levels; mg.catWeapons = Catalogs.Weapons;
        // These names match the poolName values of the SpawnPool objects created below.
        mg.enemyPoolName = "enemies"; mg.pathPoolName = "paths";
        Make.Audio(game);

        // Enemy weapon catalog and bonuses, children of MasterGame.
        var wm = Make.Obj("WeaponMaster", 0, 0, 0, game.transform).AddComponent<WeaponMaster>();
        // "missiles" matches the PoolMissiles pool.
        wm.weaponPoolName = "missiles";
        // Each entry name matches a weaponName that EnemyGun assigns: PLASMA for GUN and
        // FIXED_GUN, SCATTER or AIMED for BURST_GUN, and RING for TEMPLATE_GUN. Renaming one side
        // means renaming the other.
        wm.weapons = new[]
        {
            Gun(wm, "PLASMA", 1, 8, 4, Vector3.zero, Vector3.zero),
            Gun(wm, "SCATTER", 1, 0, 3, new Vector3(-8, 0, 0), new Vector3(0, 2, 0)),
            Gun(wm, "AIMED", 1, 0, 3, Vector3.zero, new Vector3(0, 1, 0)),
            Gun(wm, "RING", 1, 6, 4, Vector3.zero, Vector3.zero),
        };
        var bm = Make.Obj("BonusMaster", 0, 0, 0, game.transform).AddComponent<BonusMaster>();
        // Each bonus prefab carries its SPAWN_MODE; the drone squad's bonus list uses AMMO and
        // MONEY.
        bm.ammoCrate = Bonus("AmmoCrate", SPAWN_MODE.AMMO); bm.bonusMoney = Bonus("BonusMoney", SPAWN_MODE.MONEY); bm.bonusLevel = Bonus("BonusLevel", SPAWN_MODE.BONUS_LEVEL);
        // "LEVEL3" matches the id of the secret level in the chapter catalog.
        bm.ammoRefill = 0.3f; bm.baseCreds = 100; bm.bonusLevelName = "LEVEL3";

        Make.Obj("PoolEnemies").AddComponent<PathologicalGames.SpawnPool>().poolName = "enemies";
        Make.Obj("PoolPaths").AddComponent<PathologicalGames.SpawnPool>().poolName = "paths";
        Make.Obj("PoolMissiles").AddComponent<PathologicalGames.SpawnPool>().poolName = "missiles";
        // The bonus pool is also held directly by BonusMaster, unlike the other three pools, which
        // are reached by name.
        bm.poolBonus = Make.Obj("PoolBonus").AddComponent<PathologicalGames.SpawnPool>();
        bm.poolBonus.poolName = "bonuses";

        var fxGo = Make.Obj("FXMaster");
        Make.Audio(fxGo);
        var fx = fxGo.AddComponent<FXMaster>();
        // Effect emitters are ParticleSystem children of FXMaster, each with a sound clip of the
        // same name.
        fx.fx = new[] { Fx(fxGo, "EXPLOSION", 20), Fx(fxGo, "EXPLOSION_BIG", 60), Fx(fxGo, "EXPLOSION_PLAYER", 40), Fx(fxGo, "BONUS_EFFECT", 10) };

        // Ground under the play area: the ship's drop shadow lands on it.
        var ground = Make.Obj("Ground", 0, -13, 0);
        // The ground is on layer 9, while enemies are on layer 8.
        ground.layer = 9;
        // The collider is 200 wide, 1 high and 20 deep, centred 13 units below the gameplay plane.
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 20);

        // The level: waves, boss, music and timings.
        var ml = Make.Obj("MasterLevel").AddComponent<MasterLevel>();
        ml.masterGame = mg;
        ml.warningSign = Warning(c);
        // The fighter and drone prefabs are built once and shared by their squads. The fighter has
        // 3 hitpoints and is worth 100 points; the drone has 2 hitpoints, is worth 150 and has a
        // shockwave.
        var fighter = Enemy("Fighter", d.pathGun, d.oriented, false, 3, 100);
        var drone = Enemy("Drone", d.freeGun, d.oriented, true, 2, 150);
        // ATTACK sends d.fighters fighters along a five-node path, spaced 0.6 apart in delay.
        // DRONES sends two free drones from the origin with direction (-4, 0, 0), and they drop
        // ammo or money.
        ml.level = new Scene
        {
            waves = new[]
            {
                new Wave { name = "ATTACK", idScene = 0, time = 2, completionTime = 8, squads = new[] { new Squad { enemyPrefab = fighter, number = d.fighters, speed = 8, delay = 0.6f, attachToPath = true, path = Path("FighterPath", Vector3.zero, new Vector3(-10, 0, 0), new Vector3(-20, 2, 0), new Vector3(-24, 12, 0), new Vector3(-24, 20, 0)).gameObject, bonus = new SPAWN_MODE[0] } } },
                new Wave { name = "DRONES", idScene = 1, time = 1, completionTime = 8, squads = new[] { new Squad { enemyPrefab = drone, number = 2, attachToPath = false, startPos = Vector3.zero, startDirection = new Vector3(-4, 0, 0), bonus = new[] { SPAWN_MODE.AMMO, SPAWN_MODE.MONEY } } } },
            },
            boss = Boss(n, d, mg),
            levelSong = Make.Clip("level" + n), bossSong = Make.Clip("boss" + n),
            bossTimeOut = 2, bossTotalTime = d.bossTotalTime, speed = d.speed,
        };

        // Background: a camera on a rail looking at a moving target, and the scrolling backdrop.
        var bg = Make.Obj("MasterBackground", 0, -1000, 0);
        // The background sits 1000 units below the gameplay plane, far outside what the main
        // camera at z = -20 sees, and has its own camera.
        var mb = bg.AddComponent<MasterBackground>();
        ml.masterBackground = mb;
        Transform B = bg.transform;
        // The camera rail at z = -30 and the target rail at z = 0 share x positions of 0, 20 and
        // 40; the boss rails continue at x = 45 and 50.
        mb.path = Points(B, "Rail", new Vector3(0, -1000, -30), new Vector3(20, -1000, -30), new Vector3(40, -1000, -30));
        mb.targetPath = Points(B, "TargetRail", new Vector3(0, -1000, 0), new Vector3(20, -1000, 0), new Vector3(40, -1000, 0));
        mb.bossPath = Points(B, "BossRail", new Vector3(45, -1000, -30), new Vector3(50, -1000, -30));
        mb.bossTargetPath = Points(B, "BossTargetRail", new Vector3(45, -1000, 0), new Vector3(50, -1000, 0));
        mb.camRail = Make.Obj("CamRail", 0, -1000, -30, B);
        mb.target = Make.Obj("Target", 0, -1000, 0, B);
        mb.cam = Make.Obj("BackgroundCamera", 0, -1000, -30, B).transform;
        mb.cam.gameObject.AddComponent<Camera>();
        mb.velocity = 20;
        // The backdrop is at z = 10, behind the foreground at z = 5; the road sits 5 units lower
        // than both.
        var drop = Make.Quad("Backdrop", 0, -1000, 10, B);
        drop.transform.localScale = new Vector3(4, 2, 1);
        drop.gameObject.AddComponent<TileToSize>().repeats = 4;
        var scroll = drop.gameObject.AddComponent<SpaceScroll>();
        scroll.primerPlano = Make.Quad("Foreground", 0, -1000, 5, drop.transform);
        scroll.fondo = drop;
        scroll.road = Make.Quad("Road", 0, -1005, 5, drop.transform);
        // Scroll speed is 0.1 times the level speed: 0.1 for level 0, 0.12 for level 1 and 0.15
        // for level 2.
        scroll.velocidad = 0.1f * d.speed; scroll.multiplier = 0.5f; scroll.multiplierRoad = 2;
        mb.backgroundDrop = drop.transform;

        // The barrier's two points sit 2 units above and below its centre, with the laser quad
        // between them.
        var barrier = Make.Obj("Barrier", 10, -1000, 5).AddComponent<Barrier>();
        barrier.pointA = Make.Obj("PointA", 10, -998, 5, barrier.transform).transform;
        barrier.pointB = Make.Obj("PointB", 10, -1002, 5, barrier.transform).transform;
        barrier.laser = Make.Quad("BarrierLaser", 10, -1000, 5, barrier.transform).transform;

        // Only level 0 gets the tutorial object, placed directly at z = -15 because OnHudPlane has
        // already run.
        if (n == 0) Make.Obj("guiTutorial", 0, -1.5f, -15, c).AddComponent<MeshRenderer>().gameObject.AddComponent<guiTutorial>();
    }

    /// <summary>Puts every HUD object 5 units in front of the camera.</summary>
    static void OnHudPlane(Transform t)
    {
        // Recurses, so grandchildren also move to world z = -15, keeping their x and y. With the
        // camera unrotated at z = -20, that places them 5 units in front of it.
        foreach (Transform child in t) { var p = child.position; child.position = new Vector3(p.x, p.y, -15); OnHudPlane(child); }
    }

    static ProgressBar3D Bar(string name, float y, Transform cam)
    {
        // A bar quad at x = -4, scaled 2 by 0.2, at HUD depth.
        var r = Make.Quad(name, -4, y, -15, cam);
        r.transform.localScale = new Vector3(2, 0.2f, 1);
        return r.gameObject.AddComponent<ProgressBar3D>();
    }

    /// <summary>A touch button's renderer (disabled until SetControl) with its rect markers: Origin at
    /// the top-left corner, Dest at the bottom-right one.</summary>
    static Renderer HudButton(string name, float x, float y, Transform cam, out Transform origin, out Transform dest)
    {
        var r = Make.Quad(name, x, y, -15, cam);
        r.enabled = false;
        // The markers sit 0.4 off centre on each axis. GUIChangeWeapon at (4.4, -2.3) gets Origin
        // (4.0, -1.9) and Dest (4.8, -2.7).
        origin = Make.Obj(name + "Origin", x - 0.4f, y + 0.4f, -15, cam).transform;
        dest = Make.Obj(name + "Dest", x + 0.4f, y - 0.4f, -15, cam).transform;
        return r;
    }

    static Transform[] Points(Transform parent, string name, params Vector3[] at)
    {
        var pts = new Transform[at.Length];
        // Creates one child per position, named name plus its index (Rail0, Rail1, Rail2).
        // Positions are in world space, and array order follows argument order.
        for (int i = 0; i < at.Length; i++) pts[i] = Make.Obj(name + i, at[i].x, at[i].y, at[i].z, parent).transform;
        return pts;
    }

    /// <summary>A path prefab: PathManager over its node children (positions relative to the path).</summary>
    static PathManager Path(string name, params Vector3[] nodes)
    {
        var go = new GameObject(name);
        var pm = go.AddComponent<PathManager>();
        pm.path = Points(go.transform, name, nodes);
        // An empty array is used rather than null.
        pm.followers = new GameObject[0];
        // Engine.Prefab runs only after the node children are attached.
        Engine.Prefab(go);
        return pm;
    }

    static EnemyWeaponCatalog Gun(WeaponMaster wm, string name, int burst, float speed, float energy, Vector3 worldVelocity, Vector3 rnd)
    {
        // The emitter is a child of WeaponMaster. energy sets both the emitter's lifetime and the
        // catalog entry, e.g. PLASMA lives 4 seconds.
        var e = Make.Obj(name, 0, 0, 0, wm.transform).AddComponent<ParticleEmitter>();
        e.worldVelocity = worldVelocity; e.rndVelocity = rnd; e.minEnergy = e.maxEnergy = energy;
        return new EnemyWeaponCatalog { name = name, emitter = e, burst = burst, interval = 0.1f, speed = speed, size = 0.3f, energy = energy, color = Color.red, fxSound = Make.Clip(name) };
    }

    static GameObject Bonus(string name, SPAWN_MODE type)
    {
        // Bonus prefabs carry the "bonus" tag and a collider.
        var go = new GameObject(name) { tag = "bonus" };
        go.AddComponent<MeshRenderer>().material.mainTexture = Make.Art(name);
        go.AddComponent<BoxCollider>();
        go.AddComponent<bonusItem>().bonusType = type;
        return Engine.Prefab(go);
    }

    static EffectFX Fx(GameObject master, string name, int number) =>
        new EffectFX { name = name, number = number, soundFX = Make.Clip(name), emitter = Make.Obj(name, 0, 0, 0, master.transform).AddComponent<ParticleSystem>() };

    static GameObject Warning(Transform cam)
    {
        var go = new GameObject("WarningSign");
        // z = -10 places the sign halfway between the camera and the play plane.
        go.transform.position = new Vector3(0, 0, -10);
        go.AddComponent<MeshRenderer>().material.mainTexture = Make.Art("warning");
        var clip = new AnimationClip { name = "warning", length = 2 };
        // The DestroyMe event fires at 2 seconds, the very end of the 2 second clip.
        clip.AddEvent(new AnimationEvent { functionName = "DestroyMe", time = 2 });
        go.AddComponent<Animation>().clip = clip;
        go.AddComponent<WarningSignBossAnimation>();
        // Keeps facing the main camera passed in.
        go.AddComponent<LookAtCam>().cam = cam;
        return Engine.Prefab(go);
    }

    /// <summary>An enemy weapon on host, set up for its type.</summary>
    static EnemyWeapon EnemyGun(GameObject host, WEAPON_TYPE type, bool oriented, float delay)
    {
        var w = host.AddComponent<EnemyWeapon>();
        // Defaults are reload 3 and direction left; the switch overrides them per type.
        w.weaponType = type; w.delay = delay; w.reloadTime = 3; w.sound = Make.Clip("enemyshot");
        w.usesOrientation = oriented;
        w.direction = new Vector3(-1, 0, 0);
        // Types not listed keep the defaults.
        switch (type)
        {
            case WEAPON_TYPE.GUN: w.weaponName = "PLASMA"; break;
            case WEAPON_TYPE.FIXED_GUN: w.weaponName = "PLASMA"; w.direction = new Vector3(-0.7f, -0.7f, 0); break;
            // oriented picks AIMED; either way it fires a three-shot scatter spread along y.
            case WEAPON_TYPE.BURST_GUN: w.weaponName = oriented ? "AIMED" : "SCATTER"; w.scatterBurst = 3; w.scatterDirection = new Vector3(0, 2, 0); w.direction = new Vector3(-8, 0, 0); break;
            case WEAPON_TYPE.TEMPLATE_GUN: w.weaponName = "RING"; w.shape = "CIRCLE"; w.delayBetweenShapes = 0.05f; w.reloadTime = 4; break;
            case WEAPON_TYPE.LASER_CANNON:
                // The laser quad's centre is 15 units left of the host and it is scaled 30 wide;
                // it starts inactive, and StopLaser fires 1.5 seconds into the clip.
                w.laser = Make.Quad("Laser", host.transform.position.x - 15, host.transform.position.y, 0, host.transform).gameObject;
                w.laser.transform.localScale = new Vector3(30, 0.4f, 1);
                w.laser.AddComponent<BoxCollider>();
                w.laser.SetActive(false);
                Clip(host, 1.5f, "StopLaser");
                break;
            case WEAPON_TYPE.ANIMATION_WEAPON: Clip(host, 1, "StopAnimationWeapon"); break;
            case WEAPON_TYPE.MISSILE:
                w.missilePrefab = Missile().transform; w.missileBurst = 1; w.missileBurstDelay = 0.3f; w.reloadTime = 6;
                // Turned 180 degrees about z.
                host.transform.rotation = Quaternion.Euler(0, 0, 180);
                break;
        }
        return w;
    }

    /// <summary>
    /// A clip of the given length whose only event calls stop at its end. playAutomatically is
    /// false, so it plays only when started.
    /// </summary>
    static void Clip(GameObject host, float length, string stop)
    {
        var clip = new AnimationClip { name = stop, length = length };
        clip.AddEvent(new AnimationEvent { functionName = stop, time = length });
        var a = host.AddComponent<Animation>();
        a.clip = clip; a.playAutomatically = false;
    }

    static GameObject Missile()
    {
        // Built anew on each call, so each missile weapon gets its own missile prefab.
        var go = new GameObject("Missile");
        go.AddComponent<MeshRenderer>().material.mainTexture = Make.Art("missile");
        go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.3f, 1);
        var trail = go.AddComponent<TrailRenderer>();
        // The trail starts disabled and is shared by Missile and TrailManager.
        trail.enabled = false;
        var m = go.AddComponent<Missile>();
        m.rail = trail; m.speed = 4; m.turnRate = 3; m.energy = 5;
        go.AddComponent<TrailManager>().trail = trail;
        return Engine.Prefab(go);
    }

    /// <summary>An enemy prefab on layer 8: Enemy, its weapon, a renderer, a collider enabled once seen
    /// and a kinematic Rigidbody; a shockwave one pushes the bodies around it when it dies.</summary>
    static GameObject Enemy(string name, WEAPON_TYPE gun, bool oriented, bool shockwave, float hitpoints, int points)
    {
        var go = new GameObject(name);
        go.layer = 8;
        go.AddComponent<MeshRenderer>().material.mainTexture = Make.Art(name);
        go.AddComponent<BoxCollider>().enabled = false;
        go.AddComponent<Rigidbody>().isKinematic = true;
        var e = go.AddComponent<Enemy>();
        e.hitpoints = hitpoints; e.points = points;
        e.shockwave = shockwave; e.explosionRadius = 3; e.explosionForce = 50;
        // Squad enemy weapons use delay 3; boss guns use 1.5.
        e.weapon = EnemyGun(go, gun, oriented, 3);
        return Engine.Prefab(go);
    }

    /// <summary>The boss prefab: two hit areas with their weapons in phase 0, the core with two
    /// weapons in phase 1; it enters along an intro path laid in the scene.</summary>
    static GameObject Boss(int n, LevelData d, MasterGame mg)
    {
        // One boss prefab per level, named Boss0 to Boss2.
        var go = new GameObject("Boss" + n);
        go.AddComponent<MeshRenderer>().material.mainTexture = Make.Art("boss");
        var boss = go.AddComponent<Boss>();
        boss.masterGame = mg;
        // The intro points hang under a separate scene object, not under the boss. They run from x
        // = 30 to 14, while the boss itself starts at x = 35.
        boss.introPath = Points(Make.Obj("BossIntro").transform, "BossIntro", new Vector3(30, 0, 0), new Vector3(14, 0, 0));
        // Top at y = 5 and bottom at y = -5, each with 6 hitpoints; core at y = 0 with 10. All
        // start inactive.
        GameObject top = Part(go, "TurretTop", 5, 6), bottom = Part(go, "TurretBottom", -5, 6), core = Part(go, "Core", 0, 10);
        // Phase 0 guns sit at y = 0; the core's guns sit at -8 and 3.
        EnemyWeapon w0a = BossGun(go, d.boss0a, 0), w0b = BossGun(go, d.boss0b, 0), w1a = BossGun(go, d.boss1a, -8), w1b = BossGun(go, d.boss1b, 3);
        // Each turret is linked to its own gun; the core has no linked weapon.
        top.GetComponent<EnemyHitArea>().weaponLinked = w0a.gameObject;
        bottom.GetComponent<EnemyHitArea>().weaponLinked = w0b.gameObject;
        // Both phases share one path prefab from x = 16 to 12, at speed 4 in phase 0 and 3 in
        // phase 1.
        var phasePath = Path("BossPhasePath", new Vector3(16, 0, 0), new Vector3(12, 0, 0)).gameObject;
        boss.phases = new[]
        {
            new Phase { hitAreas = new[] { top.GetComponent<EnemyHitArea>(), bottom.GetComponent<EnemyHitArea>() }, weapons = new[] { w0a, w0b }, path = phasePath, speed = 4 },
            new Phase { hitAreas = new[] { core.GetComponent<EnemyHitArea>() }, weapons = new[] { w1a, w1b }, path = phasePath, speed = 3 },
        };
        // Positioned last, so the children keep the local offsets they were built with.
        go.transform.position = new Vector3(35, 0, 0);
        return Engine.Prefab(go);
    }

    static GameObject Part(GameObject boss, string name, float y, float hitpoints)
    {
        // A quad with a 2 by 2 by 2 collider and a hit area worth 500 points, left inactive.
        var r = Make.Quad(name, 0, y, 0, boss.transform);
        r.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        var ha = r.gameObject.AddComponent<EnemyHitArea>();
        ha.hitpoints = hitpoints; ha.points = 500;
        r.gameObject.SetActive(false);
        return r.gameObject;
    }

    static EnemyWeapon BossGun(GameObject boss, WEAPON_TYPE type, float y)
    {
        // The child is named after its type, e.g. "MISSILE". It is never oriented, uses delay 1.5,
        // and starts inactive.
        var go = Make.Obj(type.ToString(), 0, y, 0, boss.transform);
        var w = EnemyGun(go, type, false, 1.5f);
        go.SetActive(false);
        return w;
    }
}
