/*
 * Simulated audience member whose per-tag interests, money and liking drive donations in
 * StreamingFacade.
 */
using UnityEngine;
using System.Collections.Generic;

public class Viewer
{
    public string name;
    public Country Nationality;
    public int Money;
    //[tag, interest]
    public Dictionary<string, float> Activities;
    public int Don;
    public float Interest;

    public float StreamLike;

    public float CurrentTime;
    public float TotalWatchTime;

    public float GetActivityInterest(string tag)
    {
        float result;
        if(!Activities.TryGetValue(tag, out result))
        {
            // An unseen tag gets a random interest in -1..1 and is stored, so later calls for that
            // tag agree.
            result = Random.value * 2 -1;
            Activities[tag] = result;
        }
        return result;
    }
}
