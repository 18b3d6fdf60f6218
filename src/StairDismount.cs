using UnityEngine;

public class StairDismount : MonoBehaviour {
	public void ToRagdoll () {
		foreach (Rigidbody part in GetComponentsInChildren<Rigidbody> ()) {
			part.isKinematic = false;
		}
	}
}
