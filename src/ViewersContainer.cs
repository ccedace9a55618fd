/*
 * Holds the viewers of one state. Add and Remove are queued and applied in LateUpdate, after every
 * Update of the frame, so enumeration and Count see changes only from the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ViewersContainer : MonoBehaviour, IEnumerable<Viewer>
{
    List<Viewer> viewers = new List<Viewer>();
    List<Viewer> newViewers = new List<Viewer>();
    List<Viewer> toRemove = new List<Viewer>();
    
    public int Count
    {
        get
        {
            return viewers.Count;
        }
    }

    public void Add(Viewer viewer)
    {
        newViewers.Add(viewer);
        // Resetting CurrentTime lets each state time a viewer from its arrival.
        viewer.CurrentTime = 0;
    }
    
    public void Remove(Viewer viewer)
    {
        toRemove.Add(viewer);
    }

    private void LateUpdate()
    {
        viewers.AddRange(newViewers);
        newViewers.Clear();

        // Adds are applied before removes, so a new viewer added and then removed in one frame
        // stays out. List.Remove drops only one matching entry.
        foreach (Viewer viewer in toRemove)
        {
            viewers.Remove(viewer);
        }
        toRemove.Clear();
    }

    public IEnumerator<Viewer> GetEnumerator()
    {
        return viewers.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return viewers.GetEnumerator();
    }
}
