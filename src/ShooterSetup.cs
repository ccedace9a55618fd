/*
 * Window wall where the player shoots: activating it turns the crosshair on, walkers that reach
 * the door are put in line and passed to the door wall, and kills or threats are reported to
 * streaming as Actions.
 */
using UnityEngine;

public class ShooterSetup : FenetreSetup
{
    public static ShooterSetup TheOne;
    void Awake() { if (TheOne == null) TheOne = this; }
    public override void StateChange(bool newState)
    {
        ScriptPourTirerLesDudes.TheOne.active = newState;
    }

    public void UnDudeArriveOstie(GameObject obj)
    {
        Personne p = new Personne();
        p.Type = obj.name;
        p.obj = obj;
        FileDattente.TheOne.Add(p);
        SendToPorte(p);
    }
    public void UnDudeCefaitActioner(string action, GameObject obj)
    {
        // The single tag is the action word plus the object name, such as "threaten " followed by
        // the walker's name.
        Action a = new Action(action + obj.name);
        SendToStreaming(a);
    }
    
    /// <summary>
    /// Recycles a person sent back: places it at the road start facing along the road, stores its
    /// Type as the walker's delivery, and restarts wandering.
    /// </summary>
    public override void Receive(Personne element)
    {
        Marcheur dude = element.obj.GetComponent<Marcheur>();
        element.obj.transform.position = LaRoute.TheOne.DonneMoiLeBoutDeLaRoute(true);
        element.obj.transform.rotation = LaRoute.TheOne.transform.rotation;
        dude.delivery = element.Type;
        dude.reset();
    }
    /// <summary>
    /// Any received item raises the gun level by one, whatever its name.
    /// </summary>
    public override void Receive(Item element)
    {
        ScriptPourTirerLesDudes.TheOne.SetGun(ScriptPourTirerLesDudes.TheOne.gunLevel + 1);
    }
}
