// Every scene the build holds, by the index SCENES gives it, and the game levels by id.
using UnityEngine;

static partial class Scenes
{
    public static void Register()
    {
        Engine.AddScene((int)SCENES.INTRO, "INTRO", Intro);
        Engine.AddScene((int)SCENES.MENU, "MENU", Menu);
        Engine.AddScene((int)SCENES.SHOP, "SHOP", Shop);
        Engine.AddScene((int)SCENES.LEVEL, "LEVEL", LevelSelector);
        Engine.AddScene((int)SCENES.OPTIONS, "OPTIONS", Options);
        Engine.AddScene((int)SCENES.EPISODE_END, "EPISODE_END", EpisodeEnd);
        Engine.AddScene((int)SCENES.EPISODE_BEGIN, "EPISODE_BEGIN", EpisodeBegin);
        Engine.AddScene((int)SCENES.EPISODE_SELECT, "EPISODE_SELECT", EpisodeSelect);
        Engine.AddScene(8, "LEVEL0", () => GameLevel(0));
        Engine.AddScene(9, "LEVEL1", () => GameLevel(1));
        Engine.AddScene(10, "LEVEL2", () => GameLevel(2));
    }
}
