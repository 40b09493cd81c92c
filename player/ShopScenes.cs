// Scenes SHOP (the hangar) and LEVEL (the level selector), as the editor's scene files hold them.
using UnityEngine;

static partial class Scenes
{
    /// <summary>
    /// Builds a titled panel: an object at (x, y) and a title text at the same spot that is handed
    /// the panel's transform. The caller gets the panel already in the active or hidden state that
    /// the scene starts with.
    /// </summary>
    static GameObject Panel(string name, float x, float y, string title, bool active)
    {
        var go = Make.Obj(name, x, y);
        Make.Text(name + "Title", x, y, title, go.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Builds a tab button with a ButtonTint whose four colours and fade time are the same for
    /// every tab; Shop makes its three category tabs with it.
    /// </summary>
    static ButtonTint Tab(string name, float x, float y)
    {
        var t = Make.Button(name, x, y).AddComponent<ButtonTint>();
        t.inactive = Color.black; t.selected = Color.white; t.fadedInactive = Color.clear; t.fadedSelected = Color.yellow; t.time = 0.5f;
        return t;
    }

    /// <summary>
    /// Lays out the hangar. One GUIShop object carries the audio, ShopLoader and guiShop. Each
    /// text, bar, panel and button below is created at its own position and, where guiShop needs
    /// it, stored in one of its fields.
    /// </summary>
    static void Shop()
    {
        var gui = Make.Obj("GUIShop");
        Make.Audio(gui);
        gui.AddComponent<ShopLoader>();
        var s = gui.AddComponent<guiShop>();
        s.catPlayer = Catalogs.Player; s.catWeapons = Catalogs.Weapons; s.sndClick = Make.Clip("click");
        var cam = Make.MainCamera(gui);
        Make.Fader();

        // The weapon preview (visor) sits far off the menu plane, seen by its own camera framed on the
        // window between two reference points.
        s.shipSpawnPoint = Make.Obj("ShipSpawn", -4, 0.5f, 2).transform;
        s.visorSpawnPoint = Make.Obj("VisorSpawn", 100, 0, 0).transform;
        var visor = Make.Obj("VisorCamera", 100, 0, -6);
        visor.AddComponent<Camera>();
        var align = visor.AddComponent<AlignCameraViewport>();
        // The main camera made above is the reference that the visor camera is aligned against.
        align.refCamera = cam;
        align.refPointOrigin = Make.Obj("VisorTopLeft", 0.5f, 3.5f).transform;
        align.refPointDest = Make.Obj("VisorBottomRight", 6, -0.5f).transform;
        align.rectCamOffset = new Rect(4, 4, 4, 4);

        s.txtName = Make.Typer("txtName", 2, 3.2f);
        s.txtDescription = Make.Typer("txtDescription", 2, 2.4f);
        s.guiIconWindow = Make.Quad("guiIconWindow", 8, 1.5f);
        s.pbSpeed = Make.Quad("pbSpeed", 3, 0).gameObject.AddComponent<ProgressBar3D>();
        s.pbShieldStr = Make.Quad("pbShieldStr", 3, -0.5f).gameObject.AddComponent<ProgressBar3D>();
        s.pbShieldRegen = Make.Quad("pbShieldRegen", 3, -1).gameObject.AddComponent<ProgressBar3D>();
        s.pbWeapons = Make.Quad("pbWeapons", 3, -1.5f).gameObject.AddComponent<ProgressBar3D>();
        s.lblLevel = Make.Text("lblLevel", 2, 0.8f);
        s.guiNotEnoughMoney = Panel("guiNotEnoughMoney", -2, 1.5f, "NOT ENOUGH CREDITS", false);
        s.guiNotRoom = Panel("guiNotRoom", -2, 2.2f, "NO ROOM IN THE RACK", false);
        Make.Text("lblCreds", 5, 4.6f, "CREDITS:");
        s.txtCreds = Make.Text("txtCreds", 7, 4.6f);
        // The three selection panels share one spot at (-4, 3.4). Only the ship panel starts
        // active, so the scene opens on ships with the other two hidden in the same place.
        s.shipSelection = Panel("shipSelection", -4, 3.4f, "SHIPS", true);
        s.weaponSelection = Panel("weaponSelection", -4, 3.4f, "WEAPONS", false);
        s.sidekickSelection = Panel("sidekickSelection", -4, 3.4f, "SIDEKICKS", false);
        s.lockedIcon = Panel("lockedIcon", -4, 2.6f, "LOCKED", false);

        s.shipButton = Tab("btnShip", -7, 4.6f);
        s.weaponButton = Tab("btnWeapons", -4.5f, 4.6f);
        s.sidekickButton = Tab("btnSidekick", -2, 4.6f);
        // Back, Prev and Next, like btnLevel at the end, are kept in no guiShop field.
        Make.Button("btnBack", -9, 4.6f);
        Make.Button("btnPrev", -8.5f, 0);
        Make.Button("btnNext", 0, 0);
        s.weaponRackIcons = new Renderer[3];
        // Rack slot i sits at x = -7 + 2.5i, so slots 0, 1 and 2 land at -7, -4.5 and -2, the same
        // x positions as the three tabs. Each slot keeps only the button's renderer.
        for (int i = 0; i < 3; i++) s.weaponRackIcons[i] = Make.Button("GUIWeaponRack" + i, -7 + 2.5f * i, -4).renderer;
        s.btnBuy = Make.Button("btnBuy", 3, -3);
        // Each of the two action buttons gets a text at its own position that is handed the
        // button's transform; the text under btnRefit is the one stored as btnSelectRemove.
        s.txtBuyUpgrade = Make.Text("txtBuyUpgrade", 3, -3, "Buy", s.btnBuy.transform);
        s.btnRefit = Make.Button("btnRefit", 6, -3);
        s.btnSelectRemove = Make.Text("btnSelectRemove", 6, -3, "SELECT", s.btnRefit.transform);
        s.lblPrice = Make.Text("lblPrice", 2.5f, -4.2f, "price:");
        s.txtPrice = Make.Text("txtPrice", 4.5f, -4.2f);
        s.lblCr = Make.Text("lblCr", 6, -4.2f, "CR").gameObject;
        Make.Button("btnLevel", 8.5f, -5);
    }

    static void LevelSelector()
    {
        var gui = Make.Obj("GUILevelSelector");
        Make.Audio(gui);
        var sel = gui.AddComponent<guiLevelSelector>();
        var m = gui.AddComponent<MasterLevelSelector>();
        // The chained assignment gives guiLevelSelector and MasterLevelSelector the same level
        // catalog, and the selector keeps a reference to the master on the same object.
        sel.sndClick = Make.Clip("click"); sel.catLevels = m.catLevels = Catalogs.Levels; sel.masterLevelSelector = m;
        Make.MainCamera(gui);
        Make.Fader();

        m.txtName = Make.Typer("txtName", 1, 4);
        m.txtDescription = Make.Typer("txtDescription", 1, 3.2f);
        m.screenshot = Make.Quad("screenshot", -5, 2);
        // The map preview lies off the menu plane; its camera orbits it on a CamPivot that two
        // fingers turn and lift.
        m.mapSpawn = Make.Obj("MapSpawn", 200, 0, 0).transform;
        var pivot = Make.Obj("MapPivot", 200, 0, 0).AddComponent<CamPivot>();
        // The camera starts at (200, 3, -8), which is the pivot's position (200, 0, 0) plus
        // cameraOffset (0, 3, -8), and it is handed the pivot's transform.
        m.cameraMap = Make.Obj("MapCamera", 200, 3, -8, pivot.transform).transform;
        m.cameraMap.gameObject.AddComponent<Camera>();
        m.cameraOffset = new Vector3(0, 3, -8);
        // The camera's starting height of 3 lies inside the minY to maxY range of 1 to 8.
        pivot.cam = m.cameraMap; pivot.sensX = 0.5f; pivot.sensY = 0.05f; pivot.minY = 1; pivot.maxY = 8;

        // None of these four buttons is stored on the selector scripts.
        Make.Button("btnBack", -8, 4.5f);
        Make.Button("btnNext", 6, -2);
        Make.Button("btnTutorial", -4, -4.5f);
        Make.Button("btnStart", 6, -4.5f);
    }
}
