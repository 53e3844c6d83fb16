/*
 * Makes a UI object trail a target transform. Position follows the target only on the axes flagged
 * in positionCopyVector. Rotation copies only the target's yaw and closes faster the larger the
 * angle gap.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FollowTransformUI : MonoBehaviour
{
    public Transform targetTransform;
    private float currentAngle;
    [Range(-1,1)]
    public float rotationSpeedFactor = 0.03f;

    public Vector3 positionCopyVector = new Vector3(1, 1, 1);

    private void OnEnable()
    {
        // Quaternion.Lerp clamps its factor to 1, so a factor of 100 snaps straight to the target
        // yaw when enabled.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(transform.eulerAngles.x, targetTransform.eulerAngles.y, transform.eulerAngles.z)), 100);
    }

    void Start()
    {
        transform.position = targetTransform.position;
        positionCopyVector = ClampTo01(positionCopyVector);
	}

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, patterniozedPosition(targetTransform.position, transform.position, positionCopyVector), Time.deltaTime * 10);

        currentAngle = Quaternion.Angle(transform.rotation, targetTransform.rotation);
        // The blend factor is deltaTime × angle × rotationSpeedFactor. At 90°, 0.03 and 0.02 s
        // that is 0.054 per frame, and a negative factor clamps to 0, which leaves rotation
        // unchanged.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(transform.eulerAngles.x, targetTransform.eulerAngles.y, transform.eulerAngles.z)), Time.deltaTime * currentAngle * rotationSpeedFactor);
    }

    private Vector3 ClampTo01(Vector3 vec3)
    {
        // Any positive component becomes 1, others 0. So (1,0,1) copies the target's x and z while
        // keeping this object's own y.
        vec3.x = vec3.x > 0 ? 1 : 0;
        vec3.y = vec3.y > 0 ? 1 : 0;
        vec3.z = vec3.z > 0 ? 1 : 0;

        return vec3;
    }

    private Vector3 patterniozedPosition(Vector3 vec1,Vector3 vec2,Vector3 pattern)
    {
        Vector3 activePosition = new Vector3(vec1.x * pattern.x, vec1.y * pattern.y, vec1.z * pattern.z);
        Vector3 deactivePosition = new Vector3(vec2.x * (1-pattern.x), vec2.y * (1 - pattern.y), vec2.z * (1 - pattern.z));
        return activePosition + deactivePosition;
    }
}
