/*
 * Drives a desk phone through lifting, dialing, ringing and hanging up, playing clips from sounds
 * by index. CombineLifted moves status from Closed to Intro. NumberAdded moves Intro to Dialing
 * and collects digits; typing one of three stored numbers connects the line and, after a random
 * wait, hands TalkingScript a start dialogue ID. Update runs the timed states off countdown, which
 * each action resets, and goes to Busy when a wait runs out. TalkingScript sets
 * RaccrocheAuNezBatard itself when a call ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class PhoneScript : MonoBehaviour {
    /// <summary>
    /// Three dialable numbers stored as lists of one-digit strings; the array index is the line
    /// passed to LineConnect.
    /// </summary>
    List<string>[] phoneNumbers;
    public List<string> currentNumberCombination;
    public LineStatus status;
    LineStatus pastStatus;
    AudioSource aud;
    public AudioClip[] sounds;
    public TalkingScript talkMaster;
    public Color colorTouches;
    /// <summary>
    /// Seconds since the last state change or digit; TalkingScript also resets it when a call ends.
    /// </summary>
    public float countdown;
    // Use this for initialization
    void Start () {
        phoneNumbers = new List<string>[3];
        phoneNumbers[0] = new List<string>{"5", "1", "4", "2", "4", "2", "1", "6", "6", "9" };
        phoneNumbers[1] = new List<string>{"4", "3", "8", "9", "6", "9", "7", "4", "5", "4" };
        phoneNumbers[2] = new List<string>{"4", "5", "0", "1", "4", "5", "9", "8", "7", "0" };
        currentNumberCombination = new List<string>();
        status = LineStatus.Closed;
        pastStatus = LineStatus.Closed;
        countdown = 0f;
        aud = gameObject.GetComponent<AudioSource>();
        talkMaster = FindObjectOfType<TalkingScript>();
        TextMeshPro[] chils = GetComponentsInChildren<TextMeshPro>();
        foreach (TextMeshPro c in chils) {
            c.color = colorTouches;
        }
	}
	
	// Update is called once per frame
	void Update () {
        switch (status) {
            case LineStatus.Intro:
                // Intro waits 7 seconds for a first digit, while Dialing waits 3 seconds after the
                // latest digit, because NumberAdded zeroes countdown on each one.
                if (countdown >= 7f) {
                    status = LineStatus.Busy;
                    countdown = 0f;
                    PlayClip(14);
                }
                break;
            case LineStatus.Dialing:
            if (countdown >= 3f) {
                    status = LineStatus.Busy;
                    countdown = 0f;
                    PlayClip(14);
                }
                break;
            case LineStatus.Closed:
                break;
            case LineStatus.RaccrocheAuNezBatard:
                // After a call ends, 1.5 seconds pass before the digits are cleared and the busy
                // clip plays.
                if (countdown >= 1.5f) {
                    ResetSequence();
                    status = LineStatus.Busy;
                    PlayClip(14);
                }
                break;
            default:
                break;
          
        }
        // countdown keeps growing in every state, including Closed and Busy, until an action
        // resets it.
        countdown += Time.deltaTime;
        pastStatus = status;
	}

    void CheckPhoneMatch() {
        // After each digit, the typed digits are joined and compared with each stored number
        // joined the same way; only an exact full match connects, and the resulting Talking status
        // stops further digits.
        for(int i = 0; i < phoneNumbers.Length; i++) {
            string combined = "";
            foreach(string c in currentNumberCombination) {
                combined += c;
            }
            string otherSide = "";
            foreach (string d in phoneNumbers[i]) {
                otherSide += d;
            }
            if(combined == otherSide) {
                Debug.Log("Match!");
                LineConnect(i);
            }
        }
    }

    public void NumberAdded(string quelNumeroCaliss) {
        if (status == LineStatus.Intro) {
            status = LineStatus.Dialing;
        }
        // The Intro-to-Dialing switch above lets the very first digit be recorded in the same
        // call.
        if(status == LineStatus.Dialing) {
            currentNumberCombination.Add(quelNumeroCaliss);
            CheckPhoneMatch();
            countdown = 0f;
        }
    }
    public void CombineLifted() {
        if(status == LineStatus.Closed) {
            status = LineStatus.Intro;
            PlayClip(12);
            countdown = 0f;
        }
    }
    /// <summary>
    /// Works from any state; StopAllCoroutines cancels a pending WaitingForAnswer so a call never
    /// starts after hanging up, and clip 15 plays half a second later.
    /// </summary>
    public void CombineSeated() {
        status = LineStatus.Closed;
        StopAllCoroutines();
        StartCoroutine(DelayClip(0.5f, 15));
        ResetSequence();
        countdown = 0;
    }

    /// <summary>
    /// Talking is set first, so Update's timers ignore the line and StopClip leaves its audio
    /// alone.
    /// </summary>
    void LineConnect(int whichLine) {
        status = LineStatus.Talking;
        switch (whichLine) {
            case 0:
                StartCoroutine(WaitingForAnswer(100));
                break;
            case 1:
                StartCoroutine(WaitingForAnswer(200));
                break;
            case 2:
                StartCoroutine(WaitingForAnswer(300));
                break;
            default:
                break;
        }
    }

    public void ResetSequence() {
        currentNumberCombination.Clear();
    }


    #region AudioSearching

    /// <summary>
    /// id indexes sounds; any playing clip is stopped and replaced.
    /// </summary>
    public void PlayClip(int id) {
        if (aud.isPlaying) {
            aud.Stop();
        }
        aud.clip = sounds[id];
        aud.Play();
    }

    public void StopClip() {
        if(aud.isPlaying && status != LineStatus.Talking) {
            aud.Stop();
        }
    }

    IEnumerator DelayClip(float delay, int iD) {
        yield return new WaitForSeconds(delay);
        PlayClip(iD);
    }
    #endregion AudioSearching

    /// <summary>
    /// Plays clip 13 for a random 1.5 to 5 seconds, then stops it and starts the conversation.
    /// </summary>
    IEnumerator WaitingForAnswer(int startID) {
        PlayClip(13);
        yield return new WaitForSeconds(Random.Range(1.5f, 5f));
        aud.Stop();
        talkMaster.TalkStart(startID);
    }
}
