/*
 * Orbits this object around target with the arrow keys. It stays on the horizontal plane and
 * within angleMax degrees either side of its starting bearing. Start records the initial
 * horizontal offset. Each Update measures the signed angle from that offset, adds the key input,
 * clamps the result and rotates by the difference.
 */
using UnityEngine;

public class OrbitCamera : MonoBehaviour
{
    public float angleMax = 30f;

    private Vector3 initialVector = Vector3.forward;

    public float rotateSpeed = 20f;

    public Transform target;

    private void Start()
    {
        if (this.target != null)
        {
            this.initialVector = base.transform.position - this.target.position;
            // Only the heading matters, so height is ignored.
            this.initialVector.y = 0f;
        }
    }

    private void Update()
    {
        if (this.target == null)
        {
            return;
        }
        float angleDelta = 0f;
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            angleDelta += this.rotateSpeed * Time.deltaTime;
        }
        // Holding both keys cancels out.
        if (Input.GetKey(KeyCode.RightArrow))
        {
            angleDelta -= this.rotateSpeed * Time.deltaTime;
        }
        var offset = base.transform.position - this.target.position;
        offset.y = 0f;
        // Vector3.Angle is unsigned, so the sign of the cross product's y gives the side.
        var currentAngle = Vector3.Angle(this.initialVector, offset) * ((Vector3.Cross(this.initialVector, offset).y <= 0f) ? (-1) : 1);
        var clampedAngle = Mathf.Clamp(currentAngle + angleDelta, -this.angleMax, this.angleMax);
        // For example, at 28° with +5 input and angleMax 30, it rotates only 2°.
        angleDelta = clampedAngle - currentAngle;
        base.transform.RotateAround(this.target.position, Vector3.up, angleDelta);
    }
}
