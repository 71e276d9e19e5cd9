using UnityEngine;

public class Spin : MonoBehaviour
{

    public Vector3 speed = new Vector3(0, 1, 0);

    private void Update()
    {
        // Each frame turns by speed*deltaTime about the local axes, so speed is in degrees per
        // second per axis.
        transform.localRotation *= Quaternion.Euler(speed*Time.deltaTime);
    }
}
