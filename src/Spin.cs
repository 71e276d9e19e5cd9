using UnityEngine;

public class Spin : MonoBehaviour
{

    public Vector3 speed = new Vector3(0, 1, 0);

    private void Update()
    {
        // Rotation is rebuilt from Euler angles each frame, so speed is in degrees per second per
        // axis.
        transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + speed*Time.deltaTime);
    }
}
