/*
 * Spawns the Maulwurf prefab at a random Maulwurfloch transform every 0.2 to 1 seconds, chaining
 * coroutine runs, and in Start loops the bla clip on the attached AudioSource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class bodenspawner : MonoBehaviour  
{   
    private IEnumerator StartSpawning()
    {
        yield return new WaitForSeconds(Random.Range(.2f, 1.0f));

        Instantiate(Maulwurf, Maulwurfloch[Random.Range(0, Maulwurfloch.Length)].position, Quaternion.identity);

        StartCoroutine(StartSpawning());
    }

	void Start () 
	{
        StartCoroutine(StartSpawning());

        // Requires an AudioSource on this object.
        music = GetComponent<AudioSource>();
        music.clip = bla;
        music.loop = true;
        music.Play();
    }
	
	// Update is called once per frame
	void Update () 
	{
	}
	
    public Transform[] Maulwurfloch;
    public GameObject Maulwurf;

    public AudioClip bla;
    AudioSource music;
}
