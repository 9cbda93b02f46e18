/*
 * Entering this page calls InitializeClock with all four flags true.
 */
using UnityEngine;

public class Default_ClockParts : Page_Base
{
    public override void Initialize()
    {
        Navigation.Main.InitializeClock(true, true, true, true);
    }
}
