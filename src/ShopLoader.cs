/*
 * Attaches a Start handler that does nothing and holds no state.
 */
using UnityEngine;

public class ShopLoader: MonoBehaviour
{
    public virtual void Start ()
    {
    
    }
}
