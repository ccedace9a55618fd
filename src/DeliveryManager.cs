/*
 * Shows a package for the person at the front of the line and, once it is taken, routes an Item
 * named after that delivery to the matching receiver through PhoneNeighbor. Queued deliveries are
 * recorded and announced by sending a delivery person to the window. Delivery must run before
 * Taken, which reads currentDelivery and clears canTake.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeliveryManager : MonoBehaviour {
    //Scripting
    public List<DeliveryType> upcomingDeliveries;
    public GameObject deliveryBoi;
    Animator anim;

    public bool canTake = false;


    //External Scripts
    public PhoneNeighbor phoneNeighbor;
    
	
	void Start () {
        upcomingDeliveries = new List<DeliveryType>();
        anim = GetComponent<Animator>();
        phoneNeighbor = FindObjectOfType<PhoneNeighbor>();
    }
	
	
	void Update () {
		
	}

    public string currentDelivery;

    public void Delivery()
    {
        anim.Play("GiftAppear");
        // Reads the first walker in FileDattente, so the line must not be empty here.
        currentDelivery = FileDattente.TheOne.dudes[0].delivery;
        canTake = true;
        
    }

    public void QueueDelivery(DeliveryType deliver)
    {
        upcomingDeliveries.Add(deliver);
        // The enum's ToString becomes the delivery person's Type, which ShooterSetup later copies
        // into the walker's delivery field.
        phoneNeighbor.SendDeliveryBoi(deliver.ToString());
       
    }

    public void Taken()
    {
        anim.Play("GiftTaken");
        Item i = new Item();
        i.Name = currentDelivery;
        // Names must match exactly; Fish and Food both go to the aquarium, and any other name
        // sends nothing although the taken animation still plays.
        switch (currentDelivery)
        {
            case "Gun":
                phoneNeighbor.SendItemToFenetre(i);
                break;
            case "Fish":
                phoneNeighbor.SendItemToAquarium(i);
                break;
            case "Food":
                phoneNeighbor.SendItemToAquarium(i);
                break;
            case "Game":
                phoneNeighbor.SendItemToOrdinateur(i);
                break;
            default:
                break;
        }
        canTake = false;
    }
}
