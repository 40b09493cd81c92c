// The player's ship and sidekick prefabs, as the editor's prefab files hold them. Art is blank.
using UnityEngine;

static class Ships
{
    /// <summary>The ship prefab, tagged "Player": NaveJugador with the ship's stats and every control
    /// script, each disabled until MasterGame.SetControl enables the profile's scheme.</summary>
    public static GameObject Player(string name, ShipStats stats)
    {
        var go = new GameObject(name) { tag = "Player" };
        go.AddComponent<MeshRenderer>().material.mainTexture = Make.Art(name);
        var nave = go.AddComponent<NaveJugador>();
        nave.stats = stats;
        nave.catWeapons = Catalogs.Weapons;
        nave.isControllable = true;
        nave.shieldAnim = go.AddComponent<Animation>();
        nave.shieldAnim.playAutomatically = false;
        nave.shieldAnim.clip = new AnimationClip { name = "shield", length = 0.5f };
        var keyb = go.AddComponent<ControlKeyb>(); keyb.player = nave; keyb.offsetBounds = new Vector2(1, 1); keyb.enabled = false;
        var joy = go.AddComponent<ControlJoystickTouch>(); joy.player = nave; joy.offsetBounds = new Vector2(1, 1); joy.enabled = false;
        var drag = go.AddComponent<ControlDrag>(); drag.player = nave; drag.offsetBounds = new Vector2(1, 1); drag.enabled = false;
        var touch = go.AddComponent<ControlTouch>(); touch.factorVelocidad = 0.1f; touch.enabled = false;
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>().size = new Vector3(1.2f, 0.6f, 1);
        go.AddComponent<AudioSource>();
        Shadow(go);
        return Engine.Prefab(go);
    }

    /// <summary>DropShadowDown: a blank shadow quad cast straight down onto the level's ground
    /// collider (layer 9).</summary>
    static void Shadow(GameObject go)
    {
        var shadow = new GameObject(go.name + "Shadow");
        shadow.AddComponent<MeshRenderer>().material.mainTexture = Make.Art("shadow");
        var s = go.AddComponent<DropShadowDown>();
        s.sombraBase = Engine.Prefab(shadow);
        s.mask = 1 << 9;
        s.maxDist = 30;
        s.rotationOffset = new Vector3(90, 0, 0);
    }

    /// <summary>The sidekick prefab: Satellite, which mounts the sidekick weapon on Start, and its
    /// drop shadow.</summary>
    public static GameObject Sidekick()
    {
        var go = new GameObject("Drone");
        go.AddComponent<MeshRenderer>().material.mainTexture = Make.Art("drone");
        go.AddComponent<Satellite>().catWeapons = Catalogs.Weapons;
        Shadow(go);
        return Engine.Prefab(go);
    }
}
