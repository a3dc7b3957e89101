using UnityEngine;

/// <summary>
/// Heart particle thrown at a touch: each frame it moves its object toward destiny.
/// </summary>
public class GenerateParticle : MonoBehaviour
{
    public Vector2 destiny;
    public float speed = 5f;

    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, destiny, speed * Time.deltaTime);
    }
}
