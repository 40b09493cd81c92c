// Stand-in for the EasyMobileJoystick on-screen stick: position is the first touch's offset inside
// the stick's screen zone from the zone's centre, scaled to -1..1 per axis, zero without a touch.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
    /// <summary>The stick's area in screen pixels.</summary>
    public Rect zone = new Rect(0, 0, 360, 360);

    public Vector2 position
    {
        get
        {
            if (Input.touchCount == 0 || !zone.Contains(Input.touches[0].position)) return Vector2.zero;
            Vector2 p = Input.touches[0].position;
            return new Vector2(Mathf.Clamp((p.x - zone.x) / zone.width * 2 - 1, -1, 1), Mathf.Clamp((p.y - zone.y) / zone.height * 2 - 1, -1, 1));
        }
    }
}
