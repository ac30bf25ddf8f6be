/*
 * Moves this object to the target's x and y after every Update, keeping its own z depth.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform followTransform;

    private void LateUpdate()
    {
        Vector3 newPos = new Vector3(followTransform.position.x, followTransform.position.y, transform.position.z);
        transform.position = newPos;
    }
}
