/*
 * Manages the line of walkers waiting in front of the door. Add places a person's object off to
 * one side, registers its walker and records its type with PorteSystems. Update then walks each
 * walker to a slot spaced along the backward axis. Setting nextDude sends the front walker out
 * sideways; when it arrives the flag clears, and that walker is removed and destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class FileDattente : MonoBehaviour
{
    public static FileDattente TheOne;
    public float spaceBetweenDude = 2;
    public float DudeSpeed = 5;

    internal List<Marcheur> dudes;
    public bool nextDude;

    PorteSystems systems;

    void Awake() { if (TheOne == null) TheOne = this; }

    void Start()
    {
        dudes = new List<Marcheur>();
        systems = FindObjectOfType<PorteSystems>();
    }

    public void Add(Personne p)
    {
        // Start point is 10 units behind and 10 units to the left of the line's origin, turned 180
        // degrees to face back.
        p.obj.transform.position = transform.position + transform.forward * -10 + transform.right * -10;
        p.obj.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Marcheur m = p.obj.GetComponent<Marcheur>();
        dudes.Add(m);
        systems.laFile.Add(m.type);
    }

    void Update()
    {
        if (!nextDude)
        {
            for (int i = 0; i < dudes.Count; i++)
            {
                // Slot i lies spaceBetweenDude times i behind the origin, so with a spacing of 2
                // the third walker (i = 2) stands 4 units back.
                dudes[i].laOuJmenViens = transform.position + transform.forward * -spaceBetweenDude * i;
                dudes[i].JmenViens(DudeSpeed);
                // Called once per walker on every frame, whether or not that walker has reached
                // its slot.
                systems.PersonArrived();
            }
        }
        else
        {
            for (int i = 0; i < dudes.Count; i++)
            {
                if(i == 0)
                {
                    dudes[i].laOuJmenViens = transform.position + transform.right * 10;
                    if (dudes[i].JmenViens(DudeSpeed))
                        nextDude = false;
                }
                else
                {
                    dudes[i].laOuJmenViens = transform.position + transform.forward * -spaceBetweenDude * i;
                    dudes[i].JmenViens(DudeSpeed);
                }
            }
            // Removal happens only on the frame the front walker arrives; if the line is empty,
            // nextDude stays set and nothing is removed.
            if (!nextDude)
            {
                CreateurDePersonnage.TheOne.RemoveMarcheur(dudes[0]);
                dudes.RemoveAt(0);
            }
        }
    }
    
}
