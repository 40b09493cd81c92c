// The catalog prefabs that every scene's components point at, as the editor's asset files hold
// them: a small sample of ships, a sidekick, weapons and one chapter. Art is blank.
using UnityEngine;

/// <summary>
/// Static catalog holders that Build fills once. Scene builders copy these fields into their
/// components, so Build must run before any of them; otherwise they copy the default null.
/// </summary>
public static class Catalogs
{
    /// <summary>
    /// Holds the ships and the sidekick. Build creates it after Weapons and before Chapters and
    /// Levels.
    /// </summary>
    public static CatPlayer Player;
    public static CatWeapons Weapons;
    public static CatLevels Levels;
    public static CatChapters Chapters;

    /// <summary>
    /// Builds each catalog as a component on its own prefab object and then fills its arrays in
    /// place. Calling it again assigns fresh objects to every field.
    /// </summary>
    public static void Build()
    {
        Weapons = Engine.Prefab(new GameObject("CatWeapons")).AddComponent<CatWeapons>();
        // The group index (0 for PULSE, 1 for SPREAD) becomes the first part of each weapon id and
        // sets burst to 1 and 2.
        Weapons.weaponTemplate = new[] { Group(0, "PULSE", 0, true), Group(1, "SPREAD", 300, false) };
        Player = Engine.Prefab(new GameObject("CatPlayer")).AddComponent<CatPlayer>();
        Player.playerShips = new[]
        {
            Ship("FALCON", "Light fighter with a quick engine.", 0, true, new ShipStats { shipLevel = 1, shieldPoints = 3, maxShield = 3, shieldRate = 0.05f, maxWeaponSlots = 2, thrusterPower = 6 }),
            Ship("HAWK", "Heavy fighter with three weapon slots.", 500, false, new ShipStats { shipLevel = 2, shieldPoints = 5, maxShield = 5, shieldRate = 0.08f, maxWeaponSlots = 3, thrusterPower = 4.5f }),
        };
        // The sidekick is unlocked from the start and gets no price here; its game prefab comes
        // from Ships.Sidekick rather than from Model.
        Player.sidekicks = new[] { new Sidekick { name = "DRONE", description = "A drone that fires with your ship.", isUnlocked = true, gamePrefab = Ships.Sidekick(), shopPrefab = Model("DroneModel"), visorPrefab = Model("DroneVisor") } };
        // Chapters is created before Levels because the next lines hand it to Levels; its chapters
        // array is filled afterwards on that same object.
        Chapters = Engine.Prefab(new GameObject("CatChapters")).AddComponent<CatChapters>();
        Levels = Engine.Prefab(new GameObject("CatLevels")).AddComponent<CatLevels>();
        Levels.catChapters = Chapters;
        Chapters.chapters = new[]
        {
            new Chapter
            {
                // Chapter screenshot art is named after the chapter, while level art takes the
                // level's own name.
                name = "THE FRONTIER", id = "C1", isUnlocked = true, screenshot = Make.Art("chapter1"),
                episodeBegin = "Raiders cross the frontier. Hold the outer rim and strike their mothership.",
                episodeEnd = "The mothership is down and the frontier is quiet again.",
                levelTree = new[]
                {
                    new Stage { name = "RIM", levels = new[] { Level("LEVEL1", "OUTER RIM", "Clear the raiders from the outer rim."), Level("LEVEL2", "ICE FIELD", "Chase them through the ice field."), Level("LEVEL3", "HIDDEN NEBULA", "A secret route.", true) } },
                    new Stage { name = "MOTHERSHIP", levels = new[] { Level("LEVEL2", "MOTHERSHIP", "Strike the mothership."), Level("LEVEL1", "DARK SIDE", "Circle round its dark side."), Level("LEVEL3", "HIDDEN NEBULA", "A secret route.", true) } },
                }
            }
        };
    }

    /// <summary>
    /// Makes a prefab named name with a MeshRenderer whose material shows blank art of that same
    /// name; shop, visor and map prefabs are all built this way.
    /// </summary>
    static GameObject Model(string name)
    {
        var go = Engine.Prefab(new GameObject(name));
        go.AddComponent<MeshRenderer>().material.mainTexture = Make.Art(name);
        return go;
    }

    /// <summary>
    /// A secret level starts locked and a normal one unlocked: Level("LEVEL3", ..., true) gives
    /// isSecret true and isUnlocked false. The map prefab is named "Map" plus the id, as in
    /// "MapLEVEL3".
    /// </summary>
    static Level Level(string id, string name, string description, bool secret = false) => new Level
    {
        id = id, name = name, description = description, isSecret = secret, isUnlocked = !secret,
        screenshot = Make.Art(name), mapPrefab = Model("Map" + id)
    };

    /// <summary>
    /// Prefab names derive from the ship name, so "HAWK" yields "HAWKModel" and "HAWKVisor". The
    /// same stats object goes both into the catalog entry and into Ships.Player.
    /// </summary>
    static PlayerShip Ship(string name, string description, float price, bool unlocked, ShipStats stats) => new PlayerShip
    {
        name = name, description = description, price = price, isUnlocked = unlocked, stats = stats,
        gamePrefab = Ships.Player(name, stats), shopPrefab = Model(name + "Model"), visorPrefab = Model(name + "Visor")
    };

    /// <summary>A weapon group of three levels, ids "group-level"; each level is a prefab with
    /// PlayerWeapon and its gun, a particle emitter tagged "playergun".</summary>
    static WeaponGroup Group(int g, string name, float price, bool unlocked)
    {
        // Each group has exactly three levels, 0 to 2, and each is stored at its own index.
        var levels = new WeaponStats[3];
        for (int l = 0; l < 3; l++)
        {
            var go = Engine.Prefab(new GameObject(name + "-" + l));
            var w = go.AddComponent<PlayerWeapon>();
            // The gun child gets the "playergun" tag and is parented under the weapon before its
            // emitter is added.
            var gun = new GameObject("bullet") { tag = "playergun" };
            gun.transform.parent = go.transform;
            var e = gun.AddComponent<ParticleEmitter>();
            // Equal minimum and maximum energy give every particle the same 1.2 second life.
            e.minEnergy = e.maxEnergy = 1.2f;
            w.particleArray = new[] { e };
            Engine.Prefab(go);
            // Stats grow with l. For l = 0, 1, 2: price is 100, 200, 300; maxAmmo is 200, 300,
            // 400; reloadTime is 0.25, 0.20, 0.15; and damage is 1, 2, 3. SPREAD level 2 gets id
            // "1-2" and name "SPREAD MK3".
            levels[l] = new WeaponStats
            {
                id = g + "-" + l, name = name + " MK" + (l + 1), description = "Level " + (l + 1) + " of the " + name + " gun.",
                icon = Make.Art(name + l), level = (byte)l, weaponType = WEAPON_TYPE.GUN, price = 100 * (l + 1), maxAmmo = 200 + 100 * l,
                burst = 1 + g, speed = 30, color = Color.yellow, reloadTime = 0.25f - 0.05f * l, damage = 1 + l, criticalChance = 5,
                prefabWeapon = go, sound = Make.Clip("shot"), SpawnOffset = new Vector3(0.6f, 0, 0), isUnlocked = unlocked && l == 0
            };
        }
        // Only level 0 of an unlocked group starts unlocked. The group's own price and unlock flag
        // come straight from the arguments.
        return new WeaponGroup { level = levels, price = price, isUnlocked = unlocked };
    }
}
