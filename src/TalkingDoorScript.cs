/*
 * Runs the conversation with the visitor at the door through speech bubbles. TalkStart picks a
 * random opening line by visitor type and two distinct reply lines for the positive and negative
 * bubbles. TalkAdvance then finds the line by ID, plays its clip and refreshes the door bubbles.
 * ChoiceMade queues the chosen reply, and Update counts down the line's duration, fading the
 * volume before a queued reply. It ends the talk when a closing line finishes or three seconds
 * pass with no choice, and ConversationOver hides the bubbles and tells PorteSystems the visitor
 * is gone.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalkingDoorScript : MonoBehaviour {
    public TalkLine[] Dialogues;
    public TalkLine currentDialogue;
    AudioSource aud;
    public int nextID;
    public int bullePosID;
    public int bulleNegID;
    public bool nextDialogueReady;
    public float countdown;
    public PersonneAPorte interlocuteur;
    public bool talking;
    PhoneScript phone;
    Porte porte;
    /// <summary>
    /// Only bubbles with doorTalk set; TalkingScript collects the others.
    /// </summary>
    List<BulleWrapper> bullesSlaves;
    PorteSystems systems;
    // Use this for initialization
    void Start () {
        talking = false;
        countdown = 1f;
        porte = FindObjectOfType<Porte>();
        aud = GetComponent<AudioSource>();
        phone = FindObjectOfType<PhoneScript>();
        bullesSlaves = new List<BulleWrapper>();
        systems = FindObjectOfType<PorteSystems>();
        BulleWrapper[] elements = FindObjectsOfType<BulleWrapper>();
        foreach (BulleWrapper a in elements) {
            if (a.doorTalk == true) {
                bullesSlaves.Add(a);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (talking) {
            countdown -= Time.deltaTime;
            if(nextDialogueReady) {
                // ChoiceMade sets countdown to 0.5, so the volume falls from 0.5 to 0 during the
                // half second before the reply plays.
                aud.volume = countdown;
            }
            else {
                aud.volume = 1f;
            }
            if(countdown <= 0f && currentDialogue.closingLine) {
                ConversationOver();
            }
            if (countdown <= 0f && nextDialogueReady) {
                nextDialogueReady = false;
                TalkAdvance();
            }
            else if(countdown <= -3f && !nextDialogueReady) {
                // Without a choice, the talk ends three seconds after the line's duration runs
                // out.
                ConversationOver();
            }
        }
    }

    public void TalkStart() {
        talking = true;
        switch (interlocuteur) {
            case PersonneAPorte.ShlagDude:
                // Random.Range excludes its upper bound: ShlagDude gets 1 or 2, DeliveryBoy 20 to
                // 23, Police 30 to 32, and any other visitor keeps the previous nextID.
                nextID = Random.Range(1, 3);
                break;
            case PersonneAPorte.DeliveryBoy:
                nextID = Random.Range(20, 24);
                break;
            case PersonneAPorte.Police:
                nextID = Random.Range(30, 33);
                break;
            default:
                break;
        }
        // Both reply IDs come from 10 to 13 and are redrawn until they differ; the same pair is
        // offered on every non-closing line of this conversation.
        bullePosID = Random.Range(10, 14);
        bulleNegID = Random.Range(10, 14);
        while (bulleNegID == bullePosID) {
            bulleNegID = Random.Range(10, 14);
        }
        TalkAdvance();
    }

    void TalkAdvance() {
        // If no line has nextID, currentDialogue stays the previous line and is replayed.
        foreach (TalkLine a in Dialogues) {
            if (nextID == a.iD) {
                currentDialogue = a;
                break;
            }
        }
        countdown = currentDialogue.duration;
        aud.clip = currentDialogue.clip;
        aud.Play();
        if (!currentDialogue.closingLine) {
            // Each bubble shows the text of the reply line matching its valeurDeLaBulle, or an
            // empty string if none matches.
            foreach (BulleWrapper b in bullesSlaves) {
                StartCoroutine(b.BulleStart());
                string text = "";
                if (b.valeurDeLaBulle == TalkValue.Positive) {
                    foreach (TalkLine l in Dialogues) {
                        if (bullePosID == l.iD) {
                            text = l.text;
                            break;
                        }
                    }
                    b.BulleRefresh(text);
                }
                else {
                    foreach (TalkLine l in Dialogues) {
                        if (bulleNegID == l.iD) {
                            text = l.text;
                            break;
                        }
                    }
                    b.BulleRefresh(text);
                }
            }
        }
    }

    void ConversationOver() {
        foreach (BulleWrapper b in bullesSlaves) {
            if (b.anim.GetBool("active")) {
                b.anim.SetBool("active", false);
            }
        }
        talking = false;
        systems.InterlocuteurGone();
    }


    public void ChoiceMade(TalkValue sayWhat) {
        if (sayWhat == TalkValue.Positive) {
            nextDialogueReady = true;
            nextID = bullePosID;
        }
        else {
            nextDialogueReady = true;
            nextID = bulleNegID;
        }
        foreach (BulleWrapper b in bullesSlaves) {
            StartCoroutine(b.BulleClose());
        }
        // The reply plays after half a second, whatever remains of the current line's duration.
        countdown = 0.5f;
    }
}
