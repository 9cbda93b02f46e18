/*
 * Shows the help button and sets up the clock on entry. Exiting hides both the help and skip
 * buttons, while continuing hides only the skip button.
 */
using UnityEngine;

public class Default_Home : Page_Base
{
    public GameObject SkipButton;

    public override void Initialize()
    {
        Navigation.Main.ShowHelpButton(true);
        Navigation.Main.InitializeClock(true, false, true, true);
    }

    public override void OnExit()
    {
        Navigation.Main.ShowHelpButton(false);
        ShowSkipButton(false);
    }

    public override void OnContinue()
    {
        ShowSkipButton(false);
    }

    public void ShowSkipButton(bool show)
    {
        SkipButton.SetActive(show);
    }
}
