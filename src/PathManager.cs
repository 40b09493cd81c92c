/*
 * Sends each follower along a shared iTween path, staggered by delay, despawns followers that
 * finish, and returns the path to its pool once none remain. Non-looping runs call WaitforShoot on
 * start and Clean on completion; looping runs use neither, so their follower slots stay set.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class PathManager : MonoBehaviour {

	
	public Transform[] path;
	public GameObject[] followers;
	public float delay;
	public float velocity;
	public bool rotateEnemyToPath;
	int waitInterval;
	int FRAME_WAIT = 100;
	Hashtable args;
	public virtual void OnDrawGizmos (){
		iTween.DrawPath(path, Color.red);
		foreach ( Transform t in path )
			Gizmos.DrawSphere(t.position, 0.2f);
	}
	
	/// <summary>
	/// Waits past FRAME_WAIT fixed steps, then checks every step for an empty follower list.
	/// </summary>
	public virtual void FixedUpdate (){
		if(waitInterval > FRAME_WAIT) TestForPathClean();
		else waitInterval++;
	}
	
	/// <summary>
	/// Follower i starts after delay times i, so with a delay of 0.5 the third follower waits 1
	/// second.
	/// </summary>
	public virtual IEnumerator StartPath ( iTween.LoopType loopMode, iTween.EaseType easeMode ) {
		int i = 0;
		for( i = 0 ; i < followers.Length ; i++ ){
			if(loopMode == iTween.LoopType.none){
				
				args = new Hashtable   {
				      {"path", path},
				      {"time", velocity}, 
				      {"movetopath", false},
				      {"delay", delay * i},
				      {"looptype", loopMode},
				      {"easetype", easeMode},
				      {"onstart", "WaitforShoot"},
				      {"onstarttarget", followers[i]},
				      {"onstartparams", delay *i},
					  {"oncomplete", "Clean"},
					  {"oncompletetarget", gameObject},
					  {"orienttopath", rotateEnemyToPath},
				      {"oncompleteparams", i} };
			}
			else {
				args = new Hashtable   {
				      {"path", path},
				      {"time", velocity}, 
				      {"delay", delay * i},
				      {"looptype", loopMode},
				      {"easetype", easeMode},
				      {"movetopath", true} };
			}
			iTween.MoveTo(followers[i], args);
			
			// One follower is launched per fixed update.
			yield return new WaitForFixedUpdate();
		}
	}
	
	public virtual void Clean ( int followerNum ){
		MasterGame.enemyPoolManager.Despawn(followers[followerNum].transform);
		// TestForPathClean counts the slots that are not null, so nulling this slot marks the
		// follower as done.
		followers[followerNum] = null;
	}
	
	public virtual void TestForPathClean (){
		int pathCount = 0;
		int i;
		for(i = 0 ; i < followers.Length ; i++)
			if(followers[i] != null )
				pathCount ++;
		
		if(pathCount == 0) MasterGame.pathPoolManager.Despawn(transform);
	}
}
