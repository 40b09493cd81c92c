/*
 * Moves the player ship from a joystick position. Each axis is doubled, clamped to -1..1 and
 * multiplied by thrusterPower and deltaTime. The result is added to the rigidbody position and
 * kept inside the screen bounds computed in Start. The ship pitches with joystick y, and touches
 * that begin inside the button rects change weapon, pause, or toggle autofire.
 */
using UnityEngine;

[System.Serializable] public class ControlJoystickTouch : MonoBehaviour
{
	private float velocity;
	public NaveJugador player;
	
	public EasyMobileJoystick joystick;
		
	public Rect bounds;
	public Vector2 offsetBounds;
	
	public Rect changeWeaponBounds;
	public Rect fireWeaponBounds;
	public Rect btnPauseBounds;
	
	private float maxTilt = 30;
	
	private Rigidbody cacheRigidbody;
	
	private Vector3 finalPos;
	
	public void Start () {
		cacheRigidbody = rigidbody;
		
		velocity = player.stats.thrusterPower;

		bounds.x = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z)).x + offsetBounds.x;
		bounds.y = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z)).y + offsetBounds.y;
		bounds.xMax = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelRect.width, Camera.main.pixelRect.height, -Camera.main.transform.position.z)).x - offsetBounds.x;
		bounds.yMax = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelRect.width, Camera.main.pixelRect.height, -Camera.main.transform.position.z)).y - offsetBounds.y;
	}

	public void Update () {
		// Because of the doubling, half deflection already gives full speed: joystick x 0.5 with
		// velocity 10 at deltaTime 0.02 moves 0.2 units.
		finalPos.x = velocity * Time.deltaTime * Mathf.Clamp(joystick.position.x * 2, -1, 1);
		finalPos.y = velocity * Time.deltaTime * Mathf.Clamp(joystick.position.y * 2, -1, 1);

		Vector3 pos = cacheRigidbody.position;
		pos.x = Mathf.Clamp(cacheRigidbody.position.x + finalPos.x, bounds.x, bounds.xMax);
		cacheRigidbody.position = pos;
		pos = cacheRigidbody.position;
		pos.y = Mathf.Clamp(cacheRigidbody.position.y + finalPos.y, bounds.y, bounds.yMax);
		cacheRigidbody.position = pos;
		
		// Tilt uses the raw joystick y rather than the doubled, clamped value: y 0.5 tilts 15
		// degrees.
		cacheRigidbody.rotation = Quaternion.Euler(joystick.position.y * maxTilt, 0, 0);
		
		
		for(int i = 0; i < Input.touches.Length; i++) {
			if(changeWeaponBounds.Contains(Input.touches[i].position) == true && Input.touches[i].phase == TouchPhase.Began)
				player.ChangeWeapon();

			if(btnPauseBounds.Contains(Input.touches[i].position) == true && Input.touches[i].phase == TouchPhase.Began)
				player.masterGame.Pause();
				
			if(fireWeaponBounds.Contains(Input.touches[i].position) == true && Input.touches[i].phase == TouchPhase.Began)
				player.autofire = !player.autofire;
		}
	}
	
	/// <summary>
	/// Marks the four corners of bounds in the scene view. They match the real limits only after
	/// Start has computed them.
	/// </summary>
	public void OnDrawGizmos ( )
	{
		Gizmos.DrawSphere(new Vector3(bounds.x, bounds.y, 0), 1);
		Gizmos.DrawSphere(new Vector3(bounds.xMax, bounds.yMax, 0), 1);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(new Vector3(bounds.x, bounds.yMax, 0), 1);
		Gizmos.DrawSphere(new Vector3(bounds.xMax, bounds.y, 0), 1);
	}
}
