/*
 * Moves a pooled pickup leftward at a fixed speed and names its object after bonusType, so the
 * player ship can tell ammo from money on contact. It returns itself to BonusMaster's pool when
 * hit or once it leaves view.
 */
using UnityEngine;

[System.Serializable] public class bonusItem : MonoBehaviour {
	private Transform cacheTransform;
	
	public SPAWN_MODE bonusType;
	private float velocity = 2.7f;
	
	private bool isActive;
	
	public void Start () {
		cacheTransform = transform;
	
		switch (bonusType) {
			case SPAWN_MODE.AMMO: 			name = "ammo" 	; 	break;
			case SPAWN_MODE.MONEY: 			name = "money" 	; 	break;
			case SPAWN_MODE.BONUS_LEVEL: 	name = "level" 	; 	break;
		}
	}

	public void FixedUpdate () {
		Vector3 pos = cacheTransform.position;
		pos.x = cacheTransform.position.x - velocity * Time.deltaTime;
		cacheTransform.position = pos;
	}
	
	public void OnBecameVisible() {
		isActive = true;
	}
	
	/// <summary>
	/// isActive makes leaving view count only after the item has been seen, so a pickup spawned off
	/// screen is not despawned at once. Clearing it on collision stops a second despawn.
	/// </summary>
	public void OnBecameInvisible() {
		if (isActive)
			BonusMaster.pool.Despawn(cacheTransform);
	}
	
	public void OnCollisionEnter() {
		FXMaster.ShowFX("BONUS_EFFECT", cacheTransform.position);
		isActive = false;
		BonusMaster.pool.Despawn(cacheTransform);
	}
}
