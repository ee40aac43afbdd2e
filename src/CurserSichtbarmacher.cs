using UnityEngine;

public class CurserSichtbarmacher : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Player.Start hides the cursor, so the result depends on which Start runs last.
        Cursor.visible = true;



    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
