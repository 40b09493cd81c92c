/*
 * A destructible part of a larger enemy that reads damage from shot names the same way Enemy does.
 * At zero hitpoints it scores, hides its linked weapon and part, shows the destroyed version and
 * deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class EnemyHitArea : MonoBehaviour {
	
	public float hitpoints;
	public bool isHit;
	public int hitTimeout;
	public bool isDestroyed;
	public GameObject weaponLinked;
	public GameObject destroyedPart;
	public GameObject part;
	public int points;
	public string explosionFX = "EXPLOSION_BIG";
	public Renderer cacheRenderer;
	Color cacheColor;
	NaveJugador player;
	public virtual void Start (){
		// Falls back to this object's renderer when none is assigned in the inspector.
		if(cacheRenderer == null) cacheRenderer = renderer;
		cacheColor = cacheRenderer.material.color;
		isDestroyed = false;
		player = MasterGame.player;
	}
	
	public virtual void OnParticleCollision ( GameObject other ){
		string[] vars = null;
		if( other.tag == "playergun" && !isDestroyed ) {
			vars = other.name.Split("-"[0]);
			hitpoints -= int.Parse(vars[0]);
			isHit = true;
			hitTimeout = 3;
		}
		// This check sits outside the tag test, so any particle hit re-checks the hitpoints.
		if(hitpoints <= 0) KillThisShip(true);
	}
	
	public virtual void FixedUpdate (){
		if( !isDestroyed && isHit == true ){
			cacheRenderer.material.color = Color.red;
			if(hitTimeout > 0) hitTimeout--;
			else cacheRenderer.material.color = cacheColor;
		}
	}
	
	/// <summary>
	/// Unlike Enemy, the part is not despawned to a pool; it is only deactivated.
	/// </summary>
	public virtual void KillThisShip ( bool earnPoints ){
		if(earnPoints == true) {
			MasterGame.score += points;
			MasterGame.enemiesDestroyed += 1;
			FXMaster.ShowFX(explosionFX, transform.position);
		}
		isDestroyed = true;
		if(weaponLinked != null) weaponLinked.SetActive(false);
		if(part != null) part.SetActive(false);
		if(destroyedPart != null) destroyedPart.SetActive(true);
		gameObject.SetActive(false);
	}
}
