using UnityEngine;


public class Mauseingabe : MonoBehaviour 
{	
	/// <summary>
	/// Depth from the camera at which the hammer follows the mouse.
	/// </summary>
	public float Entfernung = 10;
	
	// Use this for initialization
	void Start() 
	{		
	
	}
	
	// Update is called once per frame
	void Update() 
	{	
		// Needs a camera tagged MainCamera.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Entfernung));
	}
}
