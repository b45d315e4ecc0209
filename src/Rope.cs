/*
 * Hangs a jointed body below its anchor and draws a rope to it with a spline and a shadow spline.
 * Awake clamps the hang distance, records the anchor, raises the body's center of mass and moves
 * the body into place. Each frame, the first spline point follows the body, and the shadow spline
 * follows the same point.
 */
using UnityEngine;

public class Rope : MonoBehaviour
{
    public ConfigurableJoint Joint1;
    public float             Joint1Y;
    public float             Joint1COM;

    public RageSpline Spline;
    public RageSpline SplineShadow;

    public bool DrawGizmos = true;

    private Vector3 _Anchor1;

    private void Awake()
    {
        // Just in case
        Joint1Y = Mathf.Clamp(Joint1Y, 0, Joint1.linearLimit.limit);

        // The anchor is recorded before the body is moved, so it keeps its starting world point.
        _Anchor1 = Joint1.transform.TransformPoint(Joint1.anchor);
        _Anchor1.z = 0;

        Joint1.rigidbody.centerOfMass += Vector3.up * Joint1COM;

        // Example: with Joint1Y 10 and anchor.y 5, the body is placed 15 units along -up from the
        // anchor.
        Joint1.transform.localPosition = _Anchor1 - (Joint1Y + Joint1.anchor.y) * Joint1.transform.up;
    }

    // Use this for initialization
    private void Start()
    {
        SplineShadow.transform.localPosition = Entity.GetShadowOffset(0);
        // Point 1 is copied only once; SetupSpline updates only point 0.
        SplineShadow.SetPoint(1, Spline.GetPointPos(1));
    }

    private void Update()
    {
        SetupSpline();
    }

    private void SetupSpline()
    {
        Vector3 point;
        point = Joint1.transform.position;
        // Setting z to zero keeps the rope end in the drawing plane.
        point.z = 0;
        Spline.SetPoint(0, point);
        Spline.RefreshMesh();

        SplineShadow.SetPoint(0, point);
        SplineShadow.RefreshMesh();
    }

    private void OnDrawGizmos()
    {
        if (!DrawGizmos)
        {
            return;
        }

        if (Joint1)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawSphere(Joint1.transform.TransformPoint(Joint1.anchor), 7);

            // Spawn position
            Gizmos.color = Color.yellow;
            Vector3 pos = Joint1.transform.TransformPoint(Joint1.anchor);
            // This uses the same placement formula as Awake.
            Gizmos.DrawSphere(pos - (Joint1Y + Joint1.anchor.y) * Joint1.gameObject.transform.up, 7);
        }
    }
}
