/*
 * Holds a height and a length value for each object, set in the inspector.
 */
using UnityEngine;

public class LineShapeInfo : MonoBehaviour {
    public int height;
    public float lenth = 1.0f;
}
