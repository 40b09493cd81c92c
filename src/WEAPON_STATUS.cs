/*
 * Four serializable values naming the state a weapon is in.
 */
using System;

[Serializable]
public enum WEAPON_STATUS {
    READY,
    FIRING,
    RELOADING,
    INACTIVE
}
