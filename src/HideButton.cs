/*
 * Hides its object at load until the saved high score reaches 30 or isRated becomes nonzero.
 */
using UnityEngine;

public class HideButton : MonoBehaviour {
	private int highScore;
	private int isRated;
	// Use this for initialization
	void Awake () {

		highScore = PlayerPrefs.GetInt("HighScore", 0);
		isRated = PlayerPrefs.GetInt("isRated", 0);
		// Missing keys read as 0, so a first run hides it.
		if (highScore < 30 && isRated == 0) {
			this.gameObject.SetActive(false);
		}
	}
}
