/*
 * Serializable values naming one of the three spatial axes.
 */
using System;

[Serializable]
public enum ConstraintAxis {
    X,
    Y,
    Z
}
