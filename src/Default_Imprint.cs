/*
 * Shows a popup that fades in on entry and fades out on close before navigating back, with clock
 * input off while it is open. Initialize nearly hides the widgets, starts the fade and re-enables
 * the close button. Update moves the alphas for FADE_DURATION in each phase, and CloseWindow
 * starts the fade-out and disables the button.
 */
using UnityEngine;

public class Default_Imprint : Page_Base
{
    private const float FADE_DURATION = 0.2f;

    public UIWidget[] FadeInObjects;
    public GameObject Button;

    private bool _drawing;
    private float _drawingTime;
    private float _fadeSpeed;
    private float[] _initialAlpha;
    private int _currentMode;
    private UIButton _uiButton;
    private BoxCollider _buttonCollider;

    public override void Initialize()
    {
        foreach (UIWidget widget in FadeInObjects)
        {
            widget.alpha = 0.01f;
        }

        _currentMode = 0;
        // At this speed, 0.2 seconds adds 0.99 of each initial alpha, bringing the 0.01 start back
        // to about the initial value.
        _fadeSpeed = 4.95f;
        _drawing = true;

        if (!_buttonCollider.enabled)
        {
            _buttonCollider.enabled = true;
            _uiButton.SetState(UIButtonColor.State.Normal, true);
        }

        Navigation.Main.SetClockInputEnabled(false);
    }

    public override void OnExit()
    {
        Navigation.Main.SetClockInputEnabled(true);
    }

    private void Awake()
    {
        _initialAlpha = new float[FadeInObjects.Length];
        for (int i = 0; i < _initialAlpha.Length; i++)
        {
            _initialAlpha[i] = FadeInObjects[i].alpha;
        }

        _uiButton = Button.GetComponent<UIButton>();
        _buttonCollider = Button.GetComponent<BoxCollider>();
    }

    private void Update()
    {
        if (!_drawing)
            return;

        _drawingTime += Time.deltaTime;

        switch (_currentMode)
        {
            case 0: // Fade-In
                for (int i = 0; i < FadeInObjects.Length; i++)
                    FadeInObjects[i].alpha += _fadeSpeed * Time.deltaTime * _initialAlpha[i];
                break;
            case 1: // Fade-Out
                for (int i = 0; i < FadeInObjects.Length; i++)
                    FadeInObjects[i].alpha -= _fadeSpeed * Time.deltaTime * _initialAlpha[i];
                break;
        }

        // Mode 1 waits for CloseWindow; mode 2 means the fade-out has finished and the popup
        // closes.
        if (_drawingTime >= FADE_DURATION)
        {
            _drawing = false;
            _currentMode++;
            _drawingTime = 0;

            if (_currentMode > 1)
                HidePopup();
        }
    }

    public void HidePopup()
    {
        _drawingTime = 0;
        _drawing = false;
        _currentMode = 0;
        Navigation.Main.ButtonBack();
    }

    public void CloseWindow()
    {
        if (_currentMode == 0)
        {
            _currentMode = 1;
            // Mirrors the elapsed fade-in so the fade-out removes only what was added: closing at
            // 0.05 seconds sets 0.15, leaving 0.05 seconds of fade-out.
            _drawingTime = FADE_DURATION - _drawingTime;
        }

        _drawing = true;
        _buttonCollider.enabled = false;
        _uiButton.SetState(UIButtonColor.State.Normal, true);
    }
}
