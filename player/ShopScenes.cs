// Scenes SHOP (the hangar) and LEVEL (the level selector), as the editor's scene files hold them.
using UnityEngine;

static partial class Scenes
{
    static void Shop() { }
    static void LevelSelector() { }
}
