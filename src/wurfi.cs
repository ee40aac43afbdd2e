/*
 * Controls one spawned target that removes itself maulwurfdurationtime seconds after Start; a
 * collider with a test component entering it adds to the static Gehaunworden tally, plays the hit
 * clip at the player and shows the flattened model.
 */
using UnityEngine;
using System.Collections;

public class wurfi : MonoBehaviour {
    public GameObject Maulwurfi;
    public Player plAier;
   
    public GameObject Maulwurfplatt;
    public AudioClip hau;
    public static float Gehaunworden = 0; 

    public float maulwurfdurationtime = 1f;
    public float volume = 1f;
    


    // Use this for initialization
    void Start () 
	{
        // Removal is timed from Start, not from a hit: 1 s by default.
        StartCoroutine(DeleteAfterDuration());
        Maulwurfi.SetActive(true);
        Maulwurfplatt.SetActive(false);

    }
	
	// Update is called once per frame
	void Update () {
		
        

	}




    void OnTriggerEnter(Collider otherCollider) {
        if (otherCollider.GetComponent<test>() != null) {
            Gehaunworden = Gehaunworden + 1;
            AudioSource.PlayClipAtPoint(hau, plAier.transform.position, volume);

            Maulwurfi.SetActive(false);
            Maulwurfplatt.SetActive(true);




        }

    }
    IEnumerator DeleteAfterDuration()
    {
        yield return new WaitForSeconds(maulwurfdurationtime);
        Destroy(gameObject); 
    }
}
