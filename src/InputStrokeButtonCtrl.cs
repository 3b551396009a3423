/*
 * Runs a timed gauge for a stroke. It fills over 0.25 s, holds until 0.75 s, fades out by 1 s, and
 * then hides the panel. InputStrokeButtonCall starts a cycle; StrokeButtonInputPross cuts it short
 * and hides the gauge at once.
 */
using UnityEngine;

public class InputStrokeButtonCtrl : MonoBehaviour {
    UIPanel uipanel;

    public bool on;

    float nowTime;
    float opacity;

    float time1 = 0.25f;
    float time2 = 0.25f;
    float time3 = 0.75f;
    float time4 = 1.0f;

    bool inputTrue = false;

    public UISprite progressBar;
    public UISprite hitPoint;

    public float strokeAccuracy;
    public float hitAccuracy;

    PlayerCtrl ballTranslateController;

    void Awake()
    {
        uipanel = gameObject.GetComponent<UIPanel>();
    }

    void Start()
    {
        ballTranslateController = GameObject.Find("CharacterSideB").GetComponent<PlayerCtrl>();
    }

    public void InputStrokeButtonCall()
    {
        hitAccuracy = 0.0f;
        strokeAccuracy = 0.0f;
        nowTime = 0.0f;
        on = true;
        uipanel.alpha = 1f;
    }

	void Update () {
        if (on == true)
        {
            if (nowTime <= time1)
            {                
                nowTime += Time.deltaTime;

                float opValue = 1.0f / time1;
                // nowTime is advanced before the ratio is taken, so at 0.125 s opacity is
                // 0.125/0.25 = 0.5. strokeAccuracy follows the same value.
                opacity = nowTime * opValue;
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

                float opValue = 1.0f / (time4 - time3);
                // The fade removes 1/(1.0 - 0.75) = 4 per second from the current opacity, so
                // starting from 1 it nears 0 after about 0.25 s.
                opacity = opacity - Time.deltaTime * opValue;
                progressBar.alpha = opacity;
                hitPoint.alpha = opacity;
                progressBar.fillAmount = opacity;
                strokeAccuracy = opacity;
            }
            else if (nowTime > time4)
            {
                // Past 1 s every value is forced to exactly 0, the panel alpha too, which ends the
                // cycle.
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

    void OpacityFalseSet()
    {
        on = false;

        opacity = 0.0f;
        progressBar.alpha = opacity;
        hitPoint.alpha = opacity;
        progressBar.fillAmount = opacity;
        strokeAccuracy = opacity;
        uipanel.alpha = opacity;

        Debug.Log("스트로크 입력 성공");
    }

    public void StrokeButtonInputPross()
    {        
        // Setting on to false makes Update skip the animation, so the gauge stays hidden until
        // InputStrokeButtonCall runs again.
        on = false;

        opacity = 0.0f;
        progressBar.alpha = opacity;
        hitPoint.alpha = opacity;
        progressBar.fillAmount = opacity;
        strokeAccuracy = opacity;
        uipanel.alpha = opacity;
    }
}
