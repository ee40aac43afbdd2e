using UnityEngine;


public class Player : MonoBehaviour 
{ 
    public Hammer hammer;


    void Start() 
	{
        // The hammer stands in for the pointer.
        Cursor.visible = false;
    }
	
	// Update is called once per frame
	void Update()
	{
        // Fires only on the frame the left button goes down.
        if (Input.GetMouseButtonDown(0))
		{
            hammer.Attack();
        }
    }
}
