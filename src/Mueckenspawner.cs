/*
 * Spawns the Muecke prefab at a random Mueckenflugplatz point every 1 to 4 seconds, each coroutine
 * run starting the next, so spawning continues while this component runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mueckenspawner : MonoBehaviour {

    private IEnumerator StartSpawning()
    {
        yield return new WaitForSeconds(Random.Range(1f, 4));

        Instantiate(Muecke, Mueckenflugplatz[Random.Range(0, Mueckenflugplatz.Length)].position, Quaternion.identity);

        StartCoroutine(StartSpawning());
    }

    void Start()
    {
        StartCoroutine(StartSpawning());
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public Transform[] Mueckenflugplatz;
    public GameObject Muecke;
}
