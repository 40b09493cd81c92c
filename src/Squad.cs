using System;
using UnityEngine;

/// <summary>
/// One formation: number copies of enemyPrefab, each spawned delay seconds after the one before, on
/// path at the given speed.
/// </summary>
[Serializable]
public class Squad {
    public float time;
    public GameObject enemyPrefab;
    public int number;
    public float speed;
    public float delay; //latencia entre la aparicion de cada nave
    public bool attachToPath = true;
    public GameObject path; //ruta que sigue la formacion
    public bool rotateEnemyToPath;
    public Vector3 startPos;
    public Vector3 startDirection;
    /// <summary>
    /// One spawn mode entry per bonus this squad can drop.
    /// </summary>
    public SPAWN_MODE[] bonus;
}
