using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class TestScript : MonoBehaviour {

    public GameObject o1;
    public GameObject o2;

    private float partDistance = 5.799999f;

	// Use this for initialization
	void Start () {
        Instantiate(o1, transform.position, Quaternion.identity);
        // The second part goes 5.799999 units above the first, stacking the two.
        Instantiate(o2, transform.position + new Vector3(0, partDistance, 0), Quaternion.identity);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
