/*
 * Drives one clickable speech bubble: it shows a text, animates in and out, and hands its
 * TalkValue to a dialogue controller when clicked. Start caches the text mesh, the animator and
 * the scene's phone and dialogue controllers, so BulleRefresh and BeenClicked must not run before
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BulleWrapper : MonoBehaviour
{
    public TalkValue valeurDeLaBulle;
    public string text;
    TextMeshPro textMesh;
    PhoneScript phone;
    TalkingScript talkMaster;
    TalkingDoorScript doorTalkMaster;
    public Animator anim;
    public bool doorTalk;

    void Start ()
    {
        textMesh = GetComponent<TextMeshPro>();
        phone = FindObjectOfType<PhoneScript>();
        talkMaster = FindObjectOfType<TalkingScript>();
        doorTalkMaster = FindObjectOfType<TalkingDoorScript>();
        anim = GetComponent<Animator>();
	}
	
	void Update () {
		
	}

    public void BulleRefresh(string queDire)
    {
        text = queDire;
        textMesh.text = text;
    }

    /// <summary>
    /// doorTalk decides which controller gets the choice; the other controller is not told.
    /// </summary>
    public void BeenClicked()
    {
        if(doorTalk)
        {
            doorTalkMaster.ChoiceMade(valeurDeLaBulle);
        }
        else
        {
            talkMaster.ChoiceMade(valeurDeLaBulle);
        }
    }

    /// <summary>
    /// Waits a random 0 to 1 s so that several bubbles open out of step, then sets the animator's
    /// active flag.
    /// </summary>
    public IEnumerator BulleStart()
    {
        yield return new WaitForSeconds(Random.Range(0, 1f));
        anim.SetBool("active", true);
        yield return null;
    }

    /// <summary>
    /// Same random delay as BulleStart, so bubbles also close out of step.
    /// </summary>
    public IEnumerator BulleClose()
    {
        yield return new WaitForSeconds(Random.Range(0, 1f));
        anim.SetBool("active", false);
        yield return null;
    }
}
