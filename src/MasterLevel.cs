/*
 * Runs a level's timeline from its Scene data. Start plays the level song if a "music"-tagged
 * object with a MusicManager exists, stores the expected enemy count in MasterGame, and starts
 * StartWaves. StartWaves waits through each wave and launches its squads as separate delayed
 * coroutines, then shows a warning and instantiates the boss. Squads either move freely from a
 * start position or are handed to a pooled path object that moves them together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class MasterLevel : MonoBehaviour
{
	public Scene level;
	public int sceneNum;
	public float currSpeed;
	public MasterGame masterGame;
	public MasterBackground masterBackground;
	public GameObject warningSign;
	/// <summary>
	/// Added to each squad's startPos, shifting every spawn point 23 units along x.
	/// </summary>
	public Vector3 offsetScreen = new Vector3(23, 0, 0);
	private MusicManager musicManager;
	
	public virtual void Start ()
	{
		GameObject musicPlayer = GameObject.FindWithTag("music");
		if (musicPlayer != null) {
			this.musicManager = (MusicManager)musicPlayer.GetComponent(typeof(MusicManager));
			if (this.musicManager != null)
				this.musicManager.PlaySong(this.level.levelSong);
		}
		MasterGame.totalEnemies = this.GetTotalEnemies();
		this.StartCoroutine(this.StartWaves());
		this.currSpeed = this.level.speed;
		this.masterBackground.bossVelocity = this.level.bossTotalTime;
	}
	
	/// <summary>
	/// Sums `number` over every squad of every wave, plus one for the boss. For example, two waves
	/// with squads of 3 and 2, then 4, give 10.
	/// </summary>
	public virtual int GetTotalEnemies ()
	{
		int totalEnemies = 0;
		for (int i = 0; i < this.level.waves.Length; i++)
		{
			for (int p = 0; p < this.level.waves[i].squads.Length; p++)
			{
				totalEnemies += this.level.waves[i].squads[p].number;
			}
		}
		totalEnemies++; // Boss
		return totalEnemies;
	}
	
	public virtual IEnumerator StartWaves ()
	{
		for (int w = 0; w < this.level.waves.Length; w++)
		{
			this.sceneNum = w;
			// Each wave waits its `time`, launches its squads, then waits `completionTime` before
			// the next wave's wait begins. Squads run in their own coroutines, so these waits do
			// not block them.
			yield return new WaitForSeconds(this.level.waves[w].time);
			this.StartWave(this.level.waves[w].squads);
			yield return new WaitForSeconds(this.level.waves[w].completionTime);
		}
		// With at least one wave, this leaves sceneNum equal to the wave count, marking the boss
		// phase.
		this.sceneNum = this.sceneNum + 1;
		yield return new WaitForSeconds(this.level.bossTimeOut);
		this.ShowWarning();
		// The boss appears 2 s after the warning.
		yield return new WaitForSeconds(2);
		this.SummonBoss();
	}
	
	public virtual void StartWave (Squad[] wave)
	{
		for (int i = 0; i < wave.Length; i++)
		{
			// Each squad's `time` is measured from the moment its wave launches.
			this.StartCoroutine_Auto(this.StartSquad(wave[i], wave[i].time));
		}
	}
	
	public virtual IEnumerator StartSquad (Squad currSquad, float time)
	{
		yield return new WaitForSeconds(time);
		GameObject[] followers = new GameObject[currSquad.number];
		for (int i = 0; i < currSquad.number; i++)
		{
			followers[i] = MasterGame.enemyPoolManager.Spawn(currSquad.enemyPrefab.transform, new Vector3(500, 500, -2000), currSquad.enemyPrefab.transform.rotation).gameObject;
			// Park off-screen so squad members launched together don't collide at their start positions
			followers[i].transform.position = new Vector3(500, 500, -2000);
			followers[i].SetActive(true);
			Enemy currEnemy = (Enemy)followers[i].GetComponent(typeof(Enemy));
			// Bonuses are matched by member index; members beyond the bonus array get none
			// assigned here.
			if (currEnemy != null && i < currSquad.bonus.Length)
				currEnemy.bonus = currSquad.bonus[i];
			// The enemy does not follow a path
			if (!currSquad.attachToPath) {
				followers[i].transform.position = currSquad.startPos + this.offsetScreen;
				currEnemy.LaunchInitialDirection(currSquad.startDirection);
				currEnemy.hasFreeMove = true;
			}
			// One member spawns per physics step, so an N-member squad takes N fixed steps to
			// appear.
			yield return new WaitForFixedUpdate();
		}
		// Generate the path and put all the squad members in it
		if (currSquad.attachToPath) {
			GameObject obj = MasterGame.pathPoolManager.Spawn(currSquad.path.transform).gameObject;
			obj.transform.position = currSquad.startPos + this.offsetScreen;
			PathManager path = (PathManager)obj.GetComponent(typeof(PathManager));
			path.rotateEnemyToPath = currSquad.rotateEnemyToPath;
			path.followers = followers;
			path.velocity = currSquad.speed;
			path.delay = currSquad.delay;
			this.StartCoroutine_Auto(path.StartPath(iTween.LoopType.none, iTween.EaseType.linear));
		}
	}
	
	public virtual void SummonBoss ()
	{
		if (this.musicManager != null)
			this.musicManager.CrossFadeSong(this.level.bossSong);
		// The boss is instantiated rather than pooled, at a fixed x of 35.
		GameObject boss = (GameObject)GameObject.Instantiate(this.level.boss, new Vector3(35, 0, 0), Quaternion.identity);
		this.masterGame.boss = (Boss)boss.GetComponent("Boss");
		// BossMode gets the same bossTotalTime that Start gave the background.
		this.masterGame.BossMode(this.level.bossTotalTime);
	}
	
	public virtual void ShowWarning ()
	{
		GameObject.Instantiate(this.warningSign, this.warningSign.transform.position, this.warningSign.transform.rotation);
	}
}
