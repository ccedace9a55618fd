/*
 * Toggles a door between open and closed on handle touches. It sets the Animator's "ouverte" bool,
 * and plays clips[0] only when opening. PlayClosedDoor plays clips[1] on demand. PorteSystems
 * reads ouvarte to decide whether a visitor can talk.
 */
using UnityEngine;

public class Porte : MonoBehaviour {
   public bool ouvarte;
    public AudioClip[] clips;
    AudioSource aud;
    PorteSystems systems;
    Animator animator; 

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        ouvarte = false;
        aud = GetComponent<AudioSource>();
        systems = FindObjectOfType<PorteSystems>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PoigneeTouched() {
        if (ouvarte) {
            animator.SetBool("ouverte", false);
            ouvarte = false;
        } else {
            animator.SetBool("ouverte", true);
            ouvarte = true;
            if (aud.isPlaying) {
                aud.Stop();
            }
            aud.clip = clips[0];
            aud.Play();
        }
    }
    public void PlayClosedDoor() {
        if (aud.isPlaying) {
            aud.Stop();
        }
        aud.clip = clips[1];
        aud.Play();
    }
}
