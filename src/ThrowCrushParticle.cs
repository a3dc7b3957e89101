/*
 * On a mouse press over this object, spawns a heart particle and a collider copy at the pointer's
 * world position, unless the pointer lies inside crush1's rect. The copies are removed after 0.5 s
 * and 0.3 s.
 */
using UnityEngine;

public class ThrowCrushParticle : MonoBehaviour
{
    public GameObject crush1;
    public Vector2 destiny;
    public GameObject hearttouchparticle, runtimecoll;
    private GameObject heartCopy, collCopy;
    public GameObject Bg;
    public Animator collanim;
    void Start()
    {

    }

    void OnMouseDown()
    {
        // Both checks must pass: Bg must carry the tag "Bg", and the press must fall outside
        // crush1.
        if (Bg.gameObject.tag == "Bg" && !RectTransformUtility.RectangleContainsScreenPoint(crush1.GetComponent<RectTransform>(), Input.mousePosition, Camera.main))
        {
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // destiny is set on the source object before cloning, so the copy starts with the
            // pointer position.
            hearttouchparticle.GetComponent<GenerateParticle>().destiny = mousePosition;
            heartCopy = Instantiate(hearttouchparticle, mousePosition, Quaternion.identity);
            collCopy = Instantiate(runtimecoll, mousePosition, Quaternion.identity);
            Destroy(heartCopy, 0.5f);
            Destroy(collCopy, 0.3f);
        }
    }
}
