/*
 * A root page whose Initialize performs no setup.
 */
using UnityEngine;

public class Default_Root : Page_Base
{
    public override void Initialize()
    {
    }
}
