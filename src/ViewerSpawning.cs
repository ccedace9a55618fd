/*
 * Every TickTime seconds, adds a random viewer from the factory to Container with probability
 * BaseChance. BaseChance 0.5 and TickTime 2 average one new viewer per four seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class ViewerSpawning : MonoBehaviour
{
    public float TickTime;
    public float BaseChance;
    public ViewerFactory factory;
    public ViewersContainer Container;

    public void Start()
    {
        StartCoroutine(SpawnLoop());
    }

    IEnumerator SpawnLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(TickTime);

            if (ShouldSpawnNewViewer())
            {
                Container.Add(factory.RandomViewer());
            }
        }
    }

    bool ShouldSpawnNewViewer()
    {
        return UnityEngine.Random.value < BaseChance;
    }
}
