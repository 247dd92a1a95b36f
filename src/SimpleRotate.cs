/*
 * Spins its object every LateUpdate by RotationSpeed degrees per second, around the local up axis,
 * or around the local forward axis when right is set.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
    public bool right = false;

    public float RotationSpeed = 60f;

    private Transform OriginTransform;

    private void Start()
    {
        OriginTransform = GetComponent<Transform>();
    }

    public void LateUpdate()
    {
        if (right==false)
            OriginTransform.Rotate(Vector3.up, Time.deltaTime * RotationSpeed);
        else
        OriginTransform.Rotate(Vector3.forward, Time.deltaTime * RotationSpeed);
    }
}
