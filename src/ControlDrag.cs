/*
 * Moves the player ship by touch drag. The first touch's per-frame delta, scaled by sensitivity
 * and the screen aspect, becomes a step that is capped at thrusterPower times deltaTime. That step
 * is subtracted from the rigidbody position, which is then clamped to the screen bounds computed
 * in Start. The ship pitches with the vertical step, and touches that begin inside the three
 * button rects change weapon, pause, or toggle autofire.
 */
using UnityEngine;

[System.Serializable] public class ControlDrag : MonoBehaviour
{
	public Camera cam;
	public NaveJugador player;
	public Vector3 vectorDestino;
	private float maxTilt = 30;

	public Rect bounds;
	public Vector2 offsetBounds;
	
	public Rect changeWeaponBounds;
	public Rect fireWeaponBounds;
	public Rect btnPauseBounds;
	
	private Vector3 posTemp;
	private float velocity;
	
	private Rigidbody cacheRigidbody;
	
	private float sensitivity;
	
	private float screenRatio;
	
	public void Awake () {
	}
	
	public void Start () {
		sensitivity = CatProfiles.sensitivity;
	
		cacheRigidbody = rigidbody;
		
		velocity = player.stats.thrusterPower;

		screenRatio = (float)Screen.width/Screen.height;
		
		Debug.Log("RATIO: " + screenRatio);
		
		// Screen corners are projected at a depth of minus the camera's z, then pulled inward by
		// offsetBounds on each side.
		bounds.x = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z)).x + offsetBounds.x;
		bounds.y = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z)).y + offsetBounds.y;
		bounds.xMax = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelRect.width, Camera.main.pixelRect.height, -Camera.main.transform.position.z)).x - offsetBounds.x;
		bounds.yMax = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelRect.width, Camera.main.pixelRect.height, -Camera.main.transform.position.z)).y - offsetBounds.y;
	}

    public void Update ()
    {
		if (Input.touchCount > 0) {
			Touch[] touch = Input.touches;
	
			// The delta is divided by the lower-left bound, so that corner's sign and size scale
			// the step. Example: bounds.x -8, a 4 px drag, sensitivity 1 and ratio 1.5 give 4 ×
			// (-1/8) × 1.5 × 2.5 = -1.875, and subtracting it moves the ship right.
			vectorDestino = new Vector3(
				(touch[0].deltaPosition.x * (1/bounds.x) * sensitivity * screenRatio * 2.5f), 
				touch[0].deltaPosition.y * (1/bounds.y) * sensitivity * 2.5f, 
				0);

			// Every touch is checked, but only in its Began phase, so a held finger presses each
			// button once.
			for(int i = 0; i < Input.touches.Length; i++) {
				if(changeWeaponBounds.Contains(Input.touches[i].position) == true && Input.touches[i].phase == TouchPhase.Began) {
					player.ChangeWeapon();
					Debug.Log("CHANGE WEAPON!");
				}

				if(btnPauseBounds.Contains(Input.touches[i].position) == true && Input.touches[i].phase == TouchPhase.Began)
					player.masterGame.Pause();
				
				if(fireWeaponBounds.Contains(Input.touches[i].position) == true && Input.touches[i].phase == TouchPhase.Began)
					player.autofire = !player.autofire;
			}
		} else {
			// With no touch there is no step, which also levels the tilt to 0 degrees.
			vectorDestino = Vector3.zero;
		}
		

		// The step is limited to this frame's thrust: velocity 10 at deltaTime 0.02 allows at most
		// 0.2 units.
		vectorDestino.x = Mathf.Clamp(vectorDestino.x, -velocity * Time.deltaTime, velocity * Time.deltaTime);
				Vector3 pos = cacheRigidbody.position;
				pos.x = Mathf.Clamp(cacheRigidbody.position.x - vectorDestino.x, bounds.x, bounds.xMax);
				cacheRigidbody.position = pos;

		vectorDestino.y = Mathf.Clamp(vectorDestino.y, -velocity * Time.deltaTime, velocity * Time.deltaTime);
		
				pos = cacheRigidbody.position;
				pos.y = Mathf.Clamp(cacheRigidbody.position.y - vectorDestino.y, bounds.y, bounds.yMax);
				cacheRigidbody.position = pos;
		
				// InverseLerp maps the clamped step y from -velocity*deltaTime..velocity*deltaTime to 0..1;
				// subtracting 0.5 and scaling by 30 gives -15..15 degrees. y = 0 gives 0 degrees.
				cacheRigidbody.rotation = Quaternion.Euler((Mathf.InverseLerp(-velocity * Time.deltaTime, velocity * Time.deltaTime, vectorDestino.y) - 0.5f) * maxTilt, 0, 0);
    }
}
