/*
 * Refreshes the label with the stored mode string whenever enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeScript : MonoBehaviour {

    public Text text;

	void OnEnable () {
        text.text = PlayerPrefs.GetString("Mode", "Mode: Normal");
	}
}
