/*
 * A splash page that shows a clock set to the current time, refreshes it each minute, and fades
 * out a covering texture.
 */
using System;
using UnityEngine;

public class Default_Splash : Page_Base
{
    private const float FADE_SPEED = 2;

    public UITexture FadeOutTexture;

    private Clock _clock;
    private float _currentSeconds;
    private bool _sleptOneFrame;

    private void Awake()
    {
        // Update stays off until something enables this component.
        this.enabled = false;
    }

    public override void Initialize()
    {
        DateTime dateTime = DateTime.Now;

        _clock = transform.Find("Clock").GetComponent<Clock>();
        _clock.SetClockTo(dateTime.Hour, dateTime.Minute);
        _currentSeconds = dateTime.Second;
        _clock.HourHand.UserModifiedHand = false;
        _clock.MinuteHand.UserModifiedHand = false;
    }

    private void Update()
    {
        // The first enabled frame only starts the looping theme; timing and fading begin on the
        // following frame.
        if (!_sleptOneFrame)
        {
            _sleptOneFrame = true;
            AudioSystem.PlaySound("theme", true, null);
            return;
        }

        _currentSeconds += Time.deltaTime;

        if (_currentSeconds >= 60)
        {
            _currentSeconds -= 60;
            DateTime dateTime = DateTime.Now;
            _clock.SetClockTo(dateTime.Hour, dateTime.Minute);
        }

        if (FadeOutTexture.alpha <= 0)
            return;

        // At 2 per second, a fully opaque texture fades out in half a second.
        FadeOutTexture.alpha -= FADE_SPEED * Time.deltaTime;
    }
}
