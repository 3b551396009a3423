/*
 * While a press is held, turns the main camera by how far the touch has moved from the cursor's
 * starting spot. On release the cursor snaps back and the camera returns to a fixed yaw of -180.
 * BTOnPress and BTOnRelease set the state that Update reads each frame.
 */
using UnityEngine;

public class InputTouchCameraRotateCtrl : MonoBehaviour
{
    public UISprite moveCursor;
    public MoveInputState moveInputState = MoveInputState.Disable;
    public Vector3 cursorTr = new Vector3(0f, 0f, 0f);

    float addValue = 120f;

    float cngValueX;
    float cngValueY;

    public Camera mainCam;
    public DebugLabelPross debugLabelPross;

    // Use this for initialization
    void Start()
    {
        debugLabelPross = GameObject.Find("DebugLabelList").GetComponent<DebugLabelPross>();

        moveInputState = MoveInputState.Disable;
        // The cursor's starting world position is both its rest point and the zero reference for
        // the offsets in Update.
        cursorTr = moveCursor.transform.position;

        mainCam = GameObject.Find("Main Camera").GetComponent<Camera>();

        cngValueX = cursorTr.x;
        cngValueY = cursorTr.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (moveInputState == MoveInputState.Enable)
        {
            moveCursor.transform.position = UICamera.lastWorldPosition;

            // Offsets are scaled by 120 degrees per world unit, and pitch is negated. A cursor 0.5
            // units right of rest gives a yaw of 60, so the camera yaw becomes 60 - 180 = -120.
            float yawValue = moveCursor.transform.position.x - cngValueX;
            yawValue = yawValue * addValue;

            float pitchValue = moveCursor.transform.position.y - cngValueY;
            pitchValue = pitchValue * addValue;

            Quaternion rotation = Quaternion.identity;
            rotation.eulerAngles = new Vector3(-pitchValue, yawValue - 180.0f, 0.0f);

            mainCam.transform.rotation = rotation;
        }
        else if (moveInputState == MoveInputState.Disable)
        {
            moveCursor.transform.position = cursorTr;

            Quaternion rotation = Quaternion.identity;
            rotation.eulerAngles = new Vector3(0.0f, -180.0f, 0.0f);

            mainCam.transform.rotation = rotation;
        }
    }

    public void BTOnPress()
    {
        moveInputState = MoveInputState.Enable;
    }

    public void BTOnRelease()
    {
        moveInputState = MoveInputState.Disable;
    }
}
