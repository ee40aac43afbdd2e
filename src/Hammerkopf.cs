using UnityEngine;


public class Hammerkopf : MonoBehaviour 
{

	// Use this for initialization
	void Start() 
	{
	}
	
	// Update is called once per frame
	void Update() 
	{

    }


    /// <summary>
    /// Only logs; scoring happens in wurfi and Muecken, which check for test.
    /// </summary>
    void OnTriggerEnter(Collider otherCollider) 
	{
        if (otherCollider.GetComponent<bodenspawner>() != null) 
		{
           Debug.Log("Bodenwurdegetroffen");
        }

        if (otherCollider.GetComponent<wurfi>() != null) {
            Debug.Log("Maulwurf");
        }
    }
}
