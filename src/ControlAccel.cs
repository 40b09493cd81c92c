using UnityEngine;

[System.Serializable] public class ControlAccel : MonoBehaviour {
    public float velocity;
	private Vector3 acelerometros;
	
	private Rigidbody cacheRigidbody;
	
	public void Start() {
		cacheRigidbody = rigidbody;
	}

    public void Update() {
       #if UNITY_IPHONE || UNITY_BLACKBERRY
			acelerometros.x = Mathf.Clamp(Input.acceleration.x, -1, 1);
        	acelerometros.y = Mathf.Clamp(Input.acceleration.y, -1, 1);
        	acelerometros.z = Mathf.Clamp(Input.acceleration.z, -1, 1);

		    Vector3 pos = cacheRigidbody.position;
		    pos.x = cacheRigidbody.position.x + velocity * Time.deltaTime * acelerometros.x;
		    cacheRigidbody.position = pos;
		    pos = cacheRigidbody.position;
		    pos.y = cacheRigidbody.position.y + velocity * Time.deltaTime * acelerometros.y;
		    cacheRigidbody.position = pos;
		#endif
    }

}
