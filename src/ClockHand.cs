/*
 * Turns mouse drags into rotation of one clock hand and converts between rotation and time. The
 * owning Clock calls UpdateHand each frame. A press on the hand's collider starts a drag unless
 * the paired hand is already being dragged. Moving the pointer rotates the hand and recomputes its
 * time, and releasing ends the drag and snaps an hour hand. While dragged, the minute hand also
 * turns the hour hand and carries an hour whenever it crosses twelve.
 */
using UnityEngine;

public class ClockHand : MonoBehaviour
{
    /// <summary>
    /// Shared by all hands: the first Start finds the tagged camera, and OnLevelWasLoaded clears
    /// the flag so the next scene looks the camera up again.
    /// </summary>
    private static bool _initialized = false;

    public ClockHand OtherHand;
    public bool MinuteHand;
    public bool SnapWhileDragging;

    private static Camera _mainCamera;
    private bool _draggingHand;
    private bool _changed;
    private float _oldTime;
    private float _newTime;

    public float CurrentTime
    {
        get { return _newTime; }
        set
        {
            _newTime = value;

            if (MinuteHand)
                return;

            // Hour values wrap into 0..12, so -1 becomes 11 and 13 becomes 1; values beyond a
            // further turn clamp, so 25 ends at 12.
            if (_newTime < 0)
            {
                _newTime += 12;
                if (_newTime < 0)
                    _newTime = 0;
            }
            else if (_newTime > 12)
            {
                _newTime -= 12;
                if (_newTime >= 12) // Intentionally not else if!
                    _newTime = 12;
            }
        }
    }

    public bool CurrentlyDragging
    {
        get { return _draggingHand; }
    }

    public bool UserModifiedHand
    {
        get { return _changed; }
        set { _changed = value; }
    }

    private void Start()
    {
        if (!_initialized)
        {
            _initialized = true;
            _mainCamera = GameObject.FindGameObjectWithTag("Camera").GetComponent<Camera>();
        }
    }

    public void UpdateHand()
    {
        if (Input.GetMouseButtonDown(0) && !OtherHand.CurrentlyDragging)
        {
            if (this.GetComponent<Collider>().bounds.IntersectRay(_mainCamera.ScreenPointToRay(Input.mousePosition)))
            {
                if (!_changed)
                {
                    _changed = true;
                }
                _draggingHand = true;
                AudioSystem.PlaySound("clockDrag_loop", true, this);
            }
        }
        else if (Input.GetMouseButton(0) && _draggingHand)
        {
            Vector2 direction = _mainCamera.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            // Vector2.Angle is unsigned, so a pointer right of centre is mirrored: pointing
            // straight right gives 90, which becomes 270, the z rotation of a hand pointing to
            // three.
            float angle = Vector2.Angle(Vector2.up, direction);
            if (direction.x > 0)
                angle = 360 - angle;

            transform.localEulerAngles = new Vector3(0, 0, angle);
            CalculateTime();

            if (SnapWhileDragging && !MinuteHand)
                SnapHand();
        }
        else if (Input.GetMouseButtonUp(0) && _draggingHand)
        {
            _draggingHand = false;
            if (!MinuteHand)
                SnapHand();
            // Reads the time back from the snapped rotation.
            CalculateTime();

            AudioSystem.StopSound(this);
        }
    }

    public void CalculateTime()
    {
        if (MinuteHand)
        {
            _oldTime = _newTime;
            // Converts rotation to minutes: a z of 270 gives (1 - 0.75) * 60 = 15.
            _newTime = (1 + transform.localEulerAngles.z / -360) * 60;

            float delta = _oldTime - _newTime;

            // A jump of more than half an hour means the hand crossed twelve: going from 58 to 2
            // gives a delta of 56 and adds an hour, while going from 2 to 58 subtracts one.
            if (delta > 30)
                OtherHand.CurrentTime += 1;
            else if (delta < -30)
                OtherHand.CurrentTime -= 1;

            // Each hour is 30 degrees, plus half a degree per minute: hour 3 and minute 30 give
            // 105 degrees, so z is 255.
            OtherHand.transform.localEulerAngles = new Vector3(0, 0, 360 - (Mathf.Floor(OtherHand.CurrentTime) + _newTime / 60) * 30);
        }
        else
        {
            _newTime = (1 + transform.localEulerAngles.z / -360) * 12;
        }
    }

    public void SnapHand()
    {
        if (MinuteHand)
            return;

        float angle = 360 - (Mathf.Floor(_newTime) + OtherHand.CurrentTime / 60) * 30;
        transform.localEulerAngles = new Vector3(0, 0, angle);
    }

    public void RefreshHand()
    {
        float angle;
        if (MinuteHand)
        {
            angle = 360 - (_newTime / 60) * 360;
        }
        else
        {
            angle = 360 - (_newTime / 12) * 360;
        }

        transform.localEulerAngles = new Vector3(0, 0, angle);
    }

    public void ResetHand()
    {
        _oldTime = 0;
        _newTime = 0;
        SnapHand();
        CalculateTime();
    }

    private void OnLevelWasLoaded()
    {
        _initialized = false;
    }
}
