/*
 * Door wall that ignores incoming people; it spawns a delivery person at the origin, sets the
 * delivery name as its Type, and sends it to the window.
 */
using UnityEngine;

public class PhoneNeighbor : PorteSetup
{
    public GameObject livreur;

    public override void Receive(Personne element) { }

    public void SendDeliveryBoi(string s)
    {
        var p = new Personne();
        p.obj = Instantiate(livreur, Vector3.zero, Quaternion.identity);
        p.Type = s;
        SendToFenetre(p);
    }
}
