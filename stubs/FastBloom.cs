// Stand-in for the FastBloom image effect: nothing is rendered here, so its enabled flag is all
// there is.
using UnityEngine;

public class FastBloom : MonoBehaviour { }
