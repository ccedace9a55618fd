/*
 * Routes mouse clicks and keeps the queue of visitors at the door. On a click it raycasts up to 50
 * units from the main camera and passes the hit to dial pad keys, the handset, speech bubbles, the
 * door handle or the delivery manager. A pressed dial key stays selected until the button is
 * released or the pointer leaves it; CheckForDialing then releases it. laFile holds waiting
 * visitors; its head is handed to TalkingDoorScript, and InterlocuteurGone removes it when that
 * conversation ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class PorteSystems : MonoBehaviour {
    PhoneScript phone;
    GameObject selected;
    DialPad dial;
    bool dialing;
    Porte porte;
    public List<PersonneAPorte> laFile;
    public TalkingDoorScript talkingDoor;
    DeliveryManager deliveries;
    // Use this for initialization
    void Start () {
        phone = FindObjectOfType<PhoneScript>();
        laFile = new List<PersonneAPorte>();
        talkingDoor = FindObjectOfType<TalkingDoorScript>();
        porte = FindObjectOfType<Porte>();
        deliveries = FindObjectOfType<DeliveryManager>();
    }
	
	// Update is called once per frame
	void Update () {
	    // The checks below are independent, so a hit object carrying several of these components
	    // triggers each of them.
	    if (Input.GetMouseButtonDown(0)) {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray, out hit,50.0f)) {
                if (hit.transform.gameObject.GetComponent<PhoneInteractable>() != null) {
                    selected = hit.transform.gameObject;
                    // A dial key counts only if the object also carries PhoneInteractable.
                    if (hit.transform.gameObject.GetComponent<DialPad>() != null) {
                        dial = hit.transform.gameObject.GetComponent<DialPad>();
                        dialing = true;
                        dial.Clicked();
                    }
                }
                TagSaleTelephone tag;
                // GetComponentInParent lets a click on any child of the handset count, and Unity's
                // object-to-bool conversion tests whether one was found.
                if (hit.transform.gameObject.GetComponentInParent<TagSaleTelephone>()) {
                    tag = hit.transform.gameObject.GetComponentInParent<TagSaleTelephone>();
                    Debug.Log("On a le combine cest pas si pire!");
                    // The handset state comes from phone.status: only Closed lifts it, and every
                    // other state, including Talking and Busy, hangs it up.
                    if(phone.status == LineStatus.Closed) {
                        tag.gameObject.GetComponent<Animator>().SetBool("decrocher", true);
                        phone.CombineLifted();
                        Debug.Log("Tried to start Anim");
                    }
                    else {
                        tag.gameObject.GetComponent<Animator>().SetBool("decrocher", false);
                        phone.CombineSeated();
                        Debug.Log("Tried to stop ANim");
                    }
                    
                }
                BulleWrapper wrapper = hit.transform.GetComponent<BulleWrapper>();
                if(wrapper != null) {
                    wrapper.BeenClicked();
                }
                PoigneeDePorte poig = hit.transform.GetComponent<PoigneeDePorte>();
                if(poig != null) {
                    poig.BeenTouched();
                }
                DeliveryManager manager = hit.transform.GetComponentInParent<DeliveryManager>();
                if (manager != null && manager.canTake) {
                    manager.Taken();
                }
            }
        }
        if (Input.GetMouseButtonUp(0)) {
            if (selected != null) {
                selected = null;
                CheckForDialing();
            }
        }
        // While a key is held, the ray is recast each frame; hitting another object or nothing
        // releases the key, as letting go of the button does.
        if(selected != null) {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 50.0f)) {
                if (hit.transform.gameObject != selected) {
                    selected = null;
                    CheckForDialing();
                }
            }
            else {
                selected = null;
                CheckForDialing();
            }
        }

        ///Debug!
        if(Input.GetKeyDown(KeyCode.P)) {
            // P runs the arrival check by hand, under the same door, talking and queue conditions.
            PersonArrived();
        }
	}

    /// <summary>
    /// Clearing dial and dialing makes the release fire once per press.
    /// </summary>
    void CheckForDialing() {
        if (dialing) {
            dial.Released();
            dial = null;
            dialing = false;
        }
    }

    /// <summary>
    /// Unlike PersonArrived, this checks neither talkingDoor.talking nor the delivery case before
    /// starting.
    /// </summary>
    public void LaPorteVientDouvrir() {
        if(laFile.Count >= 1) {
            talkingDoor.interlocuteur = laFile[0];
            talkingDoor.TalkStart();
        }
    }

    public void InterlocuteurGone() {
        // The removed head is the visitor the finished conversation was started with, and
        // FileDattente.TheOne.nextDude is then set.
        laFile.RemoveAt(0);
        FileDattente.TheOne.nextDude = true;
    }

    /// <summary>
    /// Starts a conversation only if the door is open, no one is talking and someone waits in
    /// laFile.
    /// </summary>
    public void PersonArrived() {
        if (porte.ouvarte && !talkingDoor.talking && laFile.Count >= 1) {
            talkingDoor.interlocuteur = laFile[0];
            // A delivery visitor triggers deliveries.Delivery before the conversation begins.
            if(talkingDoor.interlocuteur == PersonneAPorte.DeliveryBoy) {
                deliveries.Delivery();
            }
            talkingDoor.TalkStart();
        }
    }

}
