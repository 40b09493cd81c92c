using System;
using UnityEngine;

/// <summary>
/// A named group of squads that starts at a set time within a scene.
/// </summary>
[Serializable]
public class Wave {
    public string name;
    public int idScene; //id del scene. no confundir!
    public float time;
    public float completionTime;
    public Squad[] squads;
}
