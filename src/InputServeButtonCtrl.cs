/*
 * Runs a timed on-screen gauge for a serve or a toss. InputServeButtonCall resets the timer and
 * shows the panel. Update then animates the progress bar and hit point each frame and copies the
 * gauge value into strokeAccuracy. TossOpacityFalseSet hides everything and reports to the
 * PlayerCtrl on "CharacterSideB", choosing the handler by the mode given at the call.
 */
using UnityEngine;

public class InputServeButtonCtrl : MonoBehaviour {
    UIPanel uipanel;

    public bool on;

    float nowTime;
    float opacity;

    float time1 = 0.2f;
    float time2 = 0.2f;
    float time3 = 0.5f;
    float time4 = 0.75f;

    bool inputTrue = false;

    public UISprite progressBar;
    public UISprite hitPoint;

    public float strokeAccuracy;
    public float hitAccuracy;

    PlayerCtrl ballTranslateController;
    bool tossPlay;

    void Awake()
    {
        uipanel = gameObject.GetComponent<UIPanel>();
    }

    void Start()
    {
        // GameObject.Find returns null when no object has this name, so this line would throw if
        // "CharacterSideB" is missing from the scene.
        ballTranslateController = GameObject.Find("CharacterSideB").GetComponent<PlayerCtrl>();
    }

    public void InputServeButtonCall(bool toss)
    {
        tossPlay = toss;

        hitAccuracy = 0.0f;
        strokeAccuracy = 0.0f;
        // A second call in the middle of a cycle restarts the timer from zero.
        nowTime = 0.0f;
        on = true;
        uipanel.alpha = 1f;
    }

    void Update()
    {
        // In toss mode the gauge fills over time1 (0.2 s) and then stays full. nowTime stops
        // advancing, so the gauge holds until TossOpacityFalseSet turns it off.
        if (tossPlay == true)
        {
            if (on == true)
            {
                if (nowTime <= time1)
                {
                    nowTime += Time.deltaTime;

                    // nowTime is advanced before the ramp is computed. At 0.1 s opacity is 0.5,
                    // and on the last ramp frame it is held at 1.
                    float opValue = 1.0f / time1;
                    opacity = Mathf.Clamp01(nowTime * opValue);
                    progressBar.alpha = opacity;
                    hitPoint.alpha = opacity;
                    progressBar.fillAmount = opacity;
                    strokeAccuracy = opacity;
                }
                else if (nowTime > time1)
                {
                    opacity = 1.0f;
                    progressBar.alpha = opacity;
                    hitPoint.alpha = opacity;
                    progressBar.fillAmount = opacity;
                    strokeAccuracy = opacity;
                }
            }
        }
        else
        {
            // In serve mode the gauge runs a fixed cycle: it fills to 1 by 0.2 s, holds until 0.5
            // s, fades out by 0.75 s, and then hides the panel.
            if (tossPlay == false && on == true)
            {
                if (nowTime <= time1)
                {
                    nowTime += Time.deltaTime;

                    float opValue = 1.0f / time1;
                    opacity = Mathf.Clamp01(nowTime * opValue);
                    progressBar.alpha = opacity;
                    hitPoint.alpha = opacity;
                    progressBar.fillAmount = opacity;
                    strokeAccuracy = opacity;
                }
                else if (nowTime >= time2 && nowTime <= time3)
                {
                    
                    nowTime += Time.deltaTime;

                    opacity = 1.0f;
                    progressBar.alpha = opacity;
                    hitPoint.alpha = opacity;
                    progressBar.fillAmount = opacity;
                    strokeAccuracy = opacity;
                }
                else if (nowTime > time3 && nowTime <= time4)
                {
                    nowTime += Time.deltaTime;

                    // The fade subtracts 1/(0.75 - 0.5) = 4 per second from the current opacity.
                    // At 60 fps that is about 0.067 per frame, so the gauge reaches 0 after
                    // roughly 0.25 s; Clamp01 keeps it from going negative.
                    float opValue = 1.0f / (time4 - time3);
                    opacity = Mathf.Clamp01(opacity - Time.deltaTime * opValue);
                    progressBar.alpha = opacity;
                    hitPoint.alpha = opacity;
                    progressBar.fillAmount = opacity;
                    strokeAccuracy = opacity;
                }
                else if (nowTime > time4)
                {                    
                    // Past 0.75 s the panel is hidden as well, and on goes false, so Update stops
                    // animating until the next call.
                    opacity = 0.0f;
                    progressBar.alpha = opacity;
                    hitPoint.alpha = opacity;
                    progressBar.fillAmount = opacity;
                    strokeAccuracy = opacity;
                    uipanel.alpha = opacity;

                    on = false;
                }
            }
        }        
    }

    public void TossOpacityFalseSet()
    {
        // Both branches clear the gauge and the panel. The flag only picks OnReceveTossBtn or
        // OnReceveServeBtn, and tossPlay is then reset, so the next InputServeButtonCall sets the
        // mode again.
        if (tossPlay == true)
        {
            on = false;

            opacity = 0.0f;
            progressBar.alpha = opacity;
            hitPoint.alpha = opacity;
            progressBar.fillAmount = opacity;
            strokeAccuracy = opacity;
            uipanel.alpha = opacity;

            ballTranslateController.OnReceveTossBtn();
            tossPlay = false;
        }
        else if (tossPlay == false)
        {
            on = false;

            opacity = 0.0f;
            progressBar.alpha = opacity;
            hitPoint.alpha = opacity;
            progressBar.fillAmount = opacity;
            strokeAccuracy = opacity;
            uipanel.alpha = opacity;

            ballTranslateController.OnReceveServeBtn();
            tossPlay = false;
        }
    }
}
