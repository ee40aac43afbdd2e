using UnityEngine;

public class SpaceButton : MonoBehaviour {

   public LevelManager lManager;


    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{

        if (Input.GetKeyDown("space"))
        {
            // Resets the static counters before loading, because they outlive scenes.
            wurfi.Gehaunworden = 0;
            Muecken.MGehaunworden = 0;
            lManager.LoadLevel("Level001");
        }
    }
}
