// Scenes INTRO, MENU, OPTIONS, EPISODE_SELECT, EPISODE_BEGIN and EPISODE_END, as the editor's scene
// files hold them.
using UnityEngine;

static partial class Scenes
{
    /// <summary>
    /// Builds the intro scene: a loader holding all four catalogs, a music object, a play timer, a
    /// camera with screen effects, and a fader.
    /// </summary>
    static void Intro()
    {
        var loader = Make.Obj("IntroLoader").AddComponent<IntroLoader>();
        // Reads the Catalogs fields, so Catalogs.Build must already have run.
        loader.catLevels = Catalogs.Levels; loader.catWeapons = Catalogs.Weapons;
        loader.catPlayer = Catalogs.Player; loader.catChapters = Catalogs.Chapters;
        var music = Make.Obj("Music");
        music.tag = "music";
        var mm = music.AddComponent<MusicManager>();
        // Two AudioSource components sit on the same music object; one becomes player and the
        // other playerAlt.
        mm.player = Make.Audio(music); mm.playerAlt = Make.Audio(music);
        // The playlist order is menu first, then mission-complete, then mission-failed.
        mm.mainPlayList = new[] { Make.Clip("menu"), Make.Clip("mission-complete"), Make.Clip("mission-failed") };
        mm.volumeInterval = 0.5f;
        var kept = Make.Obj("PlayTimer");
        kept.AddComponent<PlayTimer>(); kept.AddComponent<DontDestroy>();
        // Passing a null guiManager means MainCamera adds no TouchPointer, so nothing in this
        // scene forwards touches to a GUI object.
        var cam = Make.MainCamera(null).gameObject;
        cam.AddComponent<VolumeAdj>(); cam.AddComponent<FastBloom>(); cam.AddComponent<PrefsSetupFX>();
        Make.Fader();
    }

    /// <summary>
    /// Builds the menu: start buttons, a hidden column of profile buttons with captions, and a
    /// camera whose touch and pad pointers both send to the same guiManager object.
    /// </summary>
    static void Menu()
    {
        var gui = Make.Obj("guiManager");
        gui.AddComponent<guiManager>();
        var menu = gui.AddComponent<guiMainMenu>();
        Make.Audio(gui);
        menu.sndClick = Make.Clip("click");
        menu.startButtons = Make.Obj("startButtons");
        var start = Make.Button("Start", 0, 1, menu.startButtons.transform);
        var options = Make.Button("Options", 0, 0, menu.startButtons.transform);
        // The Rate button is nested inside its own rateButton container, which sits inside
        // startButtons; menu.rateButton refers to the container, not to the button itself.
        menu.rateButton = Make.Obj("rateButton", 0, -1, 0, menu.startButtons.transform);
        var rate = Make.Button("Rate", 0, -1, menu.rateButton.transform);
        menu.profileButtons = Make.Obj("profileButtons");
        var captions = new TextMesh[3];
        var profiles = new GameObject[3];
        // Three profile buttons at x = 4 and y = 1, 0 and -1, each with a caption TextMesh as its
        // child; the captions go to MenuLoader.
        for (int i = 0; i < 3; i++)
        {
            profiles[i] = Make.Button("Profile" + (i + 1), 4, 1 - i, menu.profileButtons.transform);
            captions[i] = Make.Text("Caption" + (i + 1), 4, 1 - i, "", profiles[i].transform);
        }
        // The profile column starts inactive, while the start buttons start active.
        menu.profileButtons.SetActive(false);
        Make.Obj("MenuLoader").AddComponent<MenuLoader>().profileCaptions = captions;
        var cam = Make.MainCamera(gui).gameObject;
        var pad = cam.AddComponent<PadPointer>();
        pad.guiManager = gui;
        // The pointer quad starts at (0, 1), the position of Start, which is also the default
        // button.
        pad.pointer = Make.Quad("pointer", 0, 1, -0.5f).transform;
        // The neighbour numbers line up with positions in this array: 0 Start, 1 Options, 2 Rate,
        // 3 to 5 the profiles. For example, from Start down is 1 and right is 3; from Profile2 up
        // is 3, down is 5 and left is 0.
        pad.buttonTree = new[]
        {
            Node(start, -1, 1, -1, 3, 0), Node(options, 0, 2, -1, 3, 1), Node(rate, 1, -1, -1, 3, 1),
            Node(profiles[0], -1, 4, 0, -1, 3), Node(profiles[1], 3, 5, 0, -1, 4), Node(profiles[2], 4, -1, 0, -1, 5),
        };
        pad.defaultButton = start;
        Make.Fader();
    }

    /// <summary>
    /// Wraps a button with its up, down, left, right and disabledJump indices.
    /// </summary>
    static Button Node(GameObject button, int up, int down, int left, int right, int disabledJump) =>
        new Button { button = button, nav = new ButtonNavi { up = up, down = down, left = left, right = right, disabledJump = disabledJump } };

    /// <summary>
    /// Builds the options screen: three setting buttons, each with a label at x = -3 on its row; a
    /// back button; a sensitivity window with minus, plus and a bar; and a controller window at x =
    /// 4.
    /// </summary>
    static void Options()
    {
        var gui = Make.Obj("guiManager");
        var opt = gui.AddComponent<guiOptions>();
        Make.Audio(gui);
        opt.sndClick = Make.Clip("click");
        opt.lblMusic = Make.Text("lblMusic", -3, 2);
        opt.lblScreenFX = Make.Text("lblScreenFX", -3, 1);
        opt.lblControlMode = Make.Text("lblControlMode", -3, 0);
        // These four buttons are kept in no guiOptions field.
        Make.Button("MUSIC", 0, 2); Make.Button("EFFECTS", 0, 1); Make.Button("CONTROL", 0, 0); Make.Button("BACK", 0, -3);
        opt.sensitivityWindow = Make.Obj("sensitivityWindow", 0, -1.5f);
        Make.Button("btnMinus", -3, -1.5f, opt.sensitivityWindow.transform);
        Make.Button("btnPlus", 3, -1.5f, opt.sensitivityWindow.transform);
        var bar = Make.Quad("sensitivityBar", 0, -1.5f, 0, opt.sensitivityWindow.transform);
        // The bar is scaled 4 wide and 0.3 high before ProgressBar3D is added to it.
        bar.transform.localScale = new Vector3(4, 0.3f, 1);
        opt.sensitivityPB = bar.gameObject.AddComponent<ProgressBar3D>();
        opt.controllerWindow = Make.Obj("controllerWindow", 4, -1.5f);
        opt.controllerString = Make.Text("controllerString", 4, -1.5f, "", opt.controllerWindow.transform);
        opt.controllerName = Make.Text("controllerName", 4, -2, "", opt.controllerWindow.transform);
        var cam = Make.MainCamera(gui).gameObject;
        cam.AddComponent<FastBloom>(); cam.AddComponent<PrefsSetupFX>();
        Make.Fader();
    }

    /// <summary>
    /// Builds the episode select screen: one episode button, a back button, a camera and a fader;
    /// the selector gets the chapter catalog.
    /// </summary>
    static void EpisodeSelect()
    {
        var gui = Make.Obj("guiManager");
        var sel = gui.AddComponent<guiChapterSelector>();
        Make.Audio(gui);
        sel.sndClick = Make.Clip("click");
        sel.catChapters = Catalogs.Chapters;
        Make.Button("GUIEpisode1", 0, 0);
        Make.Button("btnBack", 0, -3);
        Make.MainCamera(gui);
        Make.Fader();
    }

    /// <summary>
    /// Episode begin and episode end share one screen layout and the same 12 second waitTime; they
    /// differ only in the loader component.
    /// </summary>
    static void EpisodeBegin()
    {
        var loader = Make.Obj("EpisodeBeginLoader").AddComponent<EpisodeBeginLoader>();
        (loader.episodeTitle, loader.episodeSubtitle, loader.episodeDescription) = EpisodeScreen();
        loader.catChapters = Catalogs.Chapters;
        loader.waitTime = 12;
    }

    static void EpisodeEnd()
    {
        var loader = Make.Obj("GameOverLoader").AddComponent<GameOverLoader>();
        (loader.episodeTitle, loader.episodeSubtitle, loader.episodeDescription) = EpisodeScreen();
        loader.catChapters = Catalogs.Chapters;
        loader.waitTime = 12;
    }

    /// <summary>An episode screen's title, subtitle and description, its camera and fader.</summary>
    static (Typewriter, Typewriter, Typewriter) EpisodeScreen()
    {
        // Camera and fader come first; the null guiManager leaves this camera without a
        // TouchPointer.
        Make.MainCamera(null);
        Make.Fader();
        // The tuple order (title, subtitle, description) matches the deconstruction in both
        // callers; the three typers stand at y = 2, 1 and -1.
        return (Make.Typer("episodeTitle", 0, 2), Make.Typer("episodeSubtitle", 0, 1), Make.Typer("episodeDescription", 0, -1));
    }
}
