using UnityEngine;

public class CsTornado : MonoBehaviour
{
    public bool spin;
    public float speed = 1;
    public float zCenter = -50f;
    public int height = 50;
    public float speedY = 20;

    void Update()
    {
        // moves the tornado back and forth along the z axis
        transform.position = new Vector3(transform.position.x, transform.position.y, zCenter + Mathf.PingPong(Time.time * speed, height));
        if (spin == true)
        {
            transform.Rotate(0, speedY * Time.deltaTime, 0);
        }
    }
}
