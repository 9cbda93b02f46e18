/*
 * Drives a two-hand analog clock. Each frame, Update hands input to both hands. While neither hand
 * is being dragged, the clock either follows the system time minute by minute or, once a user has
 * moved a hand, counts idle seconds and then returns to the current time. SetClockTo positions the
 * hands: it writes their CurrentTime values, redraws them, and snaps the hour hand against the
 * minute value. Instances compare equal by an ID taken from a static counter at construction.
 */
using System;
using UnityEngine;

public class Clock : MonoBehaviour
{
    /// <summary>
    /// Idle seconds after a user change before the clock jumps back to the current time; they are
    /// counted only while no hand is dragged.
    /// </summary>
    private const float INACTIVITY_PERIOD = 20;

    [SerializeField] public ClockHand HourHand;
    [SerializeField] public ClockHand MinuteHand;
    public readonly int ID = -1;

    private float _currentSeconds;
    private float _countdownSeconds;
    private static int _globalIDs = 0;

    public Clock() : base()
    {
        // Overwrites the -1 initializer, so each constructed Clock takes the next counter value;
        // Equals, GetHashCode and == all compare this value.
        this.ID = _globalIDs;
        _globalIDs++;
    }

    private void Awake()
    {
        _currentSeconds = DateTime.Now.Second;
    }

    private void Update()
    {
        HourHand.UpdateHand();
        MinuteHand.UpdateHand();

        if (!HourHand.CurrentlyDragging && !MinuteHand.CurrentlyDragging)
        {
            if (HourHand.UserModifiedHand || MinuteHand.UserModifiedHand)
            {
                _countdownSeconds += Time.deltaTime;

                if (_countdownSeconds >= INACTIVITY_PERIOD)
                {
                    SetClockToCurrentTime();
                }
            }
            else
            {
                // Awake seeds the seconds from the system clock, so the first re-read falls on the
                // minute boundary: starting at 45, about 15 seconds of frames reach 60.
                _currentSeconds += Time.deltaTime;

                if (_currentSeconds >= 60)
                {
                    _currentSeconds -= 60;
                    SetClockToCurrentTime();
                }
            }
        }
        else if (_countdownSeconds != 0)
        {
            // A drag zeroes the countdown, so idle time is measured from the last release.
            _countdownSeconds = 0;
        }
    }

    public void SetClockTo(float hours, float minutes)
    {
        this.HourHand.CurrentTime = hours;
        this.MinuteHand.CurrentTime = minutes;

        this.HourHand.RefreshHand();
        this.MinuteHand.RefreshHand();
        // Only the hour hand snaps, and it reads the minute hand's CurrentTime, so the minutes
        // must already be set.
        this.HourHand.SnapHand();
    }

    public void SetClockHandInputActive(bool active)
    {
        this.HourHand.enabled = active;
        this.MinuteHand.enabled = active;

        this.HourHand.GetComponent<Collider>().enabled = active;
        this.MinuteHand.GetComponent<Collider>().enabled = active;
    }

    public void SetClockToCurrentTime()
    {
        DateTime dateTime = DateTime.Now;

        SetClockTo(dateTime.Hour, dateTime.Minute);
        _currentSeconds = dateTime.Second;
        // Clearing both flags sends Update back to following the system time.
        HourHand.UserModifiedHand = false;
        MinuteHand.UserModifiedHand = false;
    }

    public override bool Equals(System.Object obj)
    {
        // If parameter is null return false.
        if (obj == null)
        {
            return false;
        }

        // If parameter cannot be cast to Clock return false.
        Clock p = obj as Clock;
        if ((System.Object)p == null)
        {
            return false;
        }

        // Return true if the fields match:
        return (ID == p.ID);
    }

    public bool Equals(Clock p)
    {
        // If parameter is null return false:
        if ((object)p == null)
        {
            return false;
        }

        // Return true if the fields match:
        return (ID == p.ID);
    }

    public override int GetHashCode()
    {
        return ID;
    }

    public static bool operator==(Clock a, Clock b)
    {
        // If both are null, or both are same instance, return true.
        if (System.Object.ReferenceEquals(a, b))
        {
            return true;
        }

        // If one is null, but not both, return false.
        if (((object)a == null) || ((object)b == null))
        {
            return false;
        }

        // Return true if the fields match:
        return a.ID == b.ID;
    }

    public static bool operator!=(Clock a, Clock b)
    {
        return !(a == b);
    }
}
