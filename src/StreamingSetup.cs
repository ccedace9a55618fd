/*
 * Abstract streaming wall that exposes a money Value, accepts actions and transactions, and can
 * send a person to its window.
 */
using UnityEngine;

public abstract class StreamingSetup : Setup, Money, IReceiver<Action>, IReceiver<Transaction>
{
    public PersonneReceiver Fenetre;

    public abstract int Value { get; }
    public abstract void Receive(Action element);
    public abstract void Receive(Transaction element);

    public void SendToFenetre(Personne personne)
    {
        Send(Fenetre, personne);
    }
}
