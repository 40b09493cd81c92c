/*
 * Drives a rail camera through a level in two stages. Start calls StartLevel, which uses iTween to
 * move the camRail object along path and the target object along targetPath over the same
 * duration. When the rail tween ends, iTween sends Finish to this object, and Finish starts the
 * boss stage along bossPath and bossTargetPath, which ends in FinishBoss. The camera is never
 * tweened itself: each LateUpdate copies the rail's position to cam and backgroundDrop and turns
 * cam toward target.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MasterBackground : MonoBehaviour
{
    public Transform[] path;
    public Transform[] targetPath;
    public Transform[] bossPath;
    public Transform[] bossTargetPath;
    public GameObject target;
    public GameObject camRail;
    public Transform cam;
    public Transform backgroundDrop;
    /// <summary>
    /// Passed to iTween as the tween time, so it is a duration in seconds: a larger value moves the
    /// camera more slowly.
    /// </summary>
    public float velocity;
    public float bossVelocity;

    private int FRAME_WAIT = 10;
    private iTween tweenRail;
    private iTween tweenTarget;

    /// <summary>
    /// Editor sight aid: the level paths are drawn blue and cyan, the boss paths magenta and
    /// yellow, a red sphere marks each waypoint, and a green line runs from cam to target.
    /// </summary>
    public void OnDrawGizmos()
    {
        iTween.DrawPath(path, Color.blue);
        iTween.DrawPath(targetPath, Color.cyan);
        Gizmos.color = Color.red;
        foreach (Transform t in path) Gizmos.DrawSphere(t.position, .5F);
        foreach (Transform t in targetPath) Gizmos.DrawSphere(t.position, .5F);

        iTween.DrawPath(bossPath, Color.magenta);
        iTween.DrawPath(bossTargetPath, Color.yellow);
        Gizmos.color = Color.red;
        foreach (Transform t in bossPath) Gizmos.DrawSphere(t.position, .5F);
        foreach (Transform t in bossTargetPath) Gizmos.DrawSphere(t.position, .5F);

        Gizmos.color = Color.green;
        Gizmos.DrawLine(cam.position, target.transform.position);
    }

    public void StartLevel(iTween.EaseType easeMode)
    {
        Hashtable hash = null;

        // With movetopath false, the rail starts from where it already is, with no lead-in curve
        // to the path's first point. The oncomplete pair makes iTween call Finish on this object
        // when the rail arrives.
        hash = iTween.Hash("path", path,
                        "movetopath", false,
                        "time", velocity,
                        "easetype", easeMode,
                        "looptype", iTween.LoopType.none,
                        "looktarget", target.transform,
                        "oncomplete", "Finish",
                        "oncompletetarget", this.gameObject);
        iTween.MoveTo(camRail, hash);

        hash = iTween.Hash("path", targetPath,
                        "movetopath", false,
                        "time", velocity,
                        "easetype", easeMode,
                        "looptype", iTween.LoopType.none);
        iTween.MoveTo(target, hash);

        tweenRail = (iTween)camRail.GetComponent(typeof(iTween));
        tweenTarget = (iTween)target.GetComponent(typeof(iTween));
    }

    public void StartBossPath()
    {
        Hashtable hash = null;

        // Unlike the level stage, movetopath is true, so the rail first curves from wherever it
        // stopped onto bossPath's start. No easetype is given, so iTween's default applies.
        hash = iTween.Hash("path", bossPath,
                        "movetopath", true,                        
                        "time", bossVelocity,                        
                        "looptype", iTween.LoopType.none,
                        "looktarget", target.transform,
                        "oncomplete", "FinishBoss",
                        "oncompletetarget", this.gameObject);
        iTween.MoveTo(camRail, hash);

        hash = iTween.Hash("path", bossTargetPath,
                        "movetopath", true,
                        "time", bossVelocity,
                        "looptype", iTween.LoopType.none);
        iTween.MoveTo(target, hash);

        tweenRail = (iTween)camRail.GetComponent(typeof(iTween));
        tweenTarget = (iTween)target.GetComponent(typeof(iTween));
    }

    public void Finish()
    {
        Debug.Log("Level finished playing: boss");
        StartBossPath();
    }

    public void FinishBoss()
    {
        Debug.Log("Level finished playing - boss");
    }

    public void LateUpdate()
    {
        // LateUpdate runs after the tweens have updated this frame, so the camera and the backdrop
        // follow the rail's latest position.
        cam.position = camRail.transform.position;
        backgroundDrop.position = cam.position;
        cam.LookAt(target.transform);
    }

    public void Start()
    {
        StartLevel(iTween.EaseType.linear);
    }

}
