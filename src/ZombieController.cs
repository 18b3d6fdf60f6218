using UnityEngine;
using UnityEngine.UI;

public class ZombieController : MonoBehaviour {
	public float health;
	public float maxHealth;
	public Slider healthbar;
	public bool isBloody;
	public bool showWatchHead;
	public Texture bloodyZombieTexture;
	public GameObject bloodSplatter;
	public GameObject drip;
	public GameObject Blood;
	public AudioClip hitSound;
	public AudioClip bonebrakeSound;
	private float speed;

	void FixedUpdate () {
		// The extra push lives here, not in Physics.gravity, which would outlive this game.
		foreach (Rigidbody part in GetComponentsInChildren<Rigidbody> ()) {
			part.AddForce (Vector3.down * speed);
		}
	}

	public void IncreaseSpeed (float amount) {
		speed += amount;
	}

	public void ChangeTexture () {
		foreach (SkinnedMeshRenderer body in GetComponentsInChildren<SkinnedMeshRenderer> ()) {
			body.material.SetTexture ("_MainTex", bloodyZombieTexture);
		}
	}

	public void PlayHitSound () {
		GetComponent<AudioSource> ().PlayOneShot (hitSound);
	}

	public void PlayBonebrakeSound () {
		GetComponent<AudioSource> ().PlayOneShot (bonebrakeSound);
	}
}
