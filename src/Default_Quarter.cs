/*
 * Entering this page calls InitializeClock with the second flag false.
 */
using UnityEngine;

public class Default_Quarter : Page_Base
{
    public override void Initialize()
    {
        Navigation.Main.InitializeClock(true, false, true, true);
    }
}
