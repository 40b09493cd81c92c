/*
 * Eight serializable values, each naming one scene of the game.
 */
using System;

[Serializable]
public enum SCENES {
    INTRO,
    MENU,
    SHOP,
    LEVEL,
    OPTIONS,
    EPISODE_END,
    EPISODE_BEGIN,
    EPISODE_SELECT
}
