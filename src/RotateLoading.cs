using UnityEngine;

public class RotateLoading : MonoBehaviour
{

    public float rotateSpeed;

    // Update is called once per frame
    void Update()
    {
        // rotateSpeed is in degrees per second around the z axis, the same at any frame rate.
        transform.Rotate(Vector3.forward * Time.deltaTime * rotateSpeed);
    }
}
