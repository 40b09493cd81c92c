/*
 * Three serializable values, each naming a song that can be played.
 */
using System;

[Serializable]
public enum SONGS {
    MENU,
    MISSION_COMPLETE,
    MISSION_FAILED
}
