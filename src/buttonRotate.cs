using UnityEngine;

public class buttonRotate : MonoBehaviour {
    public float speed;

    // Use this for initialization
    void Start () 
    {

    }
	
	// Update is called once per frame
	void Update () 
    {
        // speed is in full turns per second; 0.5 rotates 180 degrees each second.
        transform.Rotate(0f, 0f, 360f * speed * Time.deltaTime); 
	}
}
