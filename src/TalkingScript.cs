/*
 * Runs phone conversations as a graph of TalkLine entries linked by ID. PhoneScript calls
 * TalkStart with an opening ID, and TalkAdvance finds that line, plays its clip and queues a
 * delivery for certain line IDs. It then either chains on through AutoiD or shows the yes and no
 * bubbles labelled with the texts of YesiD and NoiD. Update counts down each line and advances
 * when a follow-up is ready, or ends the call on a finished closing line or three seconds without
 * a choice. Ending plays a hang-up clip and puts the phone into RaccrocheAuNezBatard.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalkingScript : MonoBehaviour {
    public TalkLine[] Dialogues;
    public TalkLine currentDialogue;
    AudioSource aud;
    public int nextID;
    public bool nextDialogueReady;
    public float countdown;
    bool talking;
    PhoneScript phone;
    DeliveryManager deliveries;
    /// <summary>
    /// Only bubbles without doorTalk; the door conversation uses the others.
    /// </summary>
    List<BulleWrapper> bullesSlaves;
    // Use this for initialization
    void Start () {
        talking = false;
        countdown = 1f;
        aud = GetComponent<AudioSource>();
        phone = FindObjectOfType<PhoneScript>();
        bullesSlaves = new List<BulleWrapper>();
        deliveries = FindObjectOfType<DeliveryManager>();
        BulleWrapper[] elements = FindObjectsOfType<BulleWrapper>();
        foreach(BulleWrapper a in elements) {
            if(a.doorTalk == false) {
                bullesSlaves.Add(a);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        if(talking) {
            countdown -= Time.deltaTime;
            if(countdown <= 0f && currentDialogue.closingLine) {
                ConversationOver();
            }
            if (countdown <= 0f && nextDialogueReady) {
                nextDialogueReady = false;
                TalkAdvance();
            }
            else if(countdown <= -3f && !nextDialogueReady) {
                ConversationOver();
            }
            
        }
	}

    void TalkAdvance() {
        foreach (TalkLine a in Dialogues) {
            if (nextID == a.iD) {
              
                currentDialogue = a;
                break;
            }
        }
        countdown = currentDialogue.duration;
        aud.clip = currentDialogue.clip;
        aud.Play();
        switch (currentDialogue.iD) {
            case 101:
                deliveries.QueueDelivery(DeliveryType.Fish);
                break;
            case 102:
                deliveries.QueueDelivery(DeliveryType.Food);
                break;
            case 201:
                deliveries.QueueDelivery(DeliveryType.Game);
                break;
            case 301:
                deliveries.QueueDelivery(DeliveryType.Gun);
                break;
            case 305:
                deliveries.QueueDelivery(DeliveryType.Vodka);
                break;
            case 306:
                deliveries.QueueDelivery(DeliveryType.Cigar);
                break;
            default:
                break;
        }
        
        // An automatic follow-up plays once this line's duration runs out, and no bubbles are
        // shown for this line.
        if (currentDialogue.AutoiD > 0) {
            nextID = currentDialogue.AutoiD;
            nextDialogueReady = true;
        }

        else if(currentDialogue.AutoiD == 0 && !currentDialogue.closingLine) {
            // Bubbles appear only for a line with AutoiD 0 that does not end the call, so a
            // negative AutoiD shows none.
            foreach (BulleWrapper b in bullesSlaves) {
                StartCoroutine(b.BulleStart());
                string text = "";
                if (b.valeurDeLaBulle == TalkValue.Positive) {
                    foreach (TalkLine l in Dialogues) {
                        if (currentDialogue.YesiD == l.iD) {
                            text = l.text;
                            break;
                        }
                    }
                    b.BulleRefresh(text);
                }
                else {
                    foreach (TalkLine l in Dialogues) {
                        if (currentDialogue.NoiD == l.iD) {
                            text = l.text;
                            break;
                        }
                    }
                    b.BulleRefresh(text);
                }
            }
        }
        Debug.Log(currentDialogue.text);
    }

    void ConversationOver() {
        foreach (BulleWrapper b in bullesSlaves) {
            if(b.anim.GetBool("active")) {
                b.anim.SetBool("active", false);
            }
        }
        talking = false;
        // Zeroing phone.countdown starts PhoneScript's 1.5-second wait before its busy clip.
        phone.PlayClip(16);
        phone.countdown = 0;
        phone.status = LineStatus.RaccrocheAuNezBatard;
    }

    public void TalkStart(int iD) {
        talking = true;
        nextID = iD;
        TalkAdvance();
    }

    /// <summary>
    /// countdown is left alone here, so the chosen reply plays only after the current line's
    /// duration has run out.
    /// </summary>
    public void ChoiceMade(TalkValue sayWhat) {
        if(sayWhat == TalkValue.Positive) {
            nextDialogueReady = true;
            nextID = currentDialogue.YesiD;
        }
        else {
            nextDialogueReady = true;
            nextID = currentDialogue.NoiD;
        }
        foreach (BulleWrapper b in bullesSlaves) {
            StartCoroutine(b.BulleClose());
        }
    }
}
