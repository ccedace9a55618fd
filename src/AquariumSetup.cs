/*
 * Abstract aquarium wall that takes items and can forward a person to its window receiver.
 */
using UnityEngine;

public abstract class AquariumSetup : WallSetup, IReceiver<Item>
{
    public PersonneReceiver Fenetre;

    public abstract void Receive(Item element);

    public void SendToFenetre(Personne personne)
    {
        Send(Fenetre, personne);
    }
}
