using UnityEngine;


/// <summary>
/// Uses OnTriggerStay, so it logs every physics step while it overlaps the spawner.
/// </summary>
public class Hammer1 : MonoBehaviour 
{

	// Use this for initialization
	void Start() 
	{

    }
	
	// Update is called once per frame
	void Update() 
	{

    }


    void OnTriggerStay(Collider otherCollider) 
	{
        if (otherCollider.GetComponent<bodenspawner>() != null) {
            Debug.Log("Bodenwurdegetroffen");
        }

    }
}
