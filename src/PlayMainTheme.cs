/*
 * Plays the background clip once, one second after start, at triple volume scale.
 */
using UnityEngine;

public class PlayMainTheme : MonoBehaviour {

    public AudioClip BackgroundMusic;
    // Use this for initialization
    void Start () {
        Invoke("PlayBackgroundMusic", 1);
	}

    void PlayBackgroundMusic()
    {
        GetComponent<AudioSource>().PlayOneShot(BackgroundMusic, 3);
    }
}
