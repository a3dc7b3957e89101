/*
 * Handles a physics bubble. Collisions with objects tagged box or fingertouch spawn a short-lived
 * heart at each contact point. While its child input has focus, it plays bubbleBlink after 0.1 s.
 * The static instance points to the most recently awakened copy, whose rigidbody shake_bounce
 * pushes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class particle_on_crush_collide1 : MonoBehaviour
{
    public static particle_on_crush_collide1 instance;
    public GameObject hearttouchparticle;
    public Rigidbody2D crush1rigi;
    private GameObject heartCopy;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        crush1rigi = GetComponent<Rigidbody2D>();
    }
    void OnCollisionEnter2D(Collision2D coll)
    {

        if (coll.gameObject.tag == "box" || coll.gameObject.tag=="image1" || coll.gameObject.tag == "fingertouch")
        {
            foreach (ContactPoint2D hit in coll.contacts)
            {
                // Collisions tagged image1 pass the outer check but spawn no heart.
                if (coll.gameObject.tag != "image1")
                {
                    Vector2 pos = hit.point;
                    heartCopy = Instantiate(hearttouchparticle, new Vector3(pos.x, pos.y, 0), Quaternion.identity);
                    Destroy(heartCopy, 0.5f);
                }
            }
        }
    }

    void Update()
    {
       
            // A new coroutine starts on every frame the input stays focused.
            if (transform.GetComponentInChildren<InputField>().isFocused)
            {
                StartCoroutine(WaitForAnimationplay());
            }
      
    }
    IEnumerator WaitForAnimationplay()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<Animator>().Play("bubbleBlink");
    }

}
