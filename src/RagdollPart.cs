/*
 * Each ragdoll part reacts to hard, head-on impacts from outside its own hierarchy. It bloodies
 * the zombie texture, spawns a splatter and drip decals from the spawn pool, and takes 5 from the
 * shared controller's health and health bar. It may also unlock achievements through the tagged
 * panel manager. When the part itself is deactivated, it applies the larger loss described on
 * OnDisable.
 */
using UnityEngine;
using Jumper;

public class RagdollPart : MonoBehaviour{
	public ZombieController mainScript;
	private int vibration;
	private int isBloodyMessAch;
	private int isNoHeadAch;
	void Start(){
		// Settings are read once here, so later changes are not seen by this part.
		vibration = PlayerPrefs.GetInt ("VibrationOn", 0);
		isBloodyMessAch = PlayerPrefs.GetInt ("isBloodyMessAch", 0);
		isNoHeadAch = PlayerPrefs.GetInt ("isNoHeadAch", 0);

	}
		void OnCollisionEnter(Collision col){
			// Skips contacts between parts that share a root, such as limbs of the same ragdoll.
			if (col.gameObject.transform.root != gameObject.transform.root) {
				if (col.relativeVelocity.magnitude > 3.5f) {
					// A dot above 0.65 means the contact normal and the impact direction differ by
					// less than about 49 degrees, so glancing hits are ignored.
					if (Vector3.Dot (col.contacts [0].normal.normalized, col.relativeVelocity.normalized) > 0.65f) {	
						if (!mainScript.isBloody) {
							mainScript.isBloody = true;
							mainScript.ChangeTexture ();
						}
						gameObject.transform.root.GetComponentInChildren<SkinnedMeshRenderer> ().material.SetTexture ("_MainTex", mainScript.bloodyZombieTexture);

						RaycastHit hit;
						// The ray is cast backward along the relative velocity to find the struck
						// surface. The splatter is placed one unit off that surface along its
						// normal.
						Ray ray = new Ray (gameObject.transform.position, -1.0f * col.relativeVelocity);
						bool isHit = Physics.Raycast (ray, out hit);
						mainScript.PlayHitSound ();
						Debug.Log("relVel=" + col.relativeVelocity);
						if (isHit) {
							GameObject hitGib = TrashMan.spawn (mainScript.bloodSplatter, hit.point + hit.normal, Quaternion.identity);
							TrashMan.despawnAfterDelay (hitGib, 2.0f);
						}
						int j = -1;
						int randDripNum = Random.Range (6, 15);
						// Another part may have saved the flag since Start.
						isBloodyMessAch = PlayerPrefs.GetInt ("isBloodyMessAch", 0);
						// Range(6, 15) yields 6 to 14, so the achievement fires on roughly one hit
						// in nine until the flag is saved.
						if (randDripNum == 14 && isBloodyMessAch==0) {
							PlayerPrefs.SetInt ("isBloodyMessAch", 1);
							PlayerPrefs.Save ();
							GameObject.FindGameObjectWithTag ("PanelManager").GetComponent<CustomPanelManager> ().UnlockAchievement (GPGSIDs.achievement_bloody_mess);
							GameObject.FindGameObjectWithTag ("PanelManager").GetComponent<CustomPanelManager> ().ShowAchievementsUI ();

						}
						// Because j starts at -1 and is incremented before use, the loop runs
						// randDripNum + 2 times. For example, 6 gives 8 rays.
						while (j <= randDripNum) {
							j++;
							RaycastHit dripHit;
							// The 1.5 length has no effect, since the cast is capped at 1.0 units.
							Ray dripRay = new Ray (gameObject.transform.position, gameObject.transform.TransformDirection (Random.onUnitSphere * 1.5f));

							if (Physics.Raycast (dripRay, out dripHit, 1.0f)) {
							
								GameObject bloodDrip = TrashMan.spawn (mainScript.drip, dripHit.point + dripHit.normal * 0.1f, Quaternion.FromToRotation (Vector3.up, dripHit.normal));
								// Only the first ray gets the extra blood burst, and only if that
								// ray hits something.
								if(j==0){
									GameObject hitBlood = TrashMan.spawn (mainScript.Blood, dripHit.point + dripHit.normal * 0.1f, Quaternion.FromToRotation (Vector3.up, dripHit.normal));
									TrashMan.despawnAfterDelay (hitBlood, 1.0f);
								}
								float dripScale = Random.value / 10;
								bloodDrip.transform.localScale = new Vector3 (dripScale, 1, dripScale);
								// The integer Range excludes its upper bound, so angles run from 0
								// to 358.
								int randAngle = Random.Range (0, 359);
								bloodDrip.transform.RotateAround (dripHit.point, dripHit.normal, randAngle);
								TrashMan.despawnAfterDelay (bloodDrip, 5.0f);
							}
						}
						mainScript.health -= 5.0f;
						mainScript.healthbar.value -= 5.0f;
						if (vibration == 1) {
							Handheld.Vibrate ();
						}
					}
				}
			}
		}
		/// <summary>
		/// Runs when this part itself is deactivated, not with its zombie or scene. Losing the head
		/// zeroes health, and other parts cost 9 health and 9 max health.
		/// </summary>
		void OnDisable(){
			// activeSelf is still true when an ancestor was deactivated, so only the part's own
			// deactivation gets past this check.
			if (gameObject.activeSelf)
				return;
			mainScript.PlayBonebrakeSound ();
			if (gameObject.tag == "Head") {
			if (isNoHeadAch == 0) {
				PlayerPrefs.SetInt ("isNoHeadAch", 1);
				PlayerPrefs.Save ();
				GameObject.FindGameObjectWithTag ("PanelManager").GetComponent<CustomPanelManager> ().UnlockAchievement (GPGSIDs.achievement_watch_your_head);
				GameObject.FindGameObjectWithTag ("PanelManager").GetComponent<CustomPanelManager> ().ShowAchievementsUI ();
				mainScript.showWatchHead = true;


			}

				mainScript.health = 0;
				if(mainScript.healthbar!=null){
					mainScript.healthbar.value = 0;
				}
				
			} else {
				// Reducing max health as well lowers the cap for the rest of the life.
				mainScript.health -= 9;
				mainScript.maxHealth -= 9;
				if(mainScript.healthbar!=null){
					mainScript.healthbar.value -= 9;
				}
				
			}
		}
	void FixedUpdate(){
			
	}

}
