/*
 * Three serializable values, each naming an input control scheme.
 */
using System;

[Serializable]
public enum CONTROL_MODE {
    CONTROLLER,
    JOYSTICK_TOUCH,
    RELATIVE_DRAG
}
