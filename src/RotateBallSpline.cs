using UnityEngine;

public class RotateBallSpline : MonoBehaviour
{
    public float rotMin = 0.0f;
    float rotTmp;
    public float rotMax = 20.0f;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// The integer Random.Range gives 0 to 29 degrees of yaw. The whole rotation is replaced.
    /// </summary>
    public void RotateAngleSeq()
    {
        int ranAngle = Random.Range(0, 30);

        Quaternion iniRotate = Quaternion.Euler(0, ranAngle, 0);
        transform.rotation = iniRotate;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
