using UnityEngine;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider otherCollider) {
        // Only logs; wurfi and Muecken use the presence of this component to count hits.
        if (otherCollider.GetComponent<bodenspawner>() != null) {
            Debug.Log("Bodenwurdegetroffen");
        }

    }
}
