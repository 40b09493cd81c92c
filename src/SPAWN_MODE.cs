/*
 * Seven serializable spawn modes; NONE, value 0, is what an unset field holds.
 */
using System;

[Serializable]
public enum SPAWN_MODE {
    NONE,
    AMMO,
    MONEY,
    BOMB,
    RANDOM,
    BONUS_LEVEL,
    OTHER
}
