/*
 * Holds an origin point and a target point, plus a Locked flag that starts false.
 */
using UnityEngine;

public class OriginAndTarget
{
    public Vector2 Origin;
    public Vector2 Target;
    public bool Locked;

    public OriginAndTarget(Vector2 origin, Vector2 target)
    {
        this.Origin = origin;
        this.Target = target;
        this.Locked = false;
    }
}
