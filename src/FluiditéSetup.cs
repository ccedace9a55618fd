/*
 * Connects the aquarium to the streaming side. Stream is a static entry point that forwards a
 * message through the instance registered in Start. Receive reacts to items by spawning a fish
 * near the tank's top or by refilling the feeder.
 */
using System;
using UnityEngine;

public class FluiditéSetup : AquariumSetup
{
    private static FluiditéSetup instance;

    void Start()
    {
        instance = this;
    }

    public static void Stream(string message)
    {
        // Calling Stream before this component's Start has run would dereference a null instance.
        instance.Stream_(message);
    }

    private void Stream_(string message)
    {
        this.SendToStreaming(new Action(message));
    }

    public override void Receive(Item element)
    {
        switch (element.Name)
        {
            case "Fish":
                // Spawns the fish in local coordinates around (0, 3.5, 0), with random jitter
                // added by Poissonner.
                this.GetComponent<Poissonnerie>().Poissonner(true, 0.0f, 3.5f, 0.0f);
                break;

            case "Food":
                this.GetComponentInChildren<NourisseurInterrupteur>().AjouterBouffe();
                break;
        }
    }
}
