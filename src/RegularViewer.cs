/*
 * Ages each watching viewer and drains their interest. Every TimeToCheckForDisconnect seconds it
 * rolls whether they move to the Disconnect container.
 */
using System;
using UnityEngine;

public class RegularViewer : ViewerManagement
{
    public ViewersContainer Disconnect; 
    public ViewersContainer Subscribe;
    public float TimeToCheckForDisconnect= 5f;
    public float InterestDecayMultiplier= 0.5f;
    public float MinimumInterestToSubscribe = 10;
    public float BaseDisconnectChance = 0.2f;

    protected override void UpdateViewer(Viewer viewer)
    {
        viewer.TotalWatchTime += Time.deltaTime;
        
        // Comparing whole check periods before and after this frame's time fires the roll once per
        // boundary: going from 4.98 to 5.01 seconds moves the count from 0 to 1.
        int previousChecks = Mathf.FloorToInt(viewer.CurrentTime / TimeToCheckForDisconnect);
        
        viewer.CurrentTime += Time.deltaTime;

        int currentChecks = Mathf.FloorToInt( viewer.CurrentTime / TimeToCheckForDisconnect);

        viewer.Interest -= Time.deltaTime * InterestDecayMultiplier;
        
        if (currentChecks != previousChecks)
        {
            if (DoesDisconnect(viewer.Interest))
            {
                DoDisconnect(viewer);
            }
        }
    }

    void DoDisconnect(Viewer viewer)
    {
        container.Remove(viewer);
        Disconnect.Add(viewer);
    }

    bool DoesDisconnect(float interest)
    {
        // Interest 10 gives 0.2 - 0.1 = 0.1. At 20 or more the chance is zero or below, so the
        // viewer never leaves, while negative interest raises it.
        return UnityEngine.Random.value < BaseDisconnectChance - (interest / 100f);
    }
}
