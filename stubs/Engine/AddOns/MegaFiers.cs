// Stand-in for the MegaFiers add-on's shapes: a MegaShape holds curves of points in its local
// space, and InterpCurve3D interpolates along a curve by its length. MegaPathFollow is a
// behaviour that only carries its enabled flag here.
using System.Collections.Generic;
using UnityEngine;

public class MegaKnot
{
    public Vector3 p;

    public MegaKnot(Vector3 point) { p = point; }
}

public class MegaSpline
{
    public List<MegaKnot> knots = new List<MegaKnot>();
}

public class MegaShape : MonoBehaviour
{
    public List<MegaSpline> splines = new List<MegaSpline>();

    /// <summary>The local point at alpha (0 to 1, clamped) of the curve's length.</summary>
    public Vector3 InterpCurve3D(int curve, float alpha, bool type)
    {
        List<MegaKnot> knots = splines[curve].knots;
        if (knots.Count == 1)
            return knots[0].p;
        float total = 0f;
        for (int i = 1; i < knots.Count; i++)
            total += (knots[i].p - knots[i - 1].p).magnitude;
        float along = Mathf.Clamp(alpha, 0f, 1f) * total;
        for (int i = 1; i < knots.Count; i++)
        {
            float len = (knots[i].p - knots[i - 1].p).magnitude;
            if (along <= len && len > 0f)
                return Vector3.Lerp(knots[i - 1].p, knots[i].p, along / len);
            along -= len;
        }
        return knots[knots.Count - 1].p;
    }
}

public class MegaPathFollow : MonoBehaviour
{
}
