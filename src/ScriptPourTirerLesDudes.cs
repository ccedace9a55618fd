/*
 * Turns the mouse into a crosshair for shooting and threatening walkers while the shooter wall is
 * active. A left click shoots if a gun is owned and a right click threatens; either click starts a
 * cooldown whose length depends on the gun level, shown by filling CooldownFeedback. SetGun
 * switches the sprite and the cooldown by level, so GunsSprite and GunsDelay need an entry for
 * every level reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptPourTirerLesDudes : MonoBehaviour
{
    public static ScriptPourTirerLesDudes TheOne;
    public float delay;
    public LayerMask mask;
    public GameObject viseur;
    public Image CooldownFeedback;
    public Image GunImage;
    public Sprite[] GunsSprite;
    public float[] GunsDelay;
    public AudioClip[] Warning;
    public AudioClip noGun;
    public AudioClip gunSound;
    public bool active;

    AudioSource source;
    internal int gunLevel;
    float timer;
    void Awake() { if (TheOne == null) TheOne = this; }
    void Start()
    {
        source = GetComponent<AudioSource>();
        SetGun(0);
    }

    void Update ()
    {
        viseur.SetActive(active);
        if (!active)
            return;
        // Puts the crosshair under the cursor, 5 units in front of the camera.
        viseur.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5));
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            // The fill goes from 0 to 1 as the cooldown runs; with a delay of 2 and 0.5 left it is
            // 0.75.
            CooldownFeedback.fillAmount = Mathf.Clamp01(1 - timer / delay);
        }
        else
        {
            bool TIRESS = Input.GetMouseButton(0);
            bool ZTJLCESTLAPOLIS = Input.GetMouseButton(1);
            if (TIRESS || ZTJLCESTLAPOLIS)
            {
                Marcheur touched = RaycastAtMouse();
                if(touched != null)
                {
                    // The left button wins when both are held.
                    if (TIRESS)
                    {
                        if (gunLevel > 0)
                        {
                            touched.OnMeTireOstie();
                            source.PlayOneShot(gunSound);
                        }
                        else
                            source.PlayOneShot(noGun);
                    }
                    else
                    {
                        touched.OnMeMenaceCalice();
                        source.PlayOneShot(Warning[Random.Range(0, Warning.Length)]);
                    }
                }
                // The cooldown starts even when the click hits nothing.
                timer = delay;
            }
        }		
	}
    
    /// <summary>
    /// Level 0 means no gun, so shots only play noGun; each ShooterSetup item raises the level by
    /// one.
    /// </summary>
    public void SetGun(int i)
    {
        gunLevel = i;
        GunImage.sprite = GunsSprite[i];
        delay = GunsDelay[i];
    }

    /// <summary>
    /// Hits up to 100 units away on the masked layers; the walker is read from the hit collider's
    /// parent, so the collider must sit on a child object.
    /// </summary>
    Marcheur RaycastAtMouse()
    {
        RaycastHit hitInfo;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitInfo, 100, mask))
            return hitInfo.transform.parent.gameObject.GetComponent<Marcheur>();
        return null;
    }

}
