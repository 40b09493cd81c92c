/*
 * Seven serializable values, each naming a kind of weapon.
 */
using System;

[Serializable]
public enum WEAPON_TYPE {
    GUN,
    FIXED_GUN,
    LASER_CANNON,
    ANIMATION_WEAPON,
    MISSILE,
    TEMPLATE_GUN,
    BURST_GUN
}
