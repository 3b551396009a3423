/*
 * Each frame measures where the object named "Ball" lies relative to this camera's facing and
 * stores the result in public fields.
 */
using UnityEngine;

public class MainCameraCtrl : MonoBehaviour
{
    public Transform gameBall;
    public float gameBallDot;
    public float gameBallAngle;

    // Use this for initialization
    void Start()
    {
        GameObject ball = GameObject.Find("Ball");
        if (ball)
            gameBall = ball.GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameBall)
        {
            Vector3 dir = this.transform.TransformDirection(Vector3.forward);
            Vector3 toSecondTarget = gameBall.position - this.transform.position;
            // The dot product is positive when the ball is in front and negative when it is
            // behind. The angle runs from 0 to 180 degrees, so it does not tell left from right.
            gameBallDot = Vector3.Dot(dir, toSecondTarget);

            Vector3 ballDir = gameBall.position - this.transform.position;
            Vector3 cameraDir = this.transform.forward;

            gameBallAngle = Vector3.Angle(ballDir, cameraDir);
        }
    }
}
