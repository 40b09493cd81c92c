// The player's helpers for building scene objects the way the editor's scene files hold them.
using UnityEngine;

static class Make
{
    public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Blank placeholder art.</summary>
    public static Texture2D Art(string name = "blank", int w = 64, int h = 64) => new Texture2D(w, h) { name = name };
    public static AudioClip Clip(string name) => new AudioClip { name = name };

    public static Renderer Quad(string name, float x, float y, float z = 0, Transform parent = null)
    {
        var r = Obj(name, x, y, z, parent).AddComponent<MeshRenderer>();
        r.material.mainTexture = Art();
        return r;
    }

    /// <summary>A button: a blank quad with a collider whose name is what ButtonPress receives.</summary>
    public static GameObject Button(string name, float x, float y, Transform parent = null)
    {
        var go = Quad(name, x, y, 0, parent).gameObject;
        go.AddComponent<BoxCollider>().size = new Vector3(2, 0.8f, 0.2f);
        return go;
    }

    public static TextMesh Text(string name, float x, float y, string text = "", Transform parent = null)
    {
        var t = Obj(name, x, y, 0, parent).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    public static Typewriter Typer(string name, float x, float y, Transform parent = null, float charsPerSecond = 50, float charsPerLine = 30, int lines = 4)
    {
        var go = Text(name, x, y, "", parent).gameObject;
        var t = go.AddComponent<Typewriter>();
        t.charsPerSecond = charsPerSecond; t.charsPerLine = charsPerLine; t.maxVisibleLines = lines;
        return t;
    }

    /// <summary>The main camera, ten units in front of the menu plane, with the TouchPointer that sends
    /// ButtonPress to guiManager.</summary>
    public static Camera MainCamera(GameObject guiManager, float x = 0, float y = 0, float z = -10)
    {
        var go = Obj("Main Camera", x, y, z);
        go.tag = "MainCamera";
        var cam = go.AddComponent<Camera>();
        go.AddComponent<AudioListener>();
        if (guiManager != null)
        {
            var tp = go.AddComponent<TouchPointer>();
            tp.guiManager = guiManager;
            tp.layerMask = -1;
        }
        return cam;
    }

    /// <summary>The fader that SceneManager drives, with its own camera.</summary>
    public static ScreenFader Fader()
    {
        var go = Obj("ScreenFader");
        var f = go.AddComponent<ScreenFader>();
        f.cameraFader = Obj("FaderCamera", 0, 0, -10, go.transform).AddComponent<Camera>();
        f.fadeOutTexture = Art("black");
        f.fadeSpeed = 2;
        return f;
    }

    public static AudioSource Audio(GameObject go) => go.AddComponent<AudioSource>();
}
