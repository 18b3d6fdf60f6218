/*
 * On joint break, this hides every listed part, spawns a replacement at this object's position and
 * rotation, then deactivates itself.
 */
using UnityEngine;

public class RThigScript : MonoBehaviour {
	public GameObject partToSpawn;
	public GameObject[] partsToDisappear;
	void OnJointBreak(float breakForce){
		foreach (GameObject part in partsToDisappear) {
			part.SetActive (false);	
		}

		Instantiate (partToSpawn, gameObject.transform.position, gameObject.transform.rotation);
		gameObject.SetActive (false);
	}
}
