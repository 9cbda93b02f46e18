/*
 * Passes clicks to the ToAndPast game, along with the Clock on this object that Start looked up.
 */
using UnityEngine;

public class ClickableClock : MonoBehaviour
{
    public Game_ToAndPast ToAndPastGame;

    private Clock _myClock;

    private void Start()
    {
        _myClock = this.GetComponent<Clock>();
    }

    public void ClickedClock()
    {
        ToAndPastGame.ClickedClock(_myClock);
    }
}
