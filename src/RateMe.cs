/*
 * The saved high score and rated flag are read at start. RateMeA shows the rate panel, stores the
 * rated flag persistently, and opens the store page.
 */
using UnityEngine;

public class RateMe : MonoBehaviour {

	private int highScore;
	private int isRated;
	public GameObject ratePanel;
	public GameObject menuPanel;
	// Use this for initialization
	void Start () {
		highScore = PlayerPrefs.GetInt ("HighScore", 0);
		isRated = PlayerPrefs.GetInt ("isRated",0);

	}
	public void RateMeA(){
		ratePanel.SetActive (true);
		// Saved immediately so the flag persists even if the app is left for the store.
		PlayerPrefs.SetInt ("isRated",1);
		PlayerPrefs.Save ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.WeldeRio.BloodyFall");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
