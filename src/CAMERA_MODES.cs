/*
 * Three serializable values naming how a camera is handled.
 */
using System;

[Serializable]
public enum CAMERA_MODES {
    FREE,
    LOCKED,
    ORBITING
}
