/*
 * One key of the phone dial pad: pressing it plays that key's tone while a call is in a dialling
 * state, and releasing it stops the tone and adds the key to the dialed number.
 */
using UnityEngine;

public class DialPad : MonoBehaviour {

    public string iD;
    PhoneScript phone;
    Animator anim;
	// Use this for initialization
	void Start () {
        anim = gameObject.GetComponentInParent<Animator>();
        phone = FindObjectOfType<PhoneScript>();

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Clicked()
    {
        anim.SetBool("pressed", true );
        // No tone while the line is Busy, Idle or RaccrocheAuNezBatard; "#" and "*" use clips 10
        // and 11, and digits use the clip at their own index.
        if (phone.status != LineStatus.Busy && phone.status != LineStatus.Idle && phone.status != LineStatus.RaccrocheAuNezBatard)
        {
            if (iD == "#")
            {
                phone.PlayClip(10);
            }
            else if(iD == "*")
            {
                phone.PlayClip(11);
            }
            else
            {
                // Any other iD must be a digit string, or int.Parse throws.
                phone.PlayClip(int.Parse(iD));
            }
            
        }
     }


    public void Released()
    {
        anim.SetBool("pressed", false);
        // The key is added on release even when no tone was played.
        phone.StopClip();
        phone.NumberAdded(iD);
        
    }
}
