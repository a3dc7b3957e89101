/*
 * When the accelerometer's squared magnitude reaches 5, pushes the shared bubble rigidbody left
 * with force 25 each frame; any collision pushes this object up with force 35.
 */
using UnityEngine;

public class shake_bounce : MonoBehaviour
{
    private Vector3 accelerationDir;

    void start()
    {
        particle_on_crush_collide1.instance.crush1rigi = GetComponent<Rigidbody2D>();
    }
    void Update()
    {

        accelerationDir = Input.acceleration;
        if (accelerationDir.sqrMagnitude >= 5)
            particle_on_crush_collide1.instance.crush1rigi.AddForce(Vector2.left * 25);

    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        GetComponent<Rigidbody2D>().AddForce(Vector2.up * 35);
    }
}
