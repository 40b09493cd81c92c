// Scenes INTRO, MENU, OPTIONS, EPISODE_SELECT, EPISODE_BEGIN and EPISODE_END, as the editor's scene
// files hold them.
using UnityEngine;

static partial class Scenes
{
    static void Intro() { }
    static void Menu() { }
    static void Options() { }
    static void EpisodeSelect() { }
    static void EpisodeBegin() { }
    static void EpisodeEnd() { }
}
