/*
 * When its joint breaks, this hides another part, spawns a replacement at this object's pose, then
 * deactivates itself.
 */
using UnityEngine;

public class RCalfScript : MonoBehaviour {
	public GameObject partToSpawn;
	public GameObject partToDisappear;

	void OnJointBreak(float breakForce){
		partToDisappear.SetActive (false);
		Instantiate (partToSpawn, gameObject.transform.position, gameObject.transform.rotation);
		gameObject.SetActive (false);
	}
}
