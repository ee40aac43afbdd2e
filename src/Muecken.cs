/*
 * Drives one spawned flying target: it moves along its negative right axis, removes itself after
 * mueckedurationtime seconds, and when a collider with a test component enters, counts a hit in
 * the shared static tally, swaps to the squashed model and is destroyed klatschtimer seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Muecken : MonoBehaviour {

        public AudioClip hau;
        public Player plAier;

        public GameObject MueckeHauptmodell;
        public GameObject Mueckeklatschmodell;

        public bool destroyer = false;

        public float mueckespeed = 1f;
        public float mueckedurationtime = 10;
        public float volume = 1f;
        public float klatschtimer = 0.3f;

        /// <summary>
        /// Static, so the count is shared by all instances and outlives each of them until other
        /// code resets it.
        /// </summary>
        public static float MGehaunworden = 0; 

        void Start()
        {
            MueckeHauptmodell.SetActive(true);
            Mueckeklatschmodell.SetActive(false);
        
            AudioSource.PlayClipAtPoint(hau, plAier.transform.position, volume);
            StartCoroutine(DeleteAfterDuration());
        }

        void Update()
        {
            transform.position += transform.right * -mueckespeed * Time.deltaTime;
            if (destroyer == true)
            {
                // With the default 0.3, the squashed model stays visible for about 0.3 s before
                // removal.
                klatschtimer -= Time.deltaTime;
                if (klatschtimer <= 0)
                {
                    Destroy(gameObject);
         
                }
            }
           
        
        }
    
        void OnTriggerEnter(Collider otherCollider)
         {
                if (otherCollider.GetComponent<test>() != null)
            {
                MGehaunworden = MGehaunworden + 1;
                MueckeHauptmodell.SetActive(false);
                Mueckeklatschmodell.SetActive(true);
                destroyer = true;
            
            
            }
        }
    
        IEnumerator DeleteAfterDuration()
    {
        yield return new WaitForSeconds(mueckedurationtime);
        Destroy(gameObject);
    }
}
