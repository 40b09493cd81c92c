// The game levels LEVEL0 (tutorial), LEVEL1 and LEVEL2: one builder with per-level data.
using UnityEngine;

static partial class Scenes
{
    static void GameLevel(int n) { }
}
