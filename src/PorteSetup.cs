/*
 * Abstract door wall holding links to money storage, streaming transactions, the window, and the
 * item receivers of the window, aquarium and computer, with one send method per link.
 */
using UnityEngine;

public abstract class PorteSetup : WallSetup, IReceiver<Personne>
{
    public MoneyStorage MoneyStorage;
    public TransactionReceiver StreamingTransaction;

    public PersonneReceiver Fenetre;
    public ItemReceiver ItemFenetre;
    public ItemReceiver ItemAquarium;
    public ItemReceiver ItemOrdinateur;

    /// <summary>
    /// Null when no storage or no Money interface is set; otherwise the stored Value.
    /// </summary>
    public int? Money => MoneyStorage?.Interface?.Value;

    public void SendTransaction(Transaction transaction)
    {
        Send(StreamingTransaction, transaction);
    }

    public void SendToFenetre(Personne personne)
    {
        Send(Fenetre, personne);
    }

    public void SendItemToFenetre(Item item)
    {
        Send(ItemFenetre, item);
    }

    public void SendItemToAquarium(Item item)
    {
        Send(ItemAquarium, item);
    }

    public void SendItemToOrdinateur(Item item)
    {
        Send(ItemOrdinateur, item);
    }


    public abstract void Receive(Personne element);
}
