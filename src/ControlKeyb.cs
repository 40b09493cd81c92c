/*
 * Moves the player ship from the Horizontal and Vertical input axes, scaled by thrusterPower and
 * deltaTime. The position is clamped inside screen bounds computed in Start the same way as the
 * touch controls. Fire1 presses change weapon, and Fire2 fires only while it is held.
 */
using UnityEngine;

[System.Serializable] public class ControlKeyb : MonoBehaviour
{
	private float velocity;
	public NaveJugador player;
		
	public Rect bounds;
	public Vector2 offsetBounds;
	
	private float maxTilt = 30;
	
	private Rigidbody cacheRigidbody;
	
	private Vector3 finalPos;
	
	public void Start() {
		cacheRigidbody = rigidbody;
		
		velocity = player.stats.thrusterPower;

		bounds.x = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z)).x + offsetBounds.x;
		bounds.y = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z)).y + offsetBounds.y;
		bounds.xMax = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelRect.width, Camera.main.pixelRect.height, -Camera.main.transform.position.z)).x - offsetBounds.x;
		bounds.yMax = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelRect.width, Camera.main.pixelRect.height, -Camera.main.transform.position.z)).y - offsetBounds.y;
	}

    public void Update () {
		finalPos.x = velocity * Time.deltaTime * Input.GetAxis("Horizontal");
		finalPos.y = velocity * Time.deltaTime * Input.GetAxis("Vertical");

		Vector3 pos = cacheRigidbody.position;
		pos.x = Mathf.Clamp(cacheRigidbody.position.x + finalPos.x, bounds.x, bounds.xMax);
		cacheRigidbody.position = pos;
		pos = cacheRigidbody.position;
		pos.y = Mathf.Clamp(cacheRigidbody.position.y + finalPos.y, bounds.y, bounds.yMax);
		cacheRigidbody.position = pos;
		
		// A Vertical axis value of 1 pitches the ship 30 degrees, and -1 pitches it -30.
		cacheRigidbody.rotation = Quaternion.Euler(Input.GetAxis("Vertical") * maxTilt, 0, 0);


		// GetButtonDown is true for one frame per press, so holding Fire1 does not cycle weapons
		// every frame.
		if (Input.GetButtonDown("Fire1"))
			player.ChangeWeapon();
		
		// autofire is rewritten every frame, so here it mirrors Fire2 instead of toggling as the
		// touch controls do.
		if(Input.GetButton("Fire2"))
			player.autofire = true;
		else
			player.autofire = false;
    }
    
    public void OnDrawGizmos ( )
	{
		Gizmos.DrawSphere(new Vector3(bounds.x, bounds.y, 0), 1);
		Gizmos.DrawSphere(new Vector3(bounds.xMax, bounds.yMax, 0), 1);
		
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(new Vector3(bounds.x, bounds.yMax, 0), 1);

		Gizmos.DrawSphere(new Vector3(bounds.xMax, bounds.y, 0), 1);
	}
}
