/*
 * Player particle shots reduce an enemy's hitpoints and flash it red, free movers drift in a
 * straight line, and on death the enemy scores, explodes, pushes nearby bodies and returns to the
 * pool. Any collision kills it at once.
 */
using UnityEngine;

[System.Serializable]
public class Enemy : MonoBehaviour {
	
	public float hitpoints;
	public bool isHit;
	public int hitTimeout;
	public int points;
	public EnemyWeapon weapon;
	public string explosionType = "EXPLOSION";
	public bool shockwave;
	public float explosionRadius;
	public float explosionForce;
	public bool onScreen;
	public bool hasFreeMove;
	public SPAWN_MODE bonus;
	Vector3 velocity;
	Vector3 referenceDelta;
	Vector3 finalVector;
	public Renderer cacheRenderer;
	Transform cacheTransform;
	Rigidbody cacheRigidbody;
	Color cacheColor;
	NaveJugador player;
	public LayerMask layer = 0x100;
	public virtual void WaitforShoot ( float time ) {
		if(weapon != null) StartCoroutine(weapon.DelayFire());
	}
	
	public virtual void Start (){
		if(renderer != null) cacheRenderer = renderer;
		// Stores the original colour so FixedUpdate can restore it after the hit flash.
		cacheColor = cacheRenderer.material.color;
		player = MasterGame.player;
		cacheTransform = transform;
		cacheRigidbody = rigidbody;
	}
	
	public virtual void OnParticleCollision ( GameObject other ){
		if(other.tag == "playergun") RecieveDamage( other.name );
	}
	
	public virtual void OnCollisionEnter (){
		KillThisShip(true);
	}
	
	public virtual void RecieveDamage ( string gun ){
		// The shot's object name carries its damage before the first dash, so a particle object
		// named 5-x deals 5 damage.
		string[] vars = gun.Split("-"[0]);
		Debug.Log("HIT: " + gun + " damage.");
		hitpoints -= int.Parse(vars[0]);
		isHit = true;
		hitTimeout = 3;
		if(hitpoints <= 0) KillThisShip(true);
	}
	
	public virtual void FixedUpdate (){
		if( isHit == true ){
			cacheRenderer.material.color = Color.red;
			// The red flash lasts three fixed steps after the last hit before the saved colour
			// returns; isHit stays true, so the colour is rewritten every step.
			if(hitTimeout > 0) hitTimeout--;
			else cacheRenderer.material.color = cacheColor;
		}
		if(hasFreeMove == true) MoveObject();
	}
	
	public virtual void OnSpawned (){
		onScreen = false;
	}
	
	public virtual void OnBecameVisible (){
		onScreen = true;
		collider.enabled = true;
	}
	
	public virtual void OnBecameInvisible (){
		// Only free movers that have already been seen are despawned, without points, when they
		// leave view.
		if( onScreen == true && hasFreeMove == true) KillThisShip(false);
		collider.enabled = false;
	}
	
	public virtual void KillThisShip ( bool earnPoints ){
		RaycastHit[] cast;
		// The activeSelf check keeps an already inactive enemy from scoring or despawning a second
		// time.
		if( gameObject.activeSelf == true ) {
			if( earnPoints == true ){
				MasterGame.score += points;
				MasterGame.enemiesDestroyed += 1;
				FXMaster.ShowFX( explosionType, cacheTransform.position);
				if(bonus != SPAWN_MODE.NONE) MasterGame.bonusMaster.SpawnBonus(bonus, cacheTransform.position);
			}
			if( shockwave == true ){
				cast = Physics.SphereCastAll(cacheTransform.position, explosionRadius, Vector3.up, 0.1f, layer );
				
				foreach (RaycastHit hit in cast) { 
					 hit.rigidbody.AddExplosionForce(explosionForce, cacheTransform.position, explosionRadius, 0,ForceMode.Force);
				}
			}
			// The iTween mover is removed before the object goes back to the pool.
			Destroy( gameObject.GetComponent(typeof(iTween)) );
			MasterGame.enemyPoolManager.Despawn(cacheTransform);
		}
	}
	
	public virtual void LaunchInitialDirection ( Vector3 startDirection ){
		velocity = startDirection;
	}
	
	public virtual void MoveObject (){
    	finalVector = velocity * Time.deltaTime;
    	cacheTransform.Translate(new Vector3(finalVector.x, finalVector.y, 0), Space.World);
	}
}
