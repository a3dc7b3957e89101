using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
       
	// Use this for initialization
	void Start () {
        // Forces a 9:16 portrait aspect on the main camera regardless of the screen.
        Camera.main.aspect = 9f / 16f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
