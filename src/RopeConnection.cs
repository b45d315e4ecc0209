/*
 * Joins two jointed bodies with a rope drawn by a spline whose end points 0 and 3 follow the
 * bodies each frame. Awake clamps each hang distance, adds up a rest length, records both anchors,
 * raises the centers of mass and places the bodies. FixedUpdate estimates each body's acceleration
 * from its change in velocity. Once the bodies' combined distance from their anchors comes within
 * 5 units of the rest length, or goes past it, FixedUpdate pushes both bodies with a force that
 * grows with the stretch.
 */
using UnityEngine;

public class RopeConnection : MonoBehaviour
{
    public ConfigurableJoint Joint1;
    public float             Joint1Y;
    public float             Joint1COM;

    public ConfigurableJoint Joint2;
    public float             Joint2Y;
    public float             Joint2COM;

    public RageSpline Spline;
    public RageSpline SplineShadow;

    public bool DrawGizmos = true;

    private Vector3 _Acceleration1;
    private Vector3 _Acceleration2;
    private Vector3 _Velocity1;
    private Vector3 _Velocity2;

    private Vector3 _Anchor1;
    private Vector3 _Anchor2;

    private float   _Length;

    private void Awake()
    {
        // Just in case
        Joint1Y = Mathf.Clamp(Joint1Y, 0, Joint1.linearLimit.limit);
        Joint2Y = Mathf.Clamp(Joint2Y, 0, Joint2.linearLimit.limit);

        // This is the rest length. Example: anchor.y values 2 and 3 with Y values 10 and 20 give
        // 35.
        _Length = Joint1.anchor.y + Joint1Y + Joint2.anchor.y + Joint2Y;

        _Anchor1 = Joint1.transform.TransformPoint(Joint1.anchor);
        _Anchor1.z = 0;
        _Anchor2 = Joint2.transform.TransformPoint(Joint2.anchor);
        _Anchor2.z = 0;

        Joint1.rigidbody.centerOfMass += Vector3.up * Joint1COM;
        Joint2.rigidbody.centerOfMass += Vector3.up * Joint2COM;

        Joint1.transform.localPosition = _Anchor1 - (Joint1Y + Joint1.anchor.y) * Joint1.transform.up;
        Joint2.transform.localPosition = _Anchor2 - (Joint2Y + Joint2.anchor.y) * Joint2.transform.up;

        // The shadow spline is offset here, before Start copies any points into it.
        SplineShadow.transform.localPosition = Entity.GetShadowOffset(0);
    }

    // Use this for initialization
    private void Start()
    {
        SplineShadow.SetPoint(1, Spline.GetPointPos(1));
        // The inner points 1 and 2 are copied only once; SetupSpline updates only the end points 0
        // and 3.
        SplineShadow.SetPoint(2, Spline.GetPointPos(2));
    }

    private void Update()
    {
        SetupSpline();
    }

    private void FixedUpdate()
    {
        // This is a smoothed estimate: half the old value plus half this step's velocity change
        // divided by the step time. On the first step, _Velocity is still zero.
        _Acceleration1 = 0.5f * (_Acceleration1 + (Joint1.rigidbody.velocity - _Velocity1) / Time.fixedDeltaTime);
        _Acceleration2 = 0.5f * (_Acceleration2 + (Joint2.rigidbody.velocity - _Velocity2) / Time.fixedDeltaTime);

        Vector3 delta = Joint1.transform.position - _Anchor1;
        delta.z = 0;
        float d1 = delta.magnitude;

        delta = Joint2.transform.position - _Anchor2;
        delta.z = 0;
        float d2 = delta.magnitude;

        // The result is positive when stretched. Example: d1 18 and d2 20 against _Length 35 give
        // 3.
        float deltaDistance = d1 + d2 - _Length;

        // No force is applied while the rope is slack by 5 units or more.
        if (deltaDistance > -5)
        {
            float m1 = Joint1.rigidbody.mass;
            float m2 = Joint2.rigidbody.mass;
            // This is twice the reduced mass. Example: masses 1 and 3 give 1.5, and equal masses
            // give that mass.
            float m  = 2 * m1 * m2 / (m1 + m2);

            float cos1 = Mathf.Cos(Joint1.transform.localEulerAngles.z * Mathf.Deg2Rad);
            float cos2 = Mathf.Cos(Joint2.transform.localEulerAngles.z * Mathf.Deg2Rad);

            // Each force works against gravity, scaled by the body's tilt cosine and m, and
            // subtracts the body's own mass times its estimated acceleration. AddRelativeForce
            // applies it in the body's local frame.
            Vector3 f1 = -cos1 * Physics.gravity * m - _Acceleration1 * m1;
            Vector3 f2 = -cos2 * Physics.gravity * m - _Acceleration2 * m2;


            // Example: deltaDistance -5 gives 0, 0 gives 1, and 3 gives 1.6. Values of 10 or more
            // are capped at 3.
            float percent = Mathf.Clamp(((deltaDistance + 5) / 5), 0, 3);
            f1 *= percent;
            f2 *= percent;

            Joint1.rigidbody.AddRelativeForce(f1);
            Joint2.rigidbody.AddRelativeForce(f2);
        }

        // These are saved after the forces are applied, so the next step can measure the change in
        // velocity.
        _Velocity1 = Joint1.rigidbody.velocity;
        _Velocity2 = Joint2.rigidbody.velocity;
    }

    private void SetupSpline()
    {
        Vector3 point;
        point = Joint1.transform.position;
        point.z = 0;
        Spline.SetPoint(0, point);

        Vector3 point2 = Joint2.transform.position;
        point2.z = 0;
        Spline.SetPoint(3, point2);
        Spline.RefreshMesh();

        SplineShadow.SetPoint(0, point);
        SplineShadow.SetPoint(3, point2);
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
            Gizmos.DrawSphere(pos - (Joint1Y + Joint1.anchor.y) * Joint1.gameObject.transform.up, 7);
        }

        if (Joint2)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawSphere(Joint2.transform.TransformPoint(Joint2.anchor), 7);

            // Spawn position
            Gizmos.color = Color.yellow;
            Vector3 pos = Joint2.transform.TransformPoint(Joint2.anchor);
            // This uses the same spawn formula as Awake.
            Gizmos.DrawSphere(pos - (Joint2Y + Joint2.anchor.y) * Joint2.gameObject.transform.up, 7);
        }
    }
}
