using UnityEngine;

public class PrefsSetupFX : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start ()
    {
        FastBloom script; // a "script instance" variable

        script = gameObject.GetComponent(typeof(FastBloom)) as FastBloom;

        // The bloom effect on this object follows the stored fx setting. A FastBloom component
        // must be present.
        script.enabled = CatProfiles.fxStatus;
    }
}
