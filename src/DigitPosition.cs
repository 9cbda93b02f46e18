/*
 * Places twelve clock-face labels on a circle. The positions are computed once into a static array
 * shared by every instance. Each instance indexes its children by their numeric names and moves
 * them to those positions.
 */
using System;
using UnityEngine;

public class DigitPosition : Page_Base
{
    public static Vector2[] DigitLocalPositions;

    private static readonly int SMALL_DIGIT_SIZE = 30;
    private static readonly int BIG_DIGIT_SIZE = 38;
    private static readonly float DIGIT_RADIUS = 150f;
    public static readonly int AMOUNT_DIGITS = 12;
    private static bool _initialized;

    private Transform[] _digitObjects;

    public Transform[] DigitObjects
    {
        get { return _digitObjects; }
    }

    private void Awake()
    {
        if (!_initialized)
            CalculatePositions();

        _digitObjects = new Transform[AMOUNT_DIGITS];
        for (int i = 0; i < AMOUNT_DIGITS; i++)
        {
            Transform child = this.transform.GetChild(i);
            // Children are slotted by name rather than order, so a child named 1 goes to slot 0
            // whatever its sibling position; every name must parse to a number from 1 to 12.
            _digitObjects[Convert.ToInt32(child.name) - 1] = child;

            // Label size follows sibling order: the children at indices 2, 5, 8 and 11 get the big
            // size.
            if ((i + 1) % 3 == 0)
            {
                child.GetComponent<UILabel>().SetDimensions(BIG_DIGIT_SIZE, BIG_DIGIT_SIZE);
            }
            else
            {
                child.GetComponent<UILabel>().SetDimensions(SMALL_DIGIT_SIZE, SMALL_DIGIT_SIZE);
            }
        }

        ArrangeDigits();
    }

    private void OnLevelWasLoaded()
    {
        _initialized = false;
    }

    private static void CalculatePositions()
    {
        DigitLocalPositions = new Vector2[AMOUNT_DIGITS];
        for (int i = 1; i <= AMOUNT_DIGITS; i++)
        {
            // Digit 12 gives x = 1 and y = 0 and is placed at (0, 150), the top; digit 3 gives x =
            // 0 and y = 1 and is placed at (150, 0). Note that x feeds the vertical component.
            float x = -Mathf.Sin(((i - 3) / 3f) * 0.5f * Mathf.PI);
            float y = -Mathf.Sin(((i - 6) / 3f) * 0.5f * Mathf.PI);
            DigitLocalPositions[i - 1] = new Vector2(y * DIGIT_RADIUS, x * DIGIT_RADIUS);
        }

        _initialized = true;
    }

    public void ArrangeDigits()
    {
        for (int i = 0; i < AMOUNT_DIGITS; i++)
        {
            _digitObjects[i].localPosition = DigitLocalPositions[i];
        }
    }
}
