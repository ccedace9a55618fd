/*
 * Abstract window wall that takes people and items and can pass a person on to its door receiver.
 */
using UnityEngine;

public abstract class FenetreSetup : WallSetup, IReceiver<Personne>, IReceiver<Item>
{
    public PersonneReceiver Porte;

    public abstract void Receive(Personne element);
    public abstract void Receive(Item element);

    public void SendToPorte(Personne value)
    {
        Send(Porte, value);
    }
}
