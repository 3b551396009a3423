/*
 * Fades a panel in, holds it for waitTime, then fades it out. OnEnable and Start set the starting
 * alpha.
 */
using UnityEngine;
using System.Collections;

public class UIPanelAnimationCtrl : MonoBehaviour
{
    public bool startEnable;

    public UIPanel uiPanel;
    public float waitTime = 0.5f;

    // Use this for initialization
	void Start ()
    {
        uiPanel = gameObject.GetComponent<UIPanel>();

        if (startEnable == true)
        {
            uiPanel.alpha = 1.0f;
        }
        if (startEnable == false)
        {
            uiPanel.alpha = 0.0f;
        }
    }

    public void RecieveOpacityPlay()
    {
        StartCoroutine(UIPenelOpacityPlay());
    }

    IEnumerator UIPenelOpacityPlay()
    {
        uiPanel.alpha = 0f;
        // Steps of 0.1 every 0.02 s take about 0.2 s in each direction. Float rounding can end a
        // loop before its last step, so alpha is set to exactly 1, and at the end to exactly 0.
        for (float fs = 0.0f; fs <= 1.0f; fs += 0.1f)
        {
            uiPanel.alpha = fs;
            yield return new WaitForSeconds(0.02f);
        }

        uiPanel.alpha = 1f;
        yield return new WaitForSeconds(waitTime);

        for (float fs = 1.0f; fs >= 0.0f; fs -= 0.1f)
        {
            uiPanel.alpha = fs;
            yield return new WaitForSeconds(0.02f);
        }

        uiPanel.alpha = 0f;
    }

    /// <summary>
    /// OnEnable runs before Start, so the panel begins hidden, and Start then shows it if
    /// startEnable is set.
    /// </summary>
    void OnEnable()
    {
        uiPanel = gameObject.GetComponent<UIPanel>();
        uiPanel.alpha = 0.0f;
    }
}
