/*
 * Spawns pickup prefabs from a shared pool. Start publishes the inspector-assigned pool into a
 * static field, and SpawnBonus spawns the ammo crate, money or bonus-level prefab, chosen by mode,
 * at the given position with no rotation.
 */
using System;
using PathologicalGames;
using UnityEngine;
[Serializable]
public class BonusMaster : MonoBehaviour
{
	public SpawnPool poolBonus;
	[NonSerialized]public static SpawnPool pool;
	public GameObject ammoCrate;
	public GameObject bonusMoney;
	public GameObject bonusLevel;
	public float ammoRefill;
	public float baseCreds;
	public string bonusLevelName;
	
	public virtual void Start ()
	{
		BonusMaster.pool = this.poolBonus;
	}
	
	/// <summary>
	/// A call made before any Start has run finds the static pool still null. A mode other than the
	/// three listed only logs.
	/// </summary>
	public virtual void SpawnBonus (SPAWN_MODE spawnMode, Vector3 position)
	{
		Debug.Log("BONUS SPAWN:" + spawnMode);
		if (spawnMode == SPAWN_MODE.AMMO) {
			BonusMaster.pool.Spawn(this.ammoCrate.transform, position, Quaternion.identity);
		} else if (spawnMode == SPAWN_MODE.MONEY) {
			BonusMaster.pool.Spawn(this.bonusMoney.transform, position, Quaternion.identity);
		} else if (spawnMode == SPAWN_MODE.BONUS_LEVEL) {
			BonusMaster.pool.Spawn(this.bonusLevel.transform, position, Quaternion.identity);
		}
	}
}
