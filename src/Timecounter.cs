/*
 * Counts timesPlay down by frame time, exposes it rounded in abgelaufeneZeit and a frame late in
 * the static TimesUp, and loads the next scene once it reaches zero.
 */
using UnityEngine;

public class Timecounter : MonoBehaviour {
    public static float TimesUp;
    public int abgelaufeneZeit;
    public float timesPlay = 120;
    public LevelManager LManager;

    // Use this for initialization
    void Start () {
        TimesUp = abgelaufeneZeit;

    }
	
	// Update is called once per frame
	void Update () {
        TimesUp = abgelaufeneZeit;
        abgelaufeneZeit = Mathf.RoundToInt(timesPlay);
        timesPlay = timesPlay - Time.deltaTime;
	

        if (timesPlay <= 0)
        {
            LManager.LoadNextLevel();
        }
    }

    
}
