/*
 * A held touch drags a stroke cursor. On click, the spot where the touch ended, taken relative to
 * the cursor's rest point, is classified as a stroke direction and a spin and shown on debug
 * labels. BTOnPress and BTOnRelease set the state that Update reads.
 */
using UnityEngine;

public class InputTouchStrokeCtrl : MonoBehaviour
{
    public UISprite strokeCursor;
    public StrokeInputState strokeInputState = StrokeInputState.Disable;
    public Vector3 cursorTr = new Vector3(0f, 0f, 0f);

    float cngValueX;
    float cngValueY;

    public DebugLabelPross debugLabelPross;

    // Use this for initialization
    void Start ()
    {
        strokeInputState = StrokeInputState.Disable;
        cursorTr = strokeCursor.transform.position;

        cngValueX = cursorTr.x;
        cngValueY = cursorTr.y;

        debugLabelPross = GameObject.Find("DebugLabelList").GetComponent<DebugLabelPross>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (strokeInputState == StrokeInputState.Enable)
        {
            strokeCursor.transform.position = UICamera.lastWorldPosition;
        }
        else if (strokeInputState == StrokeInputState.Disable)
        {
            // While released, the cursor is put back at its rest position every frame.
            strokeCursor.transform.position = cursorTr;
        }
    }

    public void BTOnClick()
    {
        Debug.Log("Click Check!!");
        // Each axis is tested on its own against a 0.1-unit dead zone. A point 0.3 right and 0.05
        // up writes only "Stroke: Right" to label 1 and leaves label 2 unchanged; offsets within
        // ±0.1 change nothing.
        float fNum = 0.1f;
        float dpValueX = UICamera.lastWorldPosition.x - cngValueX;
        float dpValueY = UICamera.lastWorldPosition.y - cngValueY;

        if(dpValueX > fNum)
        {
            debugLabelPross.DebugLabelTextChange(1, "Stroke: Right");
        }
        if(dpValueX < -fNum)
        {
            debugLabelPross.DebugLabelTextChange(1, "Stroke: Left");
        }
        if(dpValueY > fNum)
        {
            debugLabelPross.DebugLabelTextChange(2, "Spin: Top");
        }
        if(dpValueY < -fNum)
        {
            debugLabelPross.DebugLabelTextChange(2, "Spin: Bottom");
        }
    }

    public void BTOnPress()
    {
        strokeInputState = StrokeInputState.Enable;
    }

    public void BTOnRelease()
    {
        strokeInputState = StrokeInputState.Disable;
    }
}
