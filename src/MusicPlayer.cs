/*
 * Keeps one looping music source alive across scene loads: the first instance registers itself in
 * the static field and is kept by DontDestroyOnLoad, while later copies destroy themselves in
 * Start.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	static MusicPlayer instance =null;

	public AudioClip Level_01;

    private AudioSource music;

    // Use this for initialization
    void Start () 
	{	
		if (instance != null && instance != this) {
			Destroy(gameObject);
			print ("Duplicate music player self-destructing!");
		} else {
			instance = this;
			GameObject.DontDestroyOnLoad(gameObject);

            music = GetComponent<AudioSource>();
            music.clip = Level_01;
            music.loop = true;
            music.Play();
		}
	}

    void OnLevelWasLoaded (int level) {
        Debug.Log("MusicPlayer: loaded Level " + level);
        // Copies not yet destroyed also receive this callback, so only the registered instance
        // restarts playback.
        if (instance != this) return;
        music.Stop();
        if (level == 0) music.clip = Level_01;
        if (level == 1) music.clip = Level_01;
        if (level == 2) music.clip = Level_01;
        if (level == 3) music.clip = Level_01;
        music.Play();
        
    }
	

}
