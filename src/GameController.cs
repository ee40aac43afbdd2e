using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public Text Score;
    public Text Score2;
    public Text Zeit;
    public Timecounter timeCounter;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        // Reads the static counters every frame, so the totals carry across scene loads until
        // SpaceButton resets them.
        Score.text = "Erpochte Maulwürfe : " + wurfi.Gehaunworden;
        Score2.text = "Erpochte Mücken : " + Muecken.MGehaunworden;
        // Shows the whole seconds left, not the time elapsed.
        Zeit.text = "Zeit übrig : " + timeCounter.abgelaufeneZeit;
    }
}
