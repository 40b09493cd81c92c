/*
 * Three serializable values naming which mode a shop is in.
 */
using System;

[Serializable]
public enum MODE_SHOP {
    SHIP,
    WEAPONS,
    SIDEKICKS
}
