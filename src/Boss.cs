/*
 * Drives a boss through a list of phases. Start first runs the intro: either an iTween move along
 * introPath or fetching the Animator. FixedUpdate then polls TestPhase, which calls NewPhase once
 * every hit area of the current phase reports destroyed. NewPhase advances bossPhase, swaps the
 * phase objects, optionally starts the boss on a cloned path, feeds the animator and enables the
 * new phase's hit areas and weapons. Going past the last phase calls KillBoss instead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class Phase {
	public EnemyHitArea[] hitAreas;
	public GameObject path;
	public EnemyWeapon[] weapons;
	public float speed;
	public GameObject phaseObjects;
}

[System.Serializable] public class Boss : MonoBehaviour {

	public MasterGame masterGame; //tiene que ser asignado del manager del boss
	
	public Transform[] introPath;
	public AnimationClip introAnimation;
	
	public PathManager currPath;
	public Animation currAnimation;
	
	public int bossPhase;
	public Phase[] phases;
	
	public bool isImmortal;
	
	public bool isAnimated;
	
	private Renderer cacheRenderer;
	
	private Transform cacheTransform;
	
	private Animator animator;

	public void OnDrawGizmos() {
		iTween.DrawPath(introPath, Color.red);
	}
	
	public void Start () {
		cacheRenderer = renderer;
		cacheTransform = transform;
		
		EnterBoss();
	}
	
	public void FixedUpdate () {
		TestPhase();
	}

	public void EnterBoss() {
		// A value of -1 keeps TestPhase idle until NewPhase raises it to 0. Without the animator,
		// iTween calls NewPhase when the 5-second intro path ends.
		bossPhase = -1;
		isImmortal = true;
		
		if(!isAnimated) {
			GameObject Obj = this.gameObject;

			Hashtable Params = new Hashtable();
			Params.Add("path", introPath);
			Params.Add("time", 5);
			Params.Add("onComplete", "NewPhase");
			Params.Add("onCompleteTarget", this.gameObject);
		
			iTween.MoveTo(Obj, Params);
		} else
			animator = GetComponent(typeof(Animator)) as Animator;
			
		isImmortal = false;
	}
	
	public void KillBoss() {
		FXMaster.ShowFX("EXPLOSION_BIG", transform.position);
		masterGame.ShakeCam();

		masterGame.GameOver(1);
		
		Destroy(gameObject);
	}

	public void NewPhase() {
		GameObject[] followers = new GameObject[1];
		GameObject pathObject;
		
		bossPhase ++;
		
		// Example: with 3 phases, the fourth call makes bossPhase 3, so the boss dies instead of
		// indexing phases.
		if(bossPhase >= phases.Length)
			KillBoss();
		else
		{
			//movemos el objeto final de la fase a su puesto de esa fase - si es que tiene algun objeto (like islas)
			if(phases[bossPhase].phaseObjects != null) {
				phases[bossPhase].phaseObjects.SetActive(true);
				// The previous phase's objects are hidden only when the new phase has objects of
				// its own to show.
				if(bossPhase > 0 && phases[bossPhase - 1].phaseObjects != null)
					phases[bossPhase - 1].phaseObjects.SetActive(false);
			}
			
			if(phases[bossPhase].path != null) {
				// The path prefab is cloned at its own position. The boss is the path's only
				// follower and ping-pongs along it at the phase speed.
				pathObject = Instantiate(phases[bossPhase].path, phases[bossPhase].path.transform.position, Quaternion.identity) as GameObject;
				currPath = pathObject.GetComponent(typeof(PathManager)) as PathManager;
				
				if(currPath != null) {
					followers[0] = gameObject;
					currPath.followers = followers;
					
					currPath.velocity = phases[bossPhase].speed;
					
					StartCoroutine(currPath.StartPath(iTween.LoopType.pingPong, iTween.EaseType.easeInOutQuad));
				}
			}
			
			if(isAnimated) {
				// Phase 0 sets no trigger, so the animator gets a phase transition only from the
				// second phase on.
				if(bossPhase > 0)
					animator.SetTrigger("phase");

				animator.SetInteger("bossPhase", bossPhase);
			}
			
			ActivatePhase(bossPhase);
		}
	}

	public void ActivatePhase(int bossPhase) {
		int i = 0;
			
		foreach(EnemyHitArea ea in phases[bossPhase].hitAreas) {
			phases[bossPhase].hitAreas[i].gameObject.SetActive(true);
			i++;
		}
		
		i = 0;
		
		foreach (EnemyWeapon d in phases[bossPhase].weapons) {
			phases[bossPhase].weapons[i].gameObject.SetActive(true);
			StartCoroutine(phases[bossPhase].weapons[i].DelayFire());
			i++;
		}
	}
	
	public void TestPhase() {
		int cont = 0;
		int i = 0;
		
		if(bossPhase != -1 && bossPhase < phases.Length) {
			foreach(EnemyHitArea ea in phases[bossPhase].hitAreas) {
				if(phases[bossPhase].hitAreas[i].isDestroyed == false)
					cont++;
	
				i++;
			}
			
			// A phase with no hit areas leaves cont at 0, so it ends on the next FixedUpdate.
			if(cont == 0)
				NewPhase();
		}
	}
}
